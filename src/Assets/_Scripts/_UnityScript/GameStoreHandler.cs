/*
 * Runs the store screen that follows a level result. showGameStore fills up to three item panels
 * from the player's equipped items, hides the unused panels and, when an XperiaPlay UI object
 * exists, registers the buy, menu, next and free-IAP buttons on a kind/index grid. Update then
 * handles the back key, the arrow keys, the X button and pointer focus or clicks each frame, and
 * sends them to buy, play-next, quit or free-IAP actions. Each leaving action sets isPause,
 * releases the XperiaPlay UI and saves through storeData before it changes scene or returns to the
 * result screen. Awake has to run before showGameStore, because it supplies gameResultHandler and
 * playerInfo.
 */
using System;
using Boo.Lang.Runtime;
using Paladin.GUI;
using Paladin.Util;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameStoreHandler : MonoBehaviour {
	// 1.GS_ItemXX(Main)
	public GameObject[] ItemGroups = new GameObject[3];
	// 2.GS_Item_XX(Sub)
	private GameStoreItemInfo[] GameStoreScripts = new GameStoreItemInfo[3];
	// 3.背包數量顯示
	public GUITexture menuTexture;
	// 返回按扭
	
	public GUITexture nextTexture;
	// 下個關卡按扭
	
	public GUIText nextButtonText;
	// 下個關卡及顯示文字
	
	public GUIText board_money;
	// 金額顯示
	
	private CustomButton menuButton;
	
	private CustomButton nextButton;
	
	public GameObject mainObject;
	
	//
	private GameControl gameControl;
	
	/// <summary>
	/// Found in Awake by the "Tag_GameResult" tag and left null when no object carries it;
	/// showGameStore and the leaving actions read it.
	/// </summary>
	private GameResultHandler gameResultHandler;
	
	private PlayerInfo playerInfo;
	
	/// <summary>
	/// Holds the last money value read by updateMoney.
	/// </summary>
	private int currentMoney;
	// ==============
	
	private InputControl playSoundScript;
	// 音效
	
	protected XperiaPlayInput xplayInput = null;
	
	protected XperiaPlayUI xplayUI = null;
	
	/// <summary>
	/// Set true by every leaving action so that Update ignores input from then on;
	/// showGameStore(true) clears it again.
	/// </summary>
	private bool isPause = false;
	
	//	==================
	public GUITexture freeBulletTexture;
	// 免費子彈
	
	public GUITexture freeGrenadeTexture;
	// 免費手榴彈
	
	private CustomButton freeBulletButton;
	
	/// <summary>
	/// Stays null when the IAP store is off or the player already owns free grenades; the same
	/// holds for freeBulletButton.
	/// </summary>
	private CustomButton freeGrenadeButton;

	/// <summary>
	/// Caches scene references and wraps the menu and next textures in CustomButtons; the free-IAP
	/// textures become buttons only when the IAP store is on and the player lacks that item.
	/// </summary>
	public virtual void Awake() {
		gameControl = mainObject.GetComponent(typeof(GameControl)) as GameControl;
		GameObject storeObject = GameObject.FindWithTag("Tag_GameResult");
		if ((bool) storeObject)
			gameResultHandler = storeObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
		else if (Debug.isDebugBuild) Debug.LogError("找不到 GameResultObject 物件");
		menuButton = new CustomButton(menuTexture);
		nextButton = new CustomButton(nextTexture);
		//============================
		if (ConstInstance.useIAPStore) {
			// A disabled texture here also keeps the button out of the XperiaPlay grid, because
			// showGameStore registers it only while it is enabled.
			if (!ConstInstance.playerInfo.freeBullet)
				freeBulletButton = new CustomButton(freeBulletTexture);
			else
				freeBulletTexture.enabled = false;
			if (!ConstInstance.playerInfo.freeGrenade)
				freeGrenadeButton = new CustomButton(freeGrenadeTexture);
			else
				freeGrenadeTexture.enabled = false;
		}
		else {
			// With the IAP store off, both free offers are hidden and their buttons stay null.
			freeBulletTexture.enabled = false;
			freeGrenadeTexture.enabled = false;
		}
		//============================
		playerInfo = ConstInstance.getPlayerInfo();
		//============================
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();
	}

	/// <summary>
	/// Looks up the InputControl under the Player object so PlaySound can route effects through it.
	/// </summary>
	public virtual void Start() {
		GameObject player = GameObject.FindWithTag("Player");
		playSoundScript = (InputControl) player.GetComponentInChildren(typeof(InputControl));
		if ((playSoundScript == null) && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");
	}

	/// <summary>
	/// Does nothing when Start found no InputControl; in this file index 0 goes with moves, buys
	/// and play, and index 1 goes with back and quit.
	/// </summary>
	public virtual void PlaySound(int idx) {
		if (playSoundScript != null)
			playSoundScript.PlayOtherSound(idx);
	}

	public virtual void showGameStore(bool isShow) {
		GameObject gameObject = base.gameObject;
		// Activates the whole store hierarchy, so panels and the next button hidden last time
		// become visible again before the code below hides the ones not needed now.
		gameObject.SetActiveRecursively(isShow);

		// The next free panel slot, filled front to back.
		int store_cnt = 0;

		if (isShow) {
			// Hides the next button when the result handler reports no next level; otherwise it
			// sets the button's label.
			if (!gameResultHandler.isShowNextLevel) {
				gameObject = nextTexture.gameObject;
				gameObject.SetActiveRecursively(false);
			}
			else {
				nextButtonText.text = ConstInstance.getNextLevelString();
			}
			// 顯示要的 Texture
			//2013/12/19 only show main merchagnise.
			for (int i = 0; i < playerInfo.EquipmentIndex.Length; i++) {
				// 沒有該的物品
				if (playerInfo.EquipmentIndex[i] != -1 && i != 1 /*grenade put at equipment */) {
					// Only equipped slots (not -1) are shown, and slot 1 is always skipped.
					// Example: EquipmentIndex {4, 2, -1, 7} gives panel 0 type 0 id 4, skips slots
					// 1 and 2, gives panel 1 type 3 id 7, and leaves store_cnt at 2.
					GameStoreScripts[store_cnt] = ItemGroups[store_cnt].GetComponent(typeof(GameStoreItemInfo)) as GameStoreItemInfo;
					GameStoreScripts[store_cnt].mainItemType = i;
					GameStoreScripts[store_cnt].mainItemID = playerInfo.EquipmentIndex[i];
					GameStoreScripts[store_cnt].UpdateItemInfo();
					store_cnt++;
				}
			}
			
			// Hides the panels left over, so the active panels always form a prefix of ItemGroups;
			// with store_cnt 2 only panel 2 is hidden.
			while (store_cnt < ItemGroups.Length) {
				gameObject = ItemGroups[store_cnt].gameObject;
				gameObject.SetActiveRecursively(false);
				store_cnt++;
			}
		}
		
		//============================
		//show enable, init xplay UI
		if (isShow) {
			// Lets Update take input again after an earlier leaving action paused it.
			isPause = false;
			//update element color
			if (xplayUI != null) {
				xplayUI.Init();
				
				//unitexture
				for (int i = 0; i < ItemGroups.Length; i++) {
					// Puts textures in active panels back to the normal colour, for example after
					// a focus or click tint, but leaves those in the disabled colour as they are.
					if (ItemGroups[i].active) {
						GUITexture[] guiTextureArray = ItemGroups[i].GetComponentsInChildren<GUITexture>();
						for (int j = 0; j < guiTextureArray.Length; j++) {
							if (guiTextureArray[j].color != ConstParameter.COLOR_DISABLED)
								guiTextureArray[j].color = ConstParameter.COLOR_NORMAL;
						}
					}
				}
				
				//set button texture in xplay UI, // No.0,1,2
				GUITexture[] guiTextureArray2 = null;
				// Grid layout: kind 0 holds the three panel buy buttons at indices 0 to 2, kind 1
				// holds menu at 0 and next at 1, and kind 2 holds free bullet at 0 and free
				// grenade at 1.
				guiTextureArray2 = ItemGroups[0].GetComponentsInChildren<GUITexture>();
				for (int i = 0; i < guiTextureArray2.Length; i++) {
					if (guiTextureArray2[i].name == "GS_Texture_Buy") {
						xplayUI.Add(guiTextureArray2[i].gameObject, 0, 0);
						break;
					}
				}
				
				guiTextureArray2 = ItemGroups[1].GetComponentsInChildren<GUITexture>();
				for (int i = 0; i < guiTextureArray2.Length; i++) {
					if (guiTextureArray2[i].name == "GS_Texture_Buy") {
						xplayUI.Add(guiTextureArray2[i].gameObject, 0, 1);
						break;
					}
				}
				
				guiTextureArray2 = ItemGroups[2].GetComponentsInChildren<GUITexture>();
				for (int i = 0; i < guiTextureArray2.Length; i++) {
					if (guiTextureArray2[i].name == "GS_Texture_Buy") {
						// Only the third buy button and the next button pass an extra flag, here
						// whether panel 2 is active.
						xplayUI.Add(guiTextureArray2[i].gameObject, 0 /*kind*/, 2 /*index*/, ItemGroups[2].active);
						break;
					}
				}
				
				//set button texture in xplay UI, // No.3,4
				xplayUI.Add(menuTexture.gameObject, 1, 0);
				// Passes whether a next level exists, the same condition that hid the next texture
				// above.
				xplayUI.Add(nextTexture.gameObject, 1, 1, gameResultHandler.isShowNextLevel);
				
				//==============
				if (freeBulletTexture.enabled)
					xplayUI.Add(freeBulletTexture.gameObject, 2, 0);
				// Free textures disabled in Awake are not registered, so CheckObjectEnable on kind
				// 2 later answers for them.
				if (freeGrenadeTexture.enabled)
					xplayUI.Add(freeGrenadeTexture.gameObject, 2, 1);
				//===================
				//set kind , No. 0,1,2,3
				xplayUI.SetObjectMaxKind();
				//set object , No. 0,1,2,3,4
				xplayUI.SetObjectMaxIndex(0 /*kind*/);
				//set focus effect:第一項物品
				xplayUI.SetShowEffectObject(0 /*kind*/, 0 /*index*/);
			}
		}
	}

	/// <summary>
	/// Saves first, then shows the result screen, resets the menu button colour and hides the
	/// store.
	/// </summary>
	public virtual void handleBack() {
		storeData();
		gameResultHandler.showGameResult(true);
		menuButton.reset(ConstParameter.COLOR_NORMAL);
		showGameStore(false);
	}

	/// <summary>
	/// Does nothing while paused; otherwise the back key takes priority over all other input in the
	/// frame.
	/// </summary>
	public virtual void Update() {
		// 是否有被暫停
		if (isPause) return;
		
		// 返回鍵
		if (Utility.onBack_check() == true) {
			//====== sound
			PlaySound(1);
			handleBack();
		} else {
			//====== Xperia play - arrow no. + click no.
			// 判斷是否按下 XperiaPlay 的按鈕
			// 沒有 XperiaPlay 則恆等於
			// 判斷鍵盤/滑鼠輸入切換
			// 1. OnButtonFocused_check
			bool tempXperiaInputMode  = true;
			// 是否使用鍵盤
			if (xplayInput != null)
				tempXperiaInputMode = xplayInput.GetKeyboardState();
			
			// The grid navigation below runs only with an XperiaPlay UI; tempXperiaInputMode stays
			// true when no input object exists.
			if (xplayUI != null) {
				xplayUI.ShowEffect(tempXperiaInputMode);
				
				//前進鍵
				if (Utility.onXBtn_check() == true) {
					// X button: kind 0 buys from the focused panel only if it is active, and kind
					// 2 opens a free-IAP offer. Any other kind plays the next level at index 1 and
					// quits at any other index.
					if (xplayUI.Kind == 0) {
						if (xplayUI.Index == 0) {
							if (ItemGroups[0].active)
								GameStoreScripts[0].OnButtonBuyBullet();
						} else if (xplayUI.Index == 1) {
							if (ItemGroups[1].active)
								GameStoreScripts[1].OnButtonBuyBullet();
						} else if (xplayUI.Index == 2) {
							if (ItemGroups[2].active)
								GameStoreScripts[2].OnButtonBuyBullet();
						}
					}
					else if (xplayUI.Kind == 2) {
						if (xplayUI.Index == 0)
							OnButtonFreeIapBullet();
						else if (xplayUI.Index == 1)
							OnButtonFreeIapGrenade();
					}
					//======= no arrow button
					else if (xplayUI.Index == 1) {
						OnButtonPlay();
					} else {
						OnButtonQuit();
					}
				}
				
				// 上下 鍵 方向鍵
				if (Utility.onUpArrow_check() == true) {
					// Up: from the first buy button it jumps to next, or to menu when next is
					// disabled. From other buy buttons it steps back. From kind 2 it switches to
					// the other free offer, or to menu if that offer is missing. From kind 1 it
					// goes to the last active buy button.
					PlaySound(0);
					// 第一層 物品所在區域
					if (xplayUI.Kind == 0) {
						// 物品最上方為禮包卷
						if (xplayUI.Index == 0) {
							if (xplayUI.CheckObjectEnable(1, 1)) {
								xplayUI.Kind = 1;
								xplayUI.Index = 1;
							} else {
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
							xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
							xplayUI.SetObjectMaxIndex(xplayUI.Kind);
						}
						// 物品其他
						else {
							xplayUI.NextIndexShowEffectObject(false);
						}
					}
					// 第二層 功能按鈕所在區域
					else if (xplayUI.Kind == 2) {
						if (xplayUI.Index == 0) {
							if (xplayUI.CheckObjectEnable(2, 1)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 1;
							} else {
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
						} else {
							if (xplayUI.CheckObjectEnable(2, 0)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 0;
							} else {
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
						}
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					} else {
						// Example: with panel 2 inactive, focus lands on kind 0 index 1.
						if (xplayUI.CheckObjectEnable(0, 2)) {
							xplayUI.Kind = 0;
							xplayUI.Index = 2;
						} else {
							xplayUI.Kind = 0;
							xplayUI.Index = 1;
						}
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					}
				} else if (Utility.onDownArrow_check() == true) {
					// Down: a buy-button step that leaves Index at 0 moves focus on to next or
					// menu. Kind 2 behaves as it does for Up, and kind 1 returns to the first buy
					// button.
					PlaySound(0);
					// 第一層 物品所在區域
					if (xplayUI.Kind == 0) {
						xplayUI.NextIndexShowEffectObject(true);
						// 物品最上方為禮包卷
						if (xplayUI.Index == 0) {
							// 前往功能按鈕
							if (xplayUI.CheckObjectEnable(1, 1)) {
								xplayUI.Kind = 1;
								xplayUI.Index = 1;
							} else {
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
							xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
							xplayUI.SetObjectMaxIndex(xplayUI.Kind);
						}
					}
					// 第二層 功能按鈕所在區域
					else if (xplayUI.Kind == 2) {
						if (xplayUI.Index == 0) {
							if (xplayUI.CheckObjectEnable(2, 1)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 1;
							} else {
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
						} else {
							if (xplayUI.CheckObjectEnable(2, 0)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 0;
							} else {
								xplayUI.Kind = 1;
								xplayUI.Index = 0;
							}
						}
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					} else {
						xplayUI.Kind = 0;
						xplayUI.Index = 0;
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					}
				}
				
				// Snapshot of the focus so the move sound plays only when Left or Right actually
				// changed it.
				var lastIndex = 0;
				var lastKind = 0;
				if (Utility.onLeftArrow_check() == true) {
					lastIndex = xplayUI.Index;
					lastKind = xplayUI.Kind;
					// Left: kind 1 steps between menu and next. Kind 2 goes to the buy button with
					// the same index (0 to 0, 1 to 1). Buy buttons 0 and 1 go to the free offer
					// with the same index only if it is registered; buy button 2 stays put.
					if (xplayUI.Kind == 1)
						xplayUI.NextIndexShowEffectObject(false);
					else if (xplayUI.Kind == 2) {
						if (xplayUI.Index == 0) {
							xplayUI.Kind = 0;
							xplayUI.Index = 0;
						} else {
							xplayUI.Kind = 0;
							xplayUI.Index = 1;
						}
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					} else if (xplayUI.Kind == 0) {
						if (xplayUI.Index == 0) {
							if (xplayUI.CheckObjectEnable(2, 0)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 0;
							}
						} else if (xplayUI.Index == 1) {
							if (xplayUI.CheckObjectEnable(2, 1)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 1;
							}
						}
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					}
					if (lastIndex != xplayUI.Index || lastKind != xplayUI.Kind) {
						// 有改變先前就改變id
						PlaySound(0);
					}
				} else if (Utility.onRightArrow_check() == true) {
					// Right uses the same mapping as Left; only the step direction inside kind 1
					// differs.
					lastIndex = xplayUI.Index;
					lastKind = xplayUI.Kind;
					if (xplayUI.Kind == 1)
						xplayUI.NextIndexShowEffectObject(true);
					else if (xplayUI.Kind == 2) {
						if (xplayUI.Index == 0) {
							xplayUI.Kind = 0;
							xplayUI.Index = 0;
						} else {
							xplayUI.Kind = 0;
							xplayUI.Index = 1;
						}
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					} else if (xplayUI.Kind == 0) {
						if (xplayUI.Index == 0) {
							if (xplayUI.CheckObjectEnable(2, 0)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 0;
							}
						} else if (xplayUI.Index == 1) {
							if (xplayUI.CheckObjectEnable(2, 1)) {
								xplayUI.Kind = 2;
								xplayUI.Index = 1;
							}
						}
						xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
						xplayUI.SetObjectMaxIndex(xplayUI.Kind);
					}
					if (lastIndex != xplayUI.Index || lastKind != xplayUI.Kind) {
						// 有改變先前就改變id
						PlaySound(0);
					}
				}
			}
			
			//free bullet Iap
			if (Utility.onButtonFocused_check(freeBulletButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
				// Pointer focus on a free offer moves the grid focus there unless it is already
				// there, which keeps keyboard and pointer focus in step.
				if (xplayUI != null)
					if (xplayUI.Index != 0 || xplayUI.Kind != 2) {
						xplayUI.SetShowEffectObject(2, 0);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
						xplayUI.SetObjectMaxIndex(2);
					}
				if (Utility.onButtonClicked_check(freeBulletButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					OnButtonFreeIapBullet();
			}
			//free grenade Iap
			if (Utility.onButtonFocused_check(freeGrenadeButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
				if (xplayUI != null)
					if (xplayUI.Index != 1 || xplayUI.Kind != 2) {
						xplayUI.SetShowEffectObject(2, 1);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
						xplayUI.SetObjectMaxIndex(2);
					}
				if (Utility.onButtonClicked_check(freeGrenadeButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					OnButtonFreeIapGrenade();
			}
			
			// Next and menu are checked with else-if, so money is refreshed only in frames where
			// neither is focused.
			if (Utility.onButtonFocused_check(nextButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
				if (xplayUI != null)
					if (xplayUI.Index != 1 || xplayUI.Kind != 1) {
						// 更新焦點
						// 開啟焦點效果
						xplayUI.SetShowEffectObject(1, 1);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
						xplayUI.SetObjectMaxIndex(1);
					}
				if (Utility.onButtonClicked_check(nextButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					OnButtonPlay();
			} else if (Utility.onButtonFocused_check(menuButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
				if (xplayUI != null)
					if (xplayUI.Index != 0 || xplayUI.Kind != 1) {
						// 更新焦點
						// 開啟焦點效果
						xplayUI.SetShowEffectObject(1, 0);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
						xplayUI.SetObjectMaxIndex(1);
					}
				if (Utility.onButtonClicked_check(menuButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					OnButtonQuit();
			} else {
				// 更新Money
				updateMoney();
			}
		}
	}

	/// <summary>
	/// Reads the player's money into the board and colours it red at exactly 0, white otherwise;
	/// for example 0 shows a red "0" and 150 a white "150".
	/// </summary>
	public virtual void updateMoney() {
	  // 更新Money
	  currentMoney = ConstInstance.getPlayerMoney();
	  board_money.text = string.Empty + currentMoney;
	  board_money.material.color = ((currentMoney != 0) ? Color.white : Color.red);
	}

	/// <summary>
	/// Stores equipment and then player info, writes the file and finally pushes cloud data; every
	/// leaving path calls this before the screen changes.
	/// </summary>
	public virtual void storeData() {
		ConstInstance.storeData(StoreDataType.Equipments,  true);
		//============
		ConstInstance.storeData(StoreDataType.PlayerInfo,  true);		
		//============
		ConstInstance.writeFile();
		ConstInstance.setCloudData();
	}

	/// <summary>
	/// Pauses input, releases the grid, hides the ad, resets game control, saves and advances the
	/// level index before it picks a scene.
	/// </summary>
	public virtual void OnButtonPlay() {
		isPause = true;
		PlaySound (0);
		
		if (xplayUI != null)
			xplayUI.Release();
		//======
		gameResultHandler.showAD(false);
		gameControl.reset();
		storeData();
		
		ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
		// When any FENC IAP flag is set and checkSuggestItem returns true, the suggestion page
		// loads in place of the level.
		if (ConstInstance.useFENC_CMIAP||ConstInstance.useFENC_MMIAP||ConstInstance.useFENC_CTIAP)
			SuggestItemHandler.setDisplayMode(true);
		if (ConstInstance.useFENC_CMIAP||ConstInstance.useFENC_MMIAP||ConstInstance.useFENC_CTIAP)
			if (SuggestItemHandler.checkSuggestItem()){
				LevelLoadFade.FadeAndLoadLevel("SuggestPage",0.5f);
				return;
			}
		// Looks up the selected main level for the current game mode. A different scene fades in
		// over 0.5 s, while the current scene reloads at once without a fade.
		if (ConstInstance.mainLevelName[(int) ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int) ConstInstance.gameMode]] != Application.loadedLevelName)
			LevelLoadFade.FadeAndLoadLevel (
				ConstInstance.mainLevelName[(int) ConstInstance.gameMode][ConstInstance
				.mainLevelSelectIndex[(int) ConstInstance.gameMode]],
				0.5f);
		else
			Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// Pauses and releases the grid before handleBack so the store stops taking input while the
	/// result screen returns.
	/// </summary>
	public virtual void OnButtonQuit() {
		isPause = true;
		PlaySound(1);
		
		if (xplayUI != null)
			xplayUI.Release();
		
		handleBack();
	}

	/// <summary>
	/// Maps a panel's mainItemType to a kind 0 index by subtracting one from positive values: type
	/// 0 maps to 0, type 2 to 1 and type 3 to 2.
	/// </summary>
	public virtual void UISetFocused(int i) {
		if (i > 0) i--;
		if (xplayUI != null)
			if (xplayUI.Index != 0+i ||  xplayUI.Kind != 0) {
				// 更新焦點
				// 開啟焦點效果
				xplayUI.SetShowEffectObject(0,0+i);
				xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
				xplayUI.SetObjectMaxIndex(0);
			}
	}

	/// <summary>
	/// Saves, sets the free-bullet product as the default IAP item and fades to the ProductStore
	/// scene; OnButtonFreeIapGrenade does the same for grenades.
	/// </summary>
	public virtual void OnButtonFreeIapBullet() {
		PlaySound(0);
		isPause = true;
		if (xplayUI != null)
			xplayUI.Release();
		
		gameResultHandler.showAD(false);
		gameControl.reset();
		storeData();
		ConstInstance.iapDefaultIdx = IAPData.Item_Idx_FreeBullets;
		LevelLoadFade.FadeAndLoadLevel("ProductStore",0.5f);
	}
	
	public virtual void OnButtonFreeIapGrenade() {
		PlaySound(0);
		isPause = true;
		if (xplayUI != null)
			xplayUI.Release();
		
		gameResultHandler.showAD(false);
		gameControl.reset();
		storeData();
		ConstInstance.iapDefaultIdx = IAPData.Item_Idx_FreeGrenades;
		LevelLoadFade.FadeAndLoadLevel("ProductStore",0.5f);
	}

	public virtual void Main() {}
}
