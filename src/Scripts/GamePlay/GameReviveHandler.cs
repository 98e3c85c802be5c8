/*
 * Shows a timed revive prompt and lets the player either revive or cancel into game over.
 * showReviveConfirm activates the panel, stamps the start time and fills in the cost, coins and
 * bar. Update then polls the touch buttons and the xplay keys every frame, and drains the bar
 * against real time. A revive either goes straight to GameControl.doRevive or, when any of the
 * three FENC IAP flags is set, runs a purchase first. A failed purchase falls back to the cancel
 * path.
 */
using System;
using UnityEngine;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

[Serializable]
public class GameReviveHandler : MonoBehaviour
{
	public GameObject uiPanel;
	
	public BloodBar barScript;
	public GUIText revive_Cost;
	public GUIText own_Coin;
	public GUITexture coin_Board;
	/// <summary>
	/// Length of the countdown in seconds, as passed to showReviveConfirm.
	/// </summary>
	public float timeleft = 0f;
	/// <summary>
	/// Value of realtimeSinceStartup when the prompt was shown. timePass is measured from it.
	/// </summary>
	public float timeCount = 0f;
	public float timePass = 0f;
	private Boolean  isShow = false;
	
	public GameObject mainObject;
	private GameControl gameControl = null;

	public GUITexture reviveBtnTexture;
	private CustomButton reviveButton;
	public GUITexture cancelBtnTexture;
	private CustomButton cancelButton;

	protected XperiaPlayInput		xplayInput;
	protected XperiaPlayUI			xplayUI;

	private InputControl playSoundScript = null;

	// Use this for initialization
	public virtual void  Awake ()
	{
		// set button
		reviveButton = new CustomButton(reviveBtnTexture);
		cancelButton = new CustomButton(cancelBtnTexture);

		//Setup XperiaPlay
		xplayInput       = ConstInstance.GetXPlayInputObject();
		xplayUI          = ConstInstance.GetXPlayUIObject();

		// 複数IAPが提供されている中国実装はFEnc、FMaを使わなく、コイン使わないことにする
		if( ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
		{
			own_Coin.enabled = false;
			coin_Board.enabled = false;
			revive_Cost.enabled = false;
		}
	}

	public virtual void Start()
	{
		gameControl = mainObject.GetComponent (typeof(GameControl)) as GameControl;
		
		GameObject obj = GameObject.FindWithTag("Player");		
		playSoundScript = (InputControl)obj.GetComponentInChildren(typeof(InputControl));
		if (playSoundScript == null && Debug.isDebugBuild)
			Debug.Log(" InputControl is Empty!!");
	}

	public virtual void PlaySound(int idx)
	{
		// InputControl スクリプトにある 複数音声を１つのAudioSourceで鳴らす方法で再生する
		if (playSoundScript != null)
			playSoundScript.PlayOtherSound(idx);
	}
	
	/// <summary>
	/// 復活金判定
	/// </summary>
	public virtual Boolean checkReviveCost()
	{
		// Returns true when the player has exactly the cost or more.
		return (ConstInstance.getPlayerMoney() >= getReviveCost());
	}
	
	/// <summary>
	/// 復活金額を取得
	/// </summary>
	public virtual int getReviveCost()
	{
		// The cast truncates, so level x of 0 or 1 costs 10000, and x of 5 gives 2, which costs
		// 30000.
		int level = (int)(ConstInstance.getCurrentLevel().x / 2);
		return (level + 1) * 10000;
	}
	
	/// <summary>
	/// 復活の提示する
	/// </summary>
	public virtual void showReviveConfirm(Boolean _isShow, float _timeleft)
	{
		isShow = _isShow;
		
		// Hiding deactivates this object, which also stops Update from running.
		this.gameObject.SetActive(isShow);
		if (isShow)
		{
			timeleft = _timeleft;
			// Real time keeps the countdown running even while the game is paused through
			// timeScale.
			timeCount = Time.realtimeSinceStartup;
			
			revive_Cost.text = "" + getReviveCost();
			own_Coin.text = "" + ConstInstance.getPlayerMoney();
			
			barScript.init(timeleft,timeleft);

			//XPlay
			if(xplayUI != null)
			{
				reviveBtnTexture.color = ConstParameter.COLOR_NORMAL;
				xplayUI.Init();
				// Grid slots (0,0) and (0,1) match xplayUI.Index 0 and 1, which Update treats as
				// revive and cancel.
				xplayUI.Add(reviveBtnTexture.gameObject, 0, 0); 
				xplayUI.Add(cancelBtnTexture.gameObject, 0, 1);
				xplayUI.SetObjectMaxKind();
				xplayUI.SetObjectMaxIndex (0);
				xplayUI.SetShowEffectObject (0, 0);
			}
		}
	}

	public virtual void Update()
	{
		// Without an input object, the highlight effect is shown as if analog input were in use.
		Boolean useAnalog = true;
		if (xplayInput != null) 
		{
			useAnalog = xplayInput.GetKeyboardState();
		}

		//XPlay
		if(xplayUI != null)
		{
			xplayUI.ShowEffect (useAnalog);

			// 決定ボタン-X
			if (Utility.onXBtn_check () )
			{
				if (xplayUI.Index == 0)
				{
					StartCoroutine(OnButtonRevive());
				}
				else if(xplayUI.Index == 1)
				{
					OnButtonCancel();
				}
			}
			
			//矢印キー（UP/Left）
			if (Utility.onUpArrow_check () || Utility.onLeftArrow_check ()) 
			{
				PlaySound (0);
				xplayUI.NextIndexShowEffectObject (false);
			}
			//矢印キー（Down/Right）
			else if (Utility.onDownArrow_check () || Utility.onRightArrow_check ()) 
			{
				PlaySound (0);
				xplayUI.NextIndexShowEffectObject (true);
			}
		}

		// 復活
		if (Utility.onButtonFocused_check(reviveButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{		
			// When the pointer focuses revive, the key highlight moves to it, so pointer and key
			// selection stay in step.
			if(xplayUI != null && xplayUI.Index != 0)
			{
				// Set High lighter
				xplayUI.SetShowEffectObject (0, 0); 
				xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
				xplayUI.SetObjectMaxIndex (0);
			}

			// 決定
			if(Utility.onButtonClicked_check(reviveButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				StartCoroutine(OnButtonRevive());
			}
		}
		
		// キャンセル
		if(Utility.onButtonFocused_check(cancelButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if(xplayUI != null && xplayUI.Index != 1)
			{
				// Set High lighter
				xplayUI.SetShowEffectObject (0, 1); 
				xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
				xplayUI.SetObjectMaxIndex (0);
			}

			// 決定
			if(Utility.onButtonClicked_check(cancelButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			{
				OnButtonCancel();
			}
		}
		
		if(isShow)
		{
			timePass = Time.realtimeSinceStartup - timeCount;
			if(timePass <= 0) 
			{
				isShow = false;
				return;
			}
			
			// With timeleft 10 and 4 seconds passed, the bar width is set to 6.
			barScript.setBarWidth(timeleft - timePass);
			// Past the limit, only the countdown stops. The panel and its buttons remain active.
			if(timePass > timeleft) 
			{
				isShow = false;
			}
		}
	}

	/// <summary>
	/// 復活前処理
	/// </summary>
	public virtual IEnumerator OnButtonRevive()
	{
		if(Debug.isDebugBuild) Debug.Log("GameReviveHandler OnButtonRevive");
		
		PlaySound (0);

		if(xplayUI != null)
		{
			xplayUI.Release();
		}
		
		if( ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
		{
			// Freezes the countdown while the purchase runs.
			isShow = false;
			
			gameControl.doReviveIAP();
			yield return StartCoroutine(doReviveIAP());
		}
		else
		{
			gameControl.doRevive(true);
		}

	}

	/// <summary>
	/// 復活キャンセル
	/// </summary>
	public virtual void OnButtonCancel()
	{
		// setGameOver is started on gameControl because this object has just been deactivated and
		// cannot host the coroutine.
		showReviveConfirm(false, 0);
		gameControl.cancelRevive();
		gameControl.setPause(false);
		gameControl.StartCoroutine(gameControl.setGameOver(true));
		
		if(xplayUI != null)
		{
			xplayUI.Release();
		}

	}

	/// <summary>
	/// 復活
	/// </summary>
	public virtual IEnumerator doReviveIAP()
	{
		// Runs the purchase on the IAPData instance and waits for it to finish before reading the
		// result.
		yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(IAPData.Item_FENC_Revive));
		
		if(Debug.isDebugBuild) Debug.Log("GameReviveHandler doReviveIAP, isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
		
		if( IAPData.instance.isPurchaseSucceeded() )
		{
			IAPData.instance.PurchaseWork(IAPData.Item_FENC_Revive);
			
			gameControl.doRevive(false);
		}
		else
		{
			// A failed or abandoned purchase takes the same path as pressing cancel, which leads
			// to game over.
			OnButtonCancel();
		}
	}
}
