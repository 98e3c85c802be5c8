/*
 * Runs the in-game store panel opened from the results screen. showGameStore fills up to three
 * item slots from the player's equipped items and hides unused slots; the back key and menu button
 * return to the results screen, and the next button goes on to the next level. Money changes go
 * through updateMoney, which applies a delta and redraws the total.
 */
using Paladin.GUI;
using Paladin.Util;
using System;
using UnityEngine;

[Serializable]
public class SmallGameStoreHandler2 : MonoBehaviour
{
	public GameObject[] ItemGroups = new GameObject[3];

	/// <summary>
	/// Item scripts fetched from ItemGroups each time the panel opens, in the same slot order.
	/// </summary>
	private GameStoreItemInfo[] GameStoreScripts = new GameStoreItemInfo[3];

	public GUITexture menuTexture;

	public GUITexture nextTexture;

	public GUIText nextButtonText;

	public GUIText board_money;

	private CustomButton menuButton;

	private CustomButton nextButton;

	public GameObject mainObject;

	private SmallGameControl2 gameControl;

	public GameObject gameResultObject;

	private SmallGameResultHandler2 gameResultHandler;

	private PlayerInfo playerInfo;

	private InputControl playSoundScript;

	public virtual void Awake()
	{
		gameControl = (SmallGameControl2)mainObject.GetComponent(typeof(SmallGameControl2));
		gameResultHandler = (SmallGameResultHandler2)gameResultObject.GetComponent(typeof(SmallGameResultHandler2));
		menuButton = new CustomButton(menuTexture);
		nextButton = new CustomButton(nextTexture);
		playerInfo = ConstInstance.getPlayerInfo();
	}

	public virtual void Start()
	{
		// A delta of 0 only redraws the current total.
		updateMoney(0);
		playSoundScript = (InputControl)GameObject.FindWithTag("Player").GetComponentInChildren(typeof(InputControl));
		if (playSoundScript == null && UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(" InputControl is Empty!!");
		}
	}

	public virtual void PlaySound(int idx)
	{
		if (playSoundScript != null)
		{
			playSoundScript.PlayOtherSound(idx);
		}
	}

	public virtual void showGameStore(bool isShow)
	{
		GameObject gameObject = base.gameObject;
		gameObject.SetActiveRecursively(isShow);
		if (!isShow)
		{
			return;
		}
		// Fills slots in order from equipped items, skipping empty (-1) entries and equipment slot
		// 1. For example, EquipmentIndex {3, 5, -1, 7} puts type 0 id 3 in slot 0 and type 3 id 7
		// in slot 1, and hides slot 2.
		nextButtonText.text = ConstInstance.getNextLevelString();
		int num = 0;
		for (int i = 0; i < playerInfo.EquipmentIndex.Length; i++)
		{
			if (playerInfo.EquipmentIndex[i] != -1 && i != 1)
			{
				GameStoreScripts[num] = (GameStoreItemInfo)ItemGroups[num].GetComponent(typeof(GameStoreItemInfo));
				GameStoreScripts[num].mainItemType = i;
				GameStoreScripts[num].mainItemID = playerInfo.EquipmentIndex[i];
				GameStoreScripts[num].UpdateItemInfo();
				num++;
			}
		}
		for (; num < ItemGroups.Length; num++)
		{
			gameObject = ItemGroups[num].gameObject;
			gameObject.SetActiveRecursively(false);
		}
		updateMoney(0);
	}

	public virtual void handleBack()
	{
		// The results screen is shown first, which also brings back its banner and keypad focus,
		// then this panel hides itself.
		gameResultHandler.showGameResult(true);
		menuButton.reset(ConstParameter.COLOR_NORMAL);
		showGameStore(false);
	}

	public virtual void Update()
	{
		if (Paladin.Util.Utility.onBack_check())
		{
			PlaySound(1);
			handleBack();
		}
		else if (Paladin.Util.Utility.onButtonFocused_check(nextButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (Paladin.Util.Utility.onButtonClicked_check(nextButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				PlaySound(0);
				gameResultHandler.showAD(false);
				gameControl.reset();
				// Moves to the next level without returning through the results screen, hiding the
				// banner first.
				ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
				LevelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]], 0.5f);
			}
		}
		else if (Paladin.Util.Utility.onButtonFocused_check(menuButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) && Paladin.Util.Utility.onButtonClicked_check(menuButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
		{
			PlaySound(1);
			handleBack();
		}
	}

	public static int getMoney()
	{
		return ConstInstance.getPlayerMoney();
	}

	public virtual void updateMoney(int useMoney)
	{
		// useMoney is added to the stored total.
		ConstInstance.updatePlayerMoney(useMoney);
		board_money.text = string.Empty + ConstInstance.getPlayerMoney();
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("updateMoney=" + board_money.text);
		}
	}

	public virtual void Main()
	{
	}
}
