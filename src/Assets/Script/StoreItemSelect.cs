/*
 * Drives the store's scrolling item column: one tab per category in ConstInstance.StoreItemData,
 * each holding one instantiated card per item, stacked vertically at a fixed step of groupWidth +
 * groupOffset. Update reads touches inside this object's GUITexture rect, turns vertical drags
 * into ScrollingTotalShift, and recalcButtonPositionX applies it to every card's pixelInset and to
 * base_position. When the finger lifts, the column snaps to the nearest card. That card becomes
 * ItemSelectIndex, which drives depth, scale and the MainItemInfo/SubItemInfo panels. Purchase and
 * equip calls write item status into ConstInstance.StoreItemData, and OnDestroy saves it.
 */
using UnityEngine;
using UnityScript.Lang;
using Paladin.Util;

[System.Serializable]
public class StoreItemSelect : MonoBehaviour
{
	public Transform Sheet_Left;
	private MainItemInfo mainItemInfo;
	public Transform Sheet_Buttom;
	private SubItemInfo subItemInfo;
	public GUIText board_money;
	public GameObject mainGameObject;
	private StoreMain storeMain;
	
	/// <summary>
	/// Drag threshold in pixels before a touch counts as a scroll; Start multiplies it by the
	/// screen X scale.
	/// </summary>
	private float MinmumMoveDistance = 2.0f;
	private float MinmumAnimateDistance = 32.0f;
	/// <summary>
	/// Seconds a finger must rest on the column before focus mode starts.
	/// </summary>
	private float MinmumButtonFocusTime = 0.75f;
	
	/// <summary>
	/// Vertical distance between cards, screen-scaled in Start; groupOffset starts at 0, so the
	/// step equals groupWidth unless it is assigned.
	/// </summary>
	private float groupWidth = 120.0f;
	private float groupOffset;
	private float groupMaxScaleRate = 1.0f;
	private float groupMinScaleRate = 0.6f;
	/// <summary>
	/// Half a step, computed in Start.
	/// </summary>
	private float ScaleRangeMax;
	private float ScaleRangeDynamic = 2;
	
	private float DragSpeed = 1;
	
	/// <summary>
	/// Set by Init, which Update runs on its first frame so that Start has already built the cards.
	/// </summary>
	private bool doInit = false;
	private bool isDragging = false;
	private bool isFocusing = false;
	/// <summary>
	/// isScrolling means a shift is pending for recalcButtonPositionX; isSmooth means it is eased
	/// over several frames instead of applied at once, and Update ignores touches while either is
	/// set.
	/// </summary>
	private bool isScrolling = false;
	private bool isSmooth = false;
	/// <summary>
	/// Remaining shift still to apply and the part applied this frame, both in pixels along Y.
	/// </summary>
	private float ScrollingTotalShift;
	private float ScrollingCurrentShift;
	
	/// <summary>
	/// Lowest allowed base_position, shared by all tabs; the upper limit is per tab because tabs
	/// hold different item counts.
	/// </summary>
	private float DragBoundMin;
	private float[] DragBoundMax;
	
	private Rect FocusButtonsRect;
	
	/// <summary>
	/// Finger being tracked (-1 when none), its last position, its movement since then, and how
	/// long it has been held still.
	/// </summary>
	private int lastFingerId = -1;
	private Vector2 lastPosition = Vector2.zero;
	private Vector2 lastdetaPosition = Vector2.zero;
	private float lastdeltaTime;
	
	private string StoreItemRoot = "Sheet_Right";
	
	private int tabButtonIndex;
	/// <summary>
	/// Per tab: index of the centred card, and how far the column has scrolled in pixels (index
	/// times step once snapped).
	/// </summary>
	private int[] ItemSelectIndex;
	private float[] base_position;
	
	/// <summary>
	/// Depth given to the selected card; each card away from it loses 2.
	/// </summary>
	private int ItemDepthMax = 20;
	
	/// <summary>
	/// Per tab, an Array of the card GameObjects, indexed like ConstInstance.StoreItemData.
	/// </summary>
	public Array storeItemButtons;
	/// <summary>
	/// Per tab, Arrays of textures loaded in Start, indexed like LevelData.ItemFullData.
	/// </summary>
	private Array ItemLargeTexture;
	private Array ItemSubItemTexture;
	
	/// <summary>
	/// Screen area that accepts touches, taken from this object's own GUITexture.
	/// </summary>
	private Rect touchRect;
	
	private ConstInstance constInstance;
	
	public GameObject storeItemPrefab;
	
	/// <summary>
	/// Badge textures for a card's ItemLock child, loaded in this order into storeItemTexture; code
	/// uses entry 0 when unaffordable, 1 for new, 2 for affordable, 3 for owned or equipped.
	/// </summary>
	private string[] cardTextrure2DName = {"card_lock", "card_new", "card_buy", "card_equip"};
	private Texture2D[] storeItemTexture = new Texture2D[4];
	
	public virtual void Awake(){
		
		constInstance = ConstInstance.getInstance();
		
		if(storeItemPrefab == null && Debug.isDebugBuild) Debug.LogError("storeItemPrefab is Empty");
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// The dependent components, the money label and the screen-scaled sizes are set up first,
		// because InitButton and calcButtonPosition use groupWidth and DragBoundMax.
		touchRect = guiTexture.pixelInset;
		
		storeMain = (StoreMain)mainGameObject.GetComponent(typeof(StoreMain));
		mainItemInfo = (MainItemInfo)Sheet_Left.GetComponent(typeof(MainItemInfo));
		subItemInfo = (SubItemInfo)Sheet_Buttom.GetComponent(typeof(SubItemInfo));
		updateMoney(0);
		
		MinmumMoveDistance = MinmumMoveDistance * ScreenParameter.getCurrentScaleX();
		MinmumAnimateDistance = MinmumAnimateDistance * ScreenParameter.getCurrentScaleX();
		
		groupWidth = groupWidth * ScreenParameter.getCurrentScaleX();
		groupOffset = groupOffset * ScreenParameter.getCurrentScaleX();
		
		ScaleRangeMax = (groupWidth + groupOffset) / 2;

		// Lets the column move almost half a step above the first card while still rounding to
		// index 0; with a step of 120 this is -59.
		DragBoundMin = -((groupWidth + groupOffset) / 2 - 1);
		
		for(int i = 0; i < storeItemTexture.Length; i ++) storeItemTexture[i] = (Texture2D)Resources.Load("GUI/" + cardTextrure2DName[i], typeof(Texture2D));
		// each item's large and sub-item pictures, by type
		ItemLargeTexture = new Array();
		ItemSubItemTexture = new Array();
		for(int t = 0; t < LevelData.ItemFullData.Length; t ++)
		{
			Array large = new Array(), sub = new Array();
			foreach(string[] item in LevelData.ItemFullData[t])
			{
				large.Add(Resources.Load("GUI/" + item[LevelData.ITEM_LARGE_TEXTURE], typeof(Texture2D)));
				sub.Add(Resources.Load("GUI/" + item[LevelData.ITEM_SUBITEM_TEXTURE], typeof(Texture2D)));
			}
			ItemLargeTexture.Add(large);
			ItemSubItemTexture.Add(sub);
		}

		//IAP 아이템 카운팅
		int i2;
		int i3;
		for(i2=0; i2<ConstInstance.StoreItemData.Length; i2++){
			for(i3=0; i3<ConstInstance.StoreItemData[i2].Length; i3++){
				if(ConstInstance.StoreItemData[i2][i3][1]!=0){
					if(i2==0){//i2==0은 bullet
						ConstInstance.playerInfo.updateFreeBullet(ConstInstance.StoreItemData[i2][i3][0]);
					}else if(i2==2){//i2==2은 grenade
						ConstInstance.playerInfo.updateFreeGrenade(ConstInstance.StoreItemData[i2][i3][0]);
					}
				}
			}
		}
		//IAP 아이템 카운팅 엔드
		InitButton();
		calcButtonPosition();
		setTabItemView();
	}
	
	/// <summary>
	/// Subscribes to the money-changed events of whichever offer-wall managers the ConstInstance
	/// flags enable; OnDisable must remove the same set under the same flags.
	/// </summary>
	public virtual void OnEnable(){
		
		if(ConstInstance.useDianJinOfferWall) DianJinAndroidManager.getUpdateMoneyEvent 	   += getUpdateMoneyEvent;
		if(ConstInstance.useYijifenOfferWall) YijifenAndroidManager.getUpdateMoneyEvent 	   += getUpdateMoneyEvent;
		if(ConstInstance.useTapJoy) 	      TapjoyAndroidManager.getUpdateMoneyEvent 		   += getUpdateMoneyEvent;
		if(ConstInstance.useTNKOfferWall) 	  TNKAndroidManager.getUpdateMoneyEvent 		   += getUpdateMoneyEvent;
	}
	
	public virtual void OnDisable(){
		
		if(ConstInstance.useDianJinOfferWall) DianJinAndroidManager.getUpdateMoneyEvent 	   -= getUpdateMoneyEvent;
		if(ConstInstance.useYijifenOfferWall) YijifenAndroidManager.getUpdateMoneyEvent 	   -= getUpdateMoneyEvent;
		if(ConstInstance.useTapJoy) 	      TapjoyAndroidManager.getUpdateMoneyEvent 		   -= getUpdateMoneyEvent;
		if(ConstInstance.useTNKOfferWall) 	  TNKAndroidManager.getUpdateMoneyEvent 		   -= getUpdateMoneyEvent;
	}
	
	public virtual void getUpdateMoneyEvent()
	{
		updateMoney(0);
	}
	
	public virtual void PlaySound(int idx)
	{
		storeMain.PlaySound(idx);
	}
	
	/// <summary>
	/// Scrolls each category to its equipped item with an instant jump, then returns to tab 0,
	/// because FixedButtonPositionX(type, idx) switches tabButtonIndex as it goes.
	/// </summary>
	public virtual void Init()
	{
		doInit = true;
		for(int i = 0 ; i < ItemSelectIndex.Length ; i++)
		{
			if(ConstInstance.playerInfo.EquipmentIndex[i] != -1)
				FixedButtonPositionX(i, ConstInstance.playerInfo.EquipmentIndex[i]);
		}
		mainItemInfo.setTabItem();
		setTabIndex(0);
	}
	
	/// <summary>
	/// Ends touch tracking and unlocks store keys, but leaves isScrolling/isSmooth alone so a snap
	/// already started keeps running.
	/// </summary>
	public virtual void Reset()
	{
		lastFingerId = -1;
		lastPosition = Vector2.zero;
		lastdetaPosition = Vector2.zero;
		isDragging = false;
		lastdeltaTime = 0;
		isFocusing = false;
		
		storeMain.unlockKey();
	}
	
	/// <summary>
	/// Flushes any pending shift at once, then starts a smooth snap to the nearest card if a drag
	/// happened, before clearing touch state.
	/// </summary>
	public virtual void ReleaseKeyHandle()
	{
		recalcButtonPositionX(false);
		if(isDragging)   FixedButtonPositionX();
		Reset();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		//재조정
		if(!doInit) Init();
		
		//입력
		Touch touch;
		// With no touches the state is reset every frame.
		int touchCount = Input.touchCount;
		
		if(touchCount == 0) Reset();
		else if(!isScrolling && !isSmooth)
		{
			
			for(int i = 0 ; i < touchCount ; i++)
			{
				// Only the first two touches are examined.
				if(i>1){
					break;
				}
				touch = Input.GetTouch(i);

				if(touchRect.Contains(touch.position))
				{
					// Adopts the first touch in the rect, or switches to the last examined touch
					// when it is a different finger.
					if(lastFingerId == -1 || (i == touchCount - 1 && lastFingerId != touch.fingerId))
						lastFingerId = touch.fingerId;

					if(lastFingerId == touch.fingerId)
					{
						if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
						{
							if(!isDragging) UISetGunFocused();
							if(!isDragging)
							{
								// Holding still accumulates time; after MinmumButtonFocusTime this
								// enters focus mode, locks keys and flips groupMinScaleRate
								// between 0.6 and 1.0, which changes how much CaleScale shrinks
								// cards away from the centre.
								lastdeltaTime += Mathf.Abs(Time.deltaTime);
								if(!isFocusing && lastdeltaTime > MinmumButtonFocusTime)
								{
									isFocusing = true;
									
									groupMinScaleRate = (groupMinScaleRate!=0.6f)?0.6f:1.0f;
									storeMain.lockKey();
								}
							}
							lastPosition = touch.position;
						}
						else
						{
							// Movement since the last Began/Stationary/drag frame, so a drag
							// scrolls by the per-frame delta.
							lastdetaPosition = touch.position - lastPosition;
							
							if(touch.phase == TouchPhase.Moved && !isFocusing && !isDragging)
							{
								if(Mathf.Abs(lastdetaPosition.y) > MinmumMoveDistance)
								{
									isDragging = true;
									storeMain.lockKey();
								}
							}
							
							if(isDragging)
							{
								lastPosition = touch.position;
								
								// Each drag frame scrolls by the finger's vertical delta, clamped
								// by checkMoveBound; Update's recalcButtonPositionX(false) then
								// applies it in the same frame and clears isScrolling.
								ScrollingTotalShift = lastdetaPosition.y * DragSpeed;
								
								checkMoveBound();
								
								lastFingerId = touch.fingerId;
								lastdeltaTime = 0;
								
								isScrolling = true;
								isSmooth = false;
							}
							
							if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								// A short flick that ended before crossing the threshold on a
								// Moved frame still scrolls and snaps.
								if (!isFocusing && !isDragging && Mathf.Abs(lastdetaPosition.y) > MinmumMoveDistance)
								{
									ScrollingTotalShift = lastdetaPosition.y * DragSpeed;
									checkMoveBound();
									isDragging = true;
									storeMain.lockKey();
								}
								ReleaseKeyHandle();
							}
						}
						break;
					}
				}
				else
				{
					// A tracked finger that lifts outside the rect still releases and snaps the
					// column.
					if(lastFingerId == touch.fingerId)
						if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							ReleaseKeyHandle();
				}
			}
			
		}
		
		//계산
		if(isScrolling) recalcButtonPositionX(isSmooth);
	}
	
	/// <summary>
	/// Colours all GUITexture children of card index on the current tab.
	/// </summary>
	public virtual void setButtonColor(int index, Color color)
	{
		setButtonColor(tabButtonIndex, index, color);
	}
	public virtual void setButtonColor(int index1, int index2, Color color)
	{
		GameObject button = (GameObject)(storeItemButtons[index1] as Array)[index2];
		setTextureColor(button.transform, color);
	}
	
	public virtual void setTextureColor(Transform transform, Color color)
	{
		foreach(Transform child in transform)
		{
			if(child.guiTexture)
				child.guiTexture.color = color;
		}
	}
	
	public virtual void setIcon(Transform transform, Color color)
	{
		foreach(Transform child in transform)
		{
			if(child.guiTexture)
				child.guiTexture.color = color;
		}
	}
	
	/// <summary>
	/// Clamps the pending shift so base_position stays in [DragBoundMin, DragBoundMax]; e.g. with
	/// base 500, shift +100 and max 539, the shift becomes 39.
	/// </summary>
	public virtual void checkMoveBound()
	{
		//드래그 바운드 체크
		if(ScrollingTotalShift <= 0) //오른쪽으로 이동하는 중이면 왼쪽 바운드 체크
		{
			if(base_position[tabButtonIndex] + ScrollingTotalShift < DragBoundMin)
			{
				ScrollingTotalShift = DragBoundMin - base_position[tabButtonIndex];
			}
		}
		else //왼쪽로 이동하는 중이면 오른쪽 바운드 체크
		{
			if(base_position[tabButtonIndex] + ScrollingTotalShift > DragBoundMax[tabButtonIndex])
			{
				ScrollingTotalShift = DragBoundMax[tabButtonIndex] - base_position[tabButtonIndex];
			}
		}
		//드래그 바운드 체크 끝
	}
	
	/// <summary>
	/// Scales a card by its distance from adj.texCenterY: at 0 it gets groupMaxScaleRate, at three
	/// steps or more groupMinScaleRate (Lerp clamps). With a step of 120 and distance 120, scale is
	/// 1 - 0.4/3 ≈ 0.87.
	/// </summary>
	public virtual void CaleScale(Transform child)
	{
		AdjustGUIOnScreenScript adj = (AdjustGUIOnScreenScript)child.GetComponent(typeof(AdjustGUIOnScreenScript));
		float interpolateParam = Mathf.Abs(child.guiTexture.pixelInset.y + child.guiTexture.pixelInset.height/2 - adj.texCenterY*ScreenParameter.getCurrentScaleY() );
		
		float scaleRate = Mathf.Lerp(groupMaxScaleRate, groupMinScaleRate, interpolateParam / ((groupWidth + groupOffset) * 3));
		
		adj.setScale(scaleRate, AdjustGUIOnScreenScript.Scale_Alignment.Center_Center);
	}
	
	/// <summary>
	/// Places card i of every tab i steps below its prefab position, so scrolling up by
	/// base_position brings card base/step to the prefab's spot.
	/// </summary>
	public virtual void calcButtonPosition()
	{
		GameObject itemObj = null;
		Transform parentTransform = null;
		
		for(int j = 0; j < storeItemButtons.length ; j++)
		{
			for(int i = 0 ; i < (storeItemButtons[j] as Array).length ; i++)
			{
				itemObj = (GameObject)(storeItemButtons[j] as Array)[i];
				parentTransform = itemObj.transform;
				
				foreach(Transform child in parentTransform)
				{
					if(child.guiTexture)
					{
						Rect temp_Rect = child.guiTexture.pixelInset;
						float offset = child.guiTexture.pixelInset.y
											-(groupWidth + groupOffset) * i;
						
						temp_Rect.y = offset;
						child.guiTexture.pixelInset = temp_Rect;
						
						CaleScale(child);
						
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Smooth mode moves 25*fixedDeltaTime of the remaining shift each call (half of it when
	/// fixedDeltaTime is 0.02). It finishes once the remainder is within 0.1 or crosses zero;
	/// otherwise the whole shift is applied at once. Either way setItemDepth refreshes the
	/// selection afterwards.
	/// </summary>
	public virtual void recalcButtonPositionX(bool smoothMove)
	{
		if(smoothMove)
		{
			if(ScrollingTotalShift <= 0)
			{
				if(ScrollingTotalShift > -0.1f)
				{
					ScrollingCurrentShift = ScrollingTotalShift;
				}
				else
				{
					ScrollingCurrentShift = -Mathf.Lerp(0, Mathf.Abs(ScrollingTotalShift), 25 * Time.fixedDeltaTime);
				}
			}
			else
			{
				if(ScrollingTotalShift < 0.1f)
				{
					ScrollingCurrentShift = ScrollingTotalShift;
				}
				else
				{
					ScrollingCurrentShift = Mathf.Lerp(0, ScrollingTotalShift, 25 * Time.fixedDeltaTime);
				}	
			}
		}
		else
		{
			ScrollingCurrentShift = ScrollingTotalShift;
		}
		
		GameObject itemObj = null;
		Transform parentTransform = null;
		
		if(ScrollingCurrentShift != 0)
		{
			for(int i = 0 ; i < (storeItemButtons[tabButtonIndex] as Array).length ; i++)
			{
				itemObj = (GameObject)(storeItemButtons[tabButtonIndex] as Array)[i];
				parentTransform = itemObj.transform;
				
				foreach(Transform child in parentTransform)
				{
					if(child.guiTexture)
					{
						Rect temp_Rect = child.guiTexture.pixelInset;
						float offset	 = child.guiTexture.pixelInset.y + ScrollingCurrentShift;
						temp_Rect.y = offset;
						child.guiTexture.pixelInset	= temp_Rect;
						
						CaleScale(child);
					}
				}
			}
			
			// base_position tracks the same offset as the cards, so it can be rounded back into an
			// index.
			base_position[tabButtonIndex] = base_position[tabButtonIndex] + ScrollingCurrentShift;
		}
		
		if(smoothMove)
		{
			if(ScrollingTotalShift <= 0)
			{
				ScrollingTotalShift -= ScrollingCurrentShift;
				if(ScrollingTotalShift >= 0) resetScrollingStatus();
			}
			else
			{
				ScrollingTotalShift -= ScrollingCurrentShift;
				if(ScrollingTotalShift <= 0) resetScrollingStatus();
			}
		}
		else
		{
			resetScrollingStatus();
		}
		
		setItemDepth();
	}
	
	public virtual void resetScrollingStatus()
	{
		isScrolling = false;
		isSmooth = false;
		ScrollingTotalShift = 0;
	}
	
	/// <summary>
	/// Snaps to the nearest card: setItemDepth first updates ItemSelectIndex from the rounded base,
	/// then the target is index*step. E.g. base 250, step 120 gives index 2 and shift -10, eased
	/// smoothly.
	/// </summary>
	public virtual void FixedButtonPositionX()
	{
		setItemDepth();
		ScrollingTotalShift = ItemSelectIndex[tabButtonIndex] * (groupWidth + groupOffset) - base_position[tabButtonIndex];
		isScrolling = true;
		isSmooth = true;
	}
	
	/// <summary>
	/// Jumps straight to card idx of category type. The shift assumes base_position sits exactly on
	/// the old index, and setItemDepth(true) is needed because ItemSelectIndex already equals idx,
	/// so the plain call inside recalcButtonPositionX returns early.
	/// </summary>
	public virtual void FixedButtonPositionX(int type, int idx)
	{
		tabButtonIndex = type;
		ScrollingTotalShift = (idx - ItemSelectIndex[tabButtonIndex]) * (groupWidth + groupOffset);
		ItemSelectIndex[tabButtonIndex] = idx;
		recalcButtonPositionX(false);
		setItemDepth(true);
	}
	
	public virtual void setTabItemView()
	{
		GameObject itemObj = null;
		
		for(int j = 0; j < storeItemButtons.length ; j++)
		{
			for(int i = 0 ; i < (storeItemButtons[j] as Array).length ; i++)
			{
				itemObj = (GameObject)(storeItemButtons[j] as Array)[i];
				itemObj.SetActiveRecursively(j == tabButtonIndex);
			}
		}
	}
	
	public virtual void setItemDepth() { setItemDepth(false); }
	/// <summary>
	/// Rounds base_position to the nearest card; if it changed (or alwaysSet), records it,
	/// re-stacks depths, and refreshes both info panels. E.g. with a step of 120, base 539 rounds
	/// to 4 and -59 rounds to 0.
	/// </summary>
	public virtual void setItemDepth(bool alwaysSet)
	{
		int idx = (int)Mathf.Round(base_position[tabButtonIndex] / (groupWidth + groupOffset));
		if(!alwaysSet && ItemSelectIndex[tabButtonIndex] == Mathf.Abs(idx)) return;
		
		setItemInSelectIndex(Mathf.Abs(idx));
		
		GameObject itemObj = null;
		Transform parentTransform = null;
		
		for(int i = 0 ; i < (storeItemButtons[tabButtonIndex] as Array).length ; i++)
		{
			itemObj = (GameObject)(storeItemButtons[tabButtonIndex] as Array)[i];
			parentTransform = itemObj.transform;
			
			foreach(Transform child in parentTransform)
			{
				if(child.name == "Item" && child.guiTexture)
				{
					// Depth falls by 2 per card from the selected one; the ItemLock badge gets one
					// more than its own card.
					int depth = setItemDepth(i);
					Vector3 _localPos = child.transform.localPosition;
					_localPos.z = depth;
					child.transform.localPosition = _localPos;
				}
				else if(child.name == "ItemLock" && child.guiTexture)
				{
					int _depth = setItemDepth(i) + 1;
					Vector3 localPos = child.transform.localPosition;
					localPos.z = _depth;
					child.transform.localPosition = localPos;
				}
			}
		}
		
		mainItemInfo.UpdateItemInfo();
		subItemInfo.UpdateItemInfo();
	}
	/// <summary>
	/// Viewing an item whose remind value is 1 turns it to 2, then every badge is redrawn.
	/// </summary>
	public virtual void setItemInSelectIndex(int index)
	{
		ItemSelectIndex[tabButtonIndex] = index;
		
		if(ConstInstance.GunRemindData[getTabIndex()][index] == 1)
			ConstInstance.GunRemindData[getTabIndex()][index] = 2;
		updateItemTexture();
	}
	public virtual int setItemDepth(int itemIdx)
	{
		int dist = Mathf.Abs(itemIdx - ItemSelectIndex[tabButtonIndex]);
		
		return ItemDepthMax - dist * 2;
	}
	
	/// <summary>
	/// Status 0 only greys the card; 1 hides the badge and uses the normal colour; 2 also shows the
	/// badge, records the item as equipped for its category and uses the focused colour.
	/// </summary>
	public virtual void setItemColor(int i, int j)
	{
		int t = ConstInstance.StoreItemData[i][j][1];
		if(t == 0)
			setButtonColor(i, j, ConstParameter.COLOR_DISABLED);
		else if(t == 1)
		{	
			unlockItem(i,j);
			setButtonColor(i, j, ConstParameter.COLOR_NORMAL);
		}
		else if(t == 2)
		{
			unlockItem(i, j);
			equipItem(true, i, j);
			ConstInstance.playerInfo.EquipmentIndex[i] = j;
			setButtonColor(i, j, ConstParameter.COLOR_FOCUSED);
		}
	}
	
	public virtual void InitButton()
	{
		storeItemButtons = new Array(ConstInstance.StoreItemData.Length);
		
	    // Per-tab arrays are sized from the store data, so every tab has one entry here.
	    DragBoundMax = new float[ConstInstance.StoreItemData.Length];
	    ItemSelectIndex = new int[ConstInstance.StoreItemData.Length];
	    base_position = new float[ConstInstance.StoreItemData.Length];
	    
		GameObject itemObj = null;
		for(int i = 0; i < storeItemButtons.length ; i++)
		{
			storeItemButtons[i] = new Array(ConstInstance.StoreItemData[i].Length);
			
			//final position, start position = 0
			DragBoundMax[i] = (groupWidth + groupOffset) * ((storeItemButtons[i] as Array).length-1) + (groupWidth + groupOffset) / 2 - 1;
			for(int j = 0 ; j < (storeItemButtons[i] as Array).length ; j++)
			{
				itemObj = Instantiate(storeItemPrefab) as GameObject;
				itemObj.name = "ItemPrefab_" + i + "_" + j;
				
				itemObj.transform.parent = transform;
				
				Transform parentTransform = itemObj.transform;
				foreach(Transform child in parentTransform)
				{
					if(child.name == "Item" && child.guiTexture)
					{
						child.guiTexture.texture = (Texture2D)Resources.Load("GUI/" + LevelData.ItemFullData[i][j][LevelData.ITEM_CARD_TEXTURE], typeof(Texture2D));
						
						// ItemSelectIndex is still all zeros here, so card j starts at depth 20 -
						// 2j.
						int _depth = setItemDepth(j);
						Vector3 _localPos = child.transform.localPosition;
						_localPos.z = _depth;
						child.transform.localPosition = _localPos;
						
						if(i==0 && j==0)
						{
							FocusButtonsRect = child.guiTexture.pixelInset;
						}
					}
					else if(child.name == "ItemLock" && child.guiTexture)
					{
						int depth = setItemDepth(j) + 1;
						Vector3 localPos = child.transform.localPosition;
						localPos.z = depth;
						child.transform.localPosition = localPos;
						// New items get texture 1, affordable ones texture 2; otherwise the
						// prefab's own badge texture stays until updateItemTexture runs.
						if(ConstInstance.GunRemindData[i][j]==1) {
							child.guiTexture.texture=storeItemTexture[1];
						}else if(CheckMoneyBuyGun(i, j)){
							child.guiTexture.texture = storeItemTexture[2];
						}
					}
				}
				(storeItemButtons[i] as Array)[j] = itemObj;
				setItemColor(i, j);
			}
		}
	}
	
	/// <summary>
	/// Switches which tab's cards are active and refreshes the panels without moving any card.
	/// </summary>
	public virtual void setTabIndex(int tabIndex)
	{
		if(Debug.isDebugBuild) Debug.Log("setTabIndex, tabIndex =" + tabIndex);
		tabButtonIndex = tabIndex;
		setTabItemView();
		mainItemInfo.UpdateItemInfo();
		subItemInfo.UpdateItemInfo();
	}
	public virtual int getTabIndex() { return tabButtonIndex; }
	public virtual int getItemSelectIndex() { return ItemSelectIndex[tabButtonIndex]; }
	
	public virtual Array getStoreItemData() { return (Array)(System.Array)ConstInstance.StoreItemData; }
	public virtual string[] getItemInfo() { return getItemInfo(tabButtonIndex, ItemSelectIndex[tabButtonIndex]); }
	
	public static string[] getItemInfo(int type, int index) { return LevelData.ItemFullData[type][index]; }
	
	public virtual int getWeaponMagazineSpace() { return (int)LevelData.Weapons_Data_List[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][0]; }
	
	public virtual Texture2D getItemTexture() { return (Texture2D)(ItemLargeTexture[tabButtonIndex] as Array)[ItemSelectIndex[tabButtonIndex]]; }
	public virtual Texture2D getSubItemTexture() { return (Texture2D)(ItemSubItemTexture[tabButtonIndex] as Array)[ItemSelectIndex[tabButtonIndex]]; }
	
	public virtual int getItemStatus() { return ConstInstance.StoreItemData[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][1]; }
	public virtual bool setItemStatus(int status) { return setItemStatus(status, true);}
	/// <summary>
	/// Status 1 buys the selected item. With useMoney set and too little money, it may open the
	/// in-app purchase prompt on ko_KR builds and returns false. Otherwise it charges the cost,
	/// seeds the sub-item count, promotes the item to equipped (2) and unequips the previous one.
	/// Status 2 only equips it; any other status is stored as given.
	/// </summary>
	public virtual bool setItemStatus(int status, bool useMoney)
	{
		if(useMoney && status == 1 && ConstInstance.getPlayerMoney() < int.Parse(LevelData.ItemFullData[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][LevelData.ITEM_COST])) // 돈이모자땜
		{
			if(ConstInstance.buildLocal == Local.ko_KR && storeMain) storeMain.openIapAskPage(tabButtonIndex, ItemSelectIndex[tabButtonIndex]);
			return false;
		}
		else
		{
			ConstInstance.StoreItemData[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][1] = status;
			
			//Update Item State
			if(status == 1) //구매상태            -총-         총알     -유탄-       총기스킨
			{
				if(tabButtonIndex == 3) PlaySound((int)SM_SOUND_LIST.Armor); //총기 스킨
				else PlaySound((int)SM_SOUND_LIST.Buy);
				
				if(useMoney) updateMoney(-int.Parse(LevelData.ItemFullData[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][LevelData.ITEM_COST]));
				//구매했을때 돈
				
				unlockItem();
				ConstInstance.StoreItemData[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][2] = int.Parse(LevelData.ItemFullData[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][LevelData.ITEM_SUBITEM_BONUS]);
				// The purchase ends in the equipped state; the setItemColor call below then
				// records EquipmentIndex.
				ConstInstance.StoreItemData[tabButtonIndex][ItemSelectIndex[tabButtonIndex]][1] = 2;
				doEquip();
				subItemInfo.UpdateItemInfo();//상세 정보(세부정보)
				ConstInstance.setGunRemindData(tabButtonIndex,ItemSelectIndex[tabButtonIndex],2);
				ConstInstance.setAllNewGunRemindData();
				//new표시
				updateItemTexture();//아이템 텍스쳐 갱신
			}
			else if(status == 2) //착용상태
			{
				PlaySound((int)SM_SOUND_LIST.Armor);				
				doEquip();
				
			}
			setItemColor(tabButtonIndex, ItemSelectIndex[tabButtonIndex]);
		}
		return true;
	}
	
	/// <summary>
	/// The previous item is demoted to 1 and its badge hidden before EquipmentIndex changes,
	/// because equipItem(false) reads the old index; then the selected item's badge is shown.
	/// </summary>
	public virtual void doEquip()
	{
		if(ConstInstance.playerInfo.EquipmentIndex[tabButtonIndex] != -1)
		{
			ConstInstance.StoreItemData[tabButtonIndex][ConstInstance.playerInfo.EquipmentIndex[tabButtonIndex]][1] = 1;
			setItemColor(tabButtonIndex, ConstInstance.playerInfo.EquipmentIndex[tabButtonIndex]);
			equipItem(false);
		}
		
		equipItem(true, tabButtonIndex, ItemSelectIndex[tabButtonIndex]);
	}
	
	public virtual void unlockItem() { unlockItem(tabButtonIndex, ItemSelectIndex[tabButtonIndex]); }
	/// <summary>
	/// Sets the badge to the owned/equipped texture and hides it; equipItem(true) shows it again.
	/// </summary>
	public virtual void unlockItem(int type, int index)
	{
		GameObject itemObj = (GameObject)(storeItemButtons[type] as Array)[index];
		Transform parentTransform = itemObj.transform;
		
		foreach(Transform child in parentTransform)
		{
			if(child.name == "ItemLock" && child.guiTexture)
			{
				child.guiTexture.texture = storeItemTexture[3];
				child.guiTexture.enabled = false;
			}
		}
	}
	
	public virtual void equipItem(bool isEquip) { equipItem(isEquip, tabButtonIndex, ConstInstance.playerInfo.EquipmentIndex[tabButtonIndex]); }	
	public virtual void equipItem(bool isEquip, int type, int index)
	{
		GameObject itemObj = (GameObject)(storeItemButtons[type] as Array)[index];
		Transform parentTransform = itemObj.transform;
		
		foreach(Transform child in parentTransform)
		{
			if(child.name == "ItemLock" && child.guiTexture)
			{
				child.guiTexture.enabled = isEquip;
			}
		}
	}
	
	public virtual int getItemCount() { return getItemCount(tabButtonIndex, ItemSelectIndex[tabButtonIndex]); }
	public static int getItemCount(int type, int index) { return ConstInstance.StoreItemData[type][index][2]; }
	public virtual int buySubItem() 
	{
		// The price is read before buying because a category 3 price depends on the current count,
		// which buySubItem changes.
		int price = getSubItemPrice();
		int result = buySubItem(tabButtonIndex, ItemSelectIndex[tabButtonIndex]);
		if(result == 0)
		{
			updateMoney(-price);
			
			if(tabButtonIndex == 0 || tabButtonIndex == 1) PlaySound((int)SM_SOUND_LIST.BuyBullet);
			else if(tabButtonIndex == 3) PlaySound((int)SM_SOUND_LIST.Armor); //총기 스킨
			else PlaySound((int)SM_SOUND_LIST.Buy);
		}
		return result;
	}
	/// <summary>
	/// Returns 1 if the count is already at its limit and 2 if money is short. Otherwise it adds
	/// the buy count, capped at the limit, and returns 0; money is deducted by the caller.
	/// </summary>
	public static int buySubItem(int type, int index)
	{
		if(ConstInstance.StoreItemData[type][index][2] == int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_SUBITEM_LIMIT]))
			return 1;
		else if(ConstInstance.getPlayerMoney() < getSubItemPrice(type, index)) //돈 없어
			return 2;
		else
		{
			ConstInstance.StoreItemData[type][index][2] = Mathf.Min(ConstInstance.StoreItemData[type][index][2] + int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_SUBITEM_BUYCOUNT]), int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_SUBITEM_LIMIT]));
			return 0;
		}
	}
	
	public virtual int getMainItemPrice() { return getMainItemPrice(tabButtonIndex, ItemSelectIndex[tabButtonIndex]); }
	public static int getMainItemPrice(int type, int index) { return int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_COST]); }
	public virtual int getSubItemPrice() { return getSubItemPrice(tabButtonIndex, ItemSelectIndex[tabButtonIndex]); }
	/// <summary>
	/// Category 3 charges for the missing part only: (limit - count) * cost / limit with integer
	/// division, so the fraction is dropped before RoundToInt. E.g. limit 100, count 41, cost 500
	/// gives 29500 / 100 = 295.
	/// </summary>
	public static int getSubItemPrice(int type, int index)
	{
		if(type == 3)
		{
			return Mathf.RoundToInt((int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_SUBITEM_LIMIT]) - getItemCount(type, index)) * int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_SUBITEM_COST]) / int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_SUBITEM_LIMIT]));
		}
		
		return int.Parse(LevelData.ItemFullData[type][index][LevelData.ITEM_SUBITEM_COST]);
	}
	
	public static int getMoney() { return ConstInstance.getPlayerMoney(); }
	/// <summary>
	/// Callers pass 0 to just refresh the label and a negative price after a purchase; a balance of
	/// exactly 0 turns the label red.
	/// </summary>
	public virtual void updateMoney(int useMoney)
	{
		ConstInstance.setPlayerMoney(useMoney);
		board_money.text = "" + ConstInstance.getPlayerMoney();
		
		if(ConstInstance.getPlayerMoney() == 0)
			board_money.material.color = Color.red;
		else
			board_money.material.color = Color.white;
	}
	
	/// <summary>
	/// Saves equipment, player info and remind data, writes the file, then pushes the data to cloud
	/// storage.
	/// </summary>
	public virtual void OnDestroy()
	{
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.storeData(StoreDataType.GunRemind,true);
		ConstInstance.writeFile();
		ConstInstance.setCloudData();
	}
	
	public virtual void NextButtonPosition(int i) { FixedButtonPositionX(tabButtonIndex, i);	}
	
	public virtual void UISetBuyBulletFocused() { if(storeMain!=null) storeMain.UISetBuyBulletFocused(); }
	public virtual void UISetBuyGunFocused() { if(storeMain!=null) storeMain.UISetBuyGunFocused(); }
	public virtual void UISetTabFoucsed(int i) { if(storeMain!=null) storeMain.UISetTabFoucsed(i); }
	
	public virtual void UISetGunFocused() { if(storeMain!=null) storeMain.UISetGunFocused();}
	
	public virtual void NextSheetRightItem(bool is_next) { if(storeMain!=null) storeMain.NextSheetRightItem(is_next); }
	
	public virtual bool CheckMoneyBuyGun(int _kind, object _idx)
	{
		if(ConstInstance.getPlayerMoney() < int.Parse(LevelData.ItemFullData[_kind][(int)_idx][LevelData.ITEM_COST])) { return false;}
		else {return true;}
	}

	/// <summary>
	/// Badge rules per card: status 1 hides it; status 2 shows texture 3; remind value 1 shows
	/// texture 1; otherwise it is shown with texture 2 if affordable, else texture 0. Only the last
	/// branch turns the badge on itself.
	/// </summary>
	public virtual void updateItemTexture()
	{
		//모든 Gun item 텍스쳐값 갱신.
		GameObject itemObj = null;
		Transform parentTransform = null;
		
		for(int itemButtons_index = 0; itemButtons_index < storeItemButtons.length ; itemButtons_index++)
		{
			for(int i = 0 ; i < (storeItemButtons[itemButtons_index] as Array).length ; i++)
			{
				
				itemObj = (GameObject)(storeItemButtons[itemButtons_index] as Array)[i];
				parentTransform = itemObj.transform;
				
				foreach(Transform child in parentTransform)
				{
					if(child.name == "ItemLock" && child.guiTexture)
					{
						if(ConstInstance.StoreItemData[itemButtons_index][i][1] == 1)
						{
							child.guiTexture.enabled = false;
						}
						else if(ConstInstance.StoreItemData[itemButtons_index][i][1] == 2)
						{
							child.guiTexture.texture = storeItemTexture[3];
						}
						else if(ConstInstance.GunRemindData[itemButtons_index][i] == 1)
						{
							child.guiTexture.texture = storeItemTexture[1];
						}
						else
						{
							child.guiTexture.enabled = true;
							if(CheckMoneyBuyGun(itemButtons_index,i)){
								child.guiTexture.texture = storeItemTexture[2];
							}else{
								child.guiTexture.texture = storeItemTexture[0];
							}
						}
					}
				}
				
			}
		}
		mainItemInfo.updateNewGUITexture();
	}
	public virtual StoreMain getStoreMainScript() { return storeMain; }
}
