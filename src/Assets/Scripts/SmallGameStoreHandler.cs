/*
 * Runs the in-game store panel opened from the results page. showGameStore fills up to three item
 * slots from the player's equipped items and hides the unused slots. Update sends the back key or
 * menu button back to the results page, and the next button resets the game and fades into the
 * next level. board_money shows the player's balance.
 */
using System;
using UnityEngine;
using Paladin;
using Paladin.GUI;
using Paladin.Util;

[Serializable]
public class SmallGameStoreHandler : MonoBehaviour
{
	public GameObject[] ItemGroups = new GameObject[3];
	/// <summary>
	/// Filled by showGameStore in the same order as ItemGroups.
	/// </summary>
	private GameStoreItemInfo[] GameStoreScripts = new GameStoreItemInfo[3];

	public GUITexture menuTexture;
	public GUITexture nextTexture;
	public GUIText nextButtonText;

	public GUIText board_money;

	private CustomButton menuButton;
	private CustomButton nextButton;

	public GameObject mainObject;
	private SmallGameControl gameControl;

	public GameObject gameResultObject;
	private SmallGameResultHandler gameResultHandler;

	private PlayerInfo playerInfo;


	public virtual void Awake(){
		gameControl = mainObject.GetComponent(typeof(SmallGameControl))as SmallGameControl;
		gameResultHandler = gameResultObject.GetComponent(typeof(SmallGameResultHandler))as SmallGameResultHandler;

		menuButton = new CustomButton(menuTexture);
		nextButton = new CustomButton(nextTexture);

		playerInfo = ConstInstance.getPlayerInfo();
	}

	protected InputControl playSoundScript;
	public virtual void Start () {
		updateMoney(0);

		playSoundScript = GameObject.FindWithTag("Player").GetComponentInChildren(typeof(InputControl)) as InputControl;

		if( playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!" );
	}

	public virtual void PlaySound(int idx)
	{
		if ( playSoundScript != null )
			playSoundScript.PlayOtherSound(idx);
	}

	public virtual void showGameStore(bool isShow)
	{
		GameObject targetObject = this.gameObject;
		targetObject.SetActiveRecursively( isShow );

		if( isShow )
		{
			nextButtonText.text = ConstInstance.getNextLevelString();

			int count = 0;
			// Each equipped type except type 1 takes the next free slot. For example,
			// EquipmentIndex {3,5,-1,7} puts type 0 id 3 in slot 0 and type 3 id 7 in slot 1, and
			// hides slot 2.
			for (int i = 0; i < playerInfo.EquipmentIndex.Length; i++)
			{
				if( playerInfo.EquipmentIndex[i] != -1 && i != 1)//dark hasn't special functions
				{
					GameStoreScripts[count] = ItemGroups[count].GetComponent(typeof(GameStoreItemInfo)) as GameStoreItemInfo;
					GameStoreScripts[count].mainItemType = i;
					GameStoreScripts[count].mainItemID = playerInfo.EquipmentIndex[i] ;
					GameStoreScripts[count].UpdateItemInfo();
					count ++;
				}
			}

			// The loop continues from count, so only the slots left unfilled are deactivated.
			for ( ;count <  ItemGroups.Length ; count ++)
			{
				targetObject = ItemGroups[count].gameObject;
				targetObject.SetActiveRecursively( false );
			}
			updateMoney(0);
		}
	}

	/// <summary>
	/// Shows the results page again, which re-runs its InitUI, before hiding the store.
	/// </summary>
	public virtual void handleBack(){
		gameResultHandler.showGameResult(true);
		menuButton.reset(ConstParameter.COLOR_NORMAL);
		showGameStore(false);
	}

	public virtual void Update() // system invokes every frame
	{
		// The back key is checked first, then next, then menu; only one of them acts per frame.
		if (Utility.onBack_check())
		{
			PlaySound(1);
			handleBack();
			return;
		}else
		if (Utility.onButtonFocused_check(nextButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){//next scene
			if (Utility.onButtonClicked_check(nextButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) {
				PlaySound(0);
				gameResultHandler.showAD(false);
				gameControl.reset();
				// Mirrors the next-level path of the results page, so the level index is set
				// before the scene name is looked up.
				ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
				LevelLoadFade.FadeAndLoadLevel( ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]] , 0.5f);
			}
		}else if (Utility.onButtonFocused_check(menuButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){//back scene
			if (Utility.onButtonClicked_check(menuButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)) {
				PlaySound(1);
				handleBack();
			}
		}
	}

	public static int getMoney(){
		return ConstInstance.getPlayerMoney();
	}

	/// <summary>
	/// Every call in this file passes 0, which refreshes the label with the current balance.
	/// </summary>
	public virtual void updateMoney(int useMoney){
		ConstInstance.updatePlayerMoney(useMoney);
		board_money.text=""+ConstInstance.getPlayerMoney();
		if(Debug.isDebugBuild) Debug.Log("updateMoney="+board_money.text);
	}
}
