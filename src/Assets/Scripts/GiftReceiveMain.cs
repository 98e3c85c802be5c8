/*
 * Shows a paged list of gifts waiting to be received and lets the player page through them,
 * receive them or leave for the main menu. Start wraps the four GUITextures in buttons, copies
 * ConstInstance.giftNumber into receiveSize and fills the slots. Update then polls the buttons
 * each frame unless paused. receiveSize, pageNumber and onePageSize together decide which slots
 * are visible and what the counter says, so any change to them is followed by
 * updateGiftGameObject. Receiving pauses input and hands off to connectionPageScript; afterwards
 * the overload taking a size, or clearPageData, resets the list and can write the new count back
 * to ConstInstance.giftNumber.
 */
using UnityEngine;

[System.Serializable]
public class GiftReceiveMain : MonoBehaviour
{
	
	//-----------------------------------
	// custom paramete define.
	//-----------------------------------
	public GameObject[] giftGameObject;
	public int totalSize = 30;		// total size for default;
	/// <summary>
	/// Overwritten in Start with ConstInstance.giftNumber, so the inspector value only matters
	/// before Start runs.
	/// </summary>
	public int receiveSize = 5;		// receive(reward) size.
	/// <summary>
	/// Static, so it is shared by every instance; it is the page stride used for slot numbering,
	/// data indexing and the page count.
	/// </summary>
	public static int onePageSize = 10;	// page's item number for one page;
	/// <summary>
	/// Zero-based page index; choosePage keeps it within 0 to getPageNumber()-1.
	/// </summary>
	public int pageNumber = 0;
	public GUITexture exitTexture = null;
	public GUITexture pageArrowLTexture = null;
	public GUITexture pageArrowRTexture = null;
	public GUITexture receiveTexture = null;		// receive texture--use for get gift.
	
	// button define.
	Paladin.GUI.CustomButton exitButton;
	Paladin.GUI.CustomButton pageArrowLButton;
	Paladin.GUI.CustomButton pageArrowRButton;
	Paladin.GUI.CustomButton receiveButton;
	
	public GUIText pageText;
	
	//-----------------------------------
	// common parameter for object 
	//-----------------------------------
	public string backlevelName = "";	// backlevel'sname for exit use.
	
	/// <summary>
	/// While true, Update ignores all input; OnButtonReceive sets it before the connection request
	/// and setPause clears it.
	/// </summary>
	private bool isPause = false;		// for network connecting use...
	
	//-----------------------------------
	// Server connection Page
	//-----------------------------------
	public ConnectionPage connectionPageScript = null;
	
	//-----------------------------------
	// sound control 
	//-----------------------------------
	AudioDynamicObject 	playSoundScript = null;
	AudioSource myAudioSource = null;
	
	//---------------------------------------------------------
	// protected member function
	//---------------------------------------------------------
	public virtual void Awake()
	{
		// Keeps the part of the previous scene name before the first underscore, e.g. "Shop_2"
		// gives "Shop".
		if(ConstInstance.beforeSceneName != string.Empty)
		{
			string[] _levelName = ConstInstance.beforeSceneName.Split("_"[0]);
			if(_levelName.Length > 0)
				backlevelName = _levelName[0];
			else
				backlevelName = ConstInstance.beforeSceneName;
		}
		else
		{
			if(Debug.isDebugBuild)
				Debug.LogError("beforeSceneName is Empty!");
		}
	}
	
	public virtual void Start () 
    {
		// The sound component is optional; PlaySound does nothing when it is missing.
		playSoundScript = GetComponent("AudioDynamicObject") as AudioDynamicObject;
		
		exitButton = new Paladin.GUI.CustomButton(exitTexture);
		pageArrowLButton = new Paladin.GUI.CustomButton(pageArrowLTexture);
		pageArrowRButton = new Paladin.GUI.CustomButton(pageArrowRTexture);
		receiveButton = new Paladin.GUI.CustomButton(receiveTexture);
      	
		// The receive button is hidden when there are no gifts to receive.
		if(ConstInstance.giftNumber <= 0)
			receiveTexture.enabled = false;
		else
			receiveTexture.enabled = true;
		
		receiveSize = ConstInstance.giftNumber;
		
		updateGiftGameObject();
    }

	public virtual void Update () 
	{
		// Returning before any checks means no button reacts while a connection is in progress.
		if(isPause)
			return;
		
		// Back input takes precedence; on that frame none of the on-screen buttons is polled.
		if(Paladin.Util.Utility.onBack_check())
		{
			OnButtonReturn();
		}
		else
		{
			// Receive gifts(reward).
			if (Paladin.Util.Utility.onButtonFocused_check(receiveButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED) 
				 && Paladin.Util.Utility.onButtonClicked_check(receiveButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				// Each button fires only when its focus check and its click check both pass in the
				// same frame.
				OnButtonReceive();
			}
			
			// choose page
			if (Paladin.Util.Utility.onButtonFocused_check(pageArrowLButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(pageArrowLButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				// false steps back one page and true steps forward; both directions wrap around.
				choosePage(false);
			}
				
			if (Paladin.Util.Utility.onButtonFocused_check(pageArrowRButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(pageArrowRButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				choosePage(true);
			}	
			
			// Exit
			if (Paladin.Util.Utility.onButtonFocused_check(exitButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED) 
				 && Paladin.Util.Utility.onButtonClicked_check(exitButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				OnButtonReturn();
			}
		}
	}
	
	public virtual void PlaySound(int idx)
	{
		if (playSoundScript != null)
		{
			// The first call keeps the AudioSource returned by the sound component, and later
			// calls reuse it, so all of this page's sounds share one source.
			if (myAudioSource == null)
			{
				myAudioSource = playSoundScript.PlaySound(idx);
			}
			else
			{
				playSoundScript.PlaySound(myAudioSource, idx);
			}
		}			
	}
			
	public virtual bool getPause()
	{
		return isPause;
	}
	
	public virtual void setPause(bool pause)
	{
		isPause = pause;
	}
			
	//---------------------------------------------------------
	// member function
	//---------------------------------------------------------	
	public virtual void OnButtonReturn()
	{
		PlaySound(3);
		// The target is the MainMenu scene, resolved through LevelLoadFade.GetSceneVersion, not
		// backlevelName.
		Application.LoadLevel(LevelLoadFade.GetSceneVersion("MainMenu"));
	}
	
	public virtual void updateGiftGameObject()
	{
		int _idx = 0;
		// Counts the gifts from the start of this page onward, e.g. 25 gifts on page 2 gives 5, so
		// slots 0-4 show and the rest are hidden; on earlier pages it exceeds the page size and
		// every slot shows.
		int item_num = receiveSize - pageNumber*onePageSize;
		
		for(_idx = 0; _idx < giftGameObject.Length; _idx++)
		{
			if(_idx < item_num)
			{		
				// The label is the 1-based overall number, e.g. page 1 slot 3 shows "14.".
				giftGameObject[_idx].guiText.text = (1+pageNumber*onePageSize+_idx)+".";
				giftGameObject[_idx].SetActiveRecursively(true);
				
				// A slot with no matching gift data entry keeps whatever child text it already
				// had.
				if(pageNumber*onePageSize+_idx < ConstInstance.giftDataBBS.Length)
				{
					GiftDataBBS _giftData = ConstInstance.giftDataBBS[pageNumber*onePageSize+_idx];
					
					// Entries whose event is -1 leave the slot's child texts unchanged.
					if(_giftData.@event != -1)
					{
						GUIText[] guiTexts = giftGameObject[_idx].GetComponentsInChildren<GUIText>();
						for(int k = 0;k < guiTexts.Length; k++)
						{
							// Skips the slot's own GUIText, which holds the number label, and
							// writes the gift text into every child GUIText.
							if(guiTexts[k].gameObject != giftGameObject[_idx])
								guiTexts[k].text = _giftData.text;
						}
					}
				}
			}
			else
			{				
				giftGameObject[_idx].SetActiveRecursively(false);
			}
		}
		
		// The counter shows how many gifts are covered up to this page out of the total, e.g. with
		// 25 gifts: page 0 shows 10/25, page 1 20/25 and page 2 25/25. The first value assigned
		// here is always replaced by one of the branches below.
		int _itemNum = pageNumber*onePageSize + (receiveSize%onePageSize);
		if((receiveSize - pageNumber*onePageSize) > onePageSize)
		{
			_itemNum = pageNumber*onePageSize + onePageSize;
		}
		else
		{
			_itemNum = receiveSize;
		}
		
		pageText.text = _itemNum + "/" + receiveSize;
	}
	
	public virtual void OnButtonReceive()
	{
		PlaySound(0);
		
		// Without a connection page nothing is sent and input stays live; with one, input stays
		// paused until setPause(false) is called.
		if(connectionPageScript)
		{
			setPause(true);
			connectionPageScript.setReceiveGiftConnectStat();
		}
	}
	
	public virtual void choosePage(bool idx_add)
	{
		PlaySound(0);
		
		if(idx_add)
		{
			pageNumber++;
			// Going past the last page wraps to the first, e.g. 25 gifts give 3 pages, so stepping
			// forward from page 2 goes to 0; with no gifts the page count is 0 and pageNumber
			// stays 0.
			if(pageNumber >= getPageNumber())
			{
				pageNumber = 0;
			}
		}
		else
		{
			pageNumber--;
			if(pageNumber < 0)
			{
				// Going back from the first page wraps to the last; the clamp below keeps it at 0
				// when there are no pages.
				pageNumber = getPageNumber()-1;
				
				if(pageNumber < 0)
					pageNumber = 0;
			}
		}
		
		updateGiftGameObject();
	}
	
	public virtual int getPageNumber()
	{
		int pageCount = 0;
		
		// Ceiling division: 25 gives 2 full pages plus 1 partial page, so 3; 20 gives exactly 2; 0
		// gives 0.
		pageCount = (receiveSize % onePageSize);
		if(pageCount > 0)
			pageCount = 1;
		
		pageCount = (receiveSize / onePageSize)+pageCount;
	
		return pageCount;
	}
	
	/// <summary>
	/// Resets to the first page with the new count. A positive count shows the receive button again
	/// and stores the count in ConstInstance.giftNumber; zero or less only empties the list.
	/// </summary>
	public virtual void updateGiftGameObject(int total_size)
	{
		{	
			if(total_size > 0)
			{
				receiveTexture.enabled = true;
				ConstInstance.giftNumber = total_size;
			}
			
			pageNumber = 0;
			receiveSize = total_size;
			updateGiftGameObject();
		}
	}
	
	/// <summary>
	/// Zeroes the global and local counts before refreshing, so every slot is hidden and the
	/// counter reads 0/0; then hides the receive button.
	/// </summary>
	public virtual void clearPageData()
	{
		ConstInstance.giftNumber = 0;
		pageNumber = 0;
		receiveSize = 0;
	   	updateGiftGameObject();
	   	receiveTexture.enabled = false;
	}
}
