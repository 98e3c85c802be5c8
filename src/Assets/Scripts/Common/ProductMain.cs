/*
 * Runs the product store screen. Start links each ProductData button to this script, greys out
 * items owned for good, and makes the item the page was opened for blink and take focus. A chosen
 * item that is not owned starts buyProduct, which hides every button behind the loading picture
 * and waits for IAPData's purchase coroutine. On success it applies the purchase and refreshes
 * owned states and money. Update ignores input while paused or during the loading countdown;
 * otherwise it handles Xperia PLAY navigation and the back key or button. OnButtonReturn pauses
 * and loads backlevelName.
 */
using UnityEngine;
using System;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

// The product store (scene "ProductStore"): the in-app items on sale (ProductData buttons), the one the page was
// opened for (ConstInstance.iapDefaultIdx) blinking, a purchase through IAPData, the items owned greyed out, and
// back to the scene it came from.
[Serializable]
public class ProductMain : MonoBehaviour
{
	public GUITexture backTexture;
	public string backlevelName = "MainMenu";
	public GUITexture loadingTexture;
	public GUIText boardMoney;
	public ProductData[] products;

	[HideInInspector]
	public bool isPause = false;
	[HideInInspector]
	public float waitToContinueCnt = 0;
	public float waitToContinue = 60;

	private CustomButton backButton;
	private AudioDynamicObject playSoundScript;
	private AudioSource myAudioSource;
	protected XperiaPlayUI xplayUI;

	public virtual void Awake()
	{
		if (ConstInstance.beforeSceneName != string.Empty)
		{
			// Only the part before the first underscore is kept, so a name such as "A_B" returns
			// to scene "A"; with an empty name the inspector default stays.
			string[] scenes = ConstInstance.beforeSceneName.Split("_"[0]);
			backlevelName = scenes[0];
		}
		else if (Debug.isDebugBuild)
			Debug.LogError("beforeSceneName is Empty!");
	}

	public virtual void Start()
	{
		backButton = new CustomButton(backTexture);
		playSoundScript = GetComponent("AudioDynamicObject") as AudioDynamicObject;
		// With no products set in the inspector, every ProductData in the scene is used, in the
		// order FindObjectsOfType returns them.
		if (products == null || products.Length == 0)
			products = Array.ConvertAll(FindObjectsOfType(typeof(ProductData)), o => (ProductData)o);
		if (loadingTexture)
			loadingTexture.enabled = false;

		xplayUI = ConstInstance.GetXPlayUIObject();
		if (xplayUI != null)
		{
			xplayUI.Init();
			// Products become kind 0, indexed as in products, and the back button becomes kind 1;
			// Update and setUIFunctionFocused index products through this layout.
			for (int i = 0; i < products.Length; i++)
				xplayUI.Add(products[i].buttonTexture.gameObject, 0, i);
			xplayUI.Add(backTexture.gameObject, 1, 0);
			xplayUI.SetObjectMaxKind();
			xplayUI.SetObjectMaxIndex(0);
		}

		for (int i = 0; i < products.Length; i++)
		{
			products[i].mainScript = this;
			if (isOwned(products[i].itemIndex))
				products[i].showHaveProduct();
			else
			{
				products[i].splash(products[i].itemIndex == ConstInstance.iapDefaultIdx);
				if (products[i].itemIndex == ConstInstance.iapDefaultIdx)
					setUIFunctionFocused(products[i].itemIndex);
			}
		}
		updateMoney();
	}

	// An item bought once that stays the player's.
	private bool isOwned(int itemIndex)
	{
		// Consumables never count as owned, so their buttons stay active for another purchase.
		return IAPData.instance.getItemStatus(itemIndex) && !IAPData.isConsumable[itemIndex];
	}

	public virtual void PlaySound(int idx)
	{
		if (playSoundScript != null)
		{
			if (myAudioSource == null)
				myAudioSource = playSoundScript.PlaySound(idx);
			else
				playSoundScript.PlaySound(myAudioSource, idx);
		}
	}

	public virtual void Update()
	{
		if (isPause)
			return;
		// While the countdown runs, input is ignored; if it reaches zero before buyProduct
		// finishes, the loading picture and buttons come back while the purchase coroutine may
		// still be waiting.
		if (waitToContinueCnt > 0)
		{
			waitToContinueCnt -= Time.deltaTime;
			if (waitToContinueCnt <= 0)
				showLoading(false);
			return;
		}
		if (xplayUI != null)
		{
			xplayUI.ShowEffect(true);
			if (Utility.onXBtn_check())
			{
				if (xplayUI.Kind == 0)
					products[xplayUI.Index].OnButtonChooseProduct();
				else
					OnButtonReturn();
				return;
			}
			if (Utility.onUpArrow_check() || Utility.onLeftArrow_check())
				xplayUI.NextIndexShowEffectObject(false);
			else if (Utility.onDownArrow_check() || Utility.onRightArrow_check())
				xplayUI.NextIndexShowEffectObject(true);
		}
		if (Utility.onBack_check())
			OnButtonReturn();
		else if (Utility.onButtonFocused_check(backButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
		{
			if (xplayUI != null)
			{
				xplayUI.SetShowEffectObject(1, 0);
				xplayUI.SetObjectMaxIndex(1);
			}
			if (Utility.onButtonClicked_check(backButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				OnButtonReturn();
		}
	}

	// The Xperia PLAY's focus follows the product under the finger.
	public virtual void setUIFunctionFocused(int itemIndex)
	{
		if (xplayUI == null)
			return;
		for (int i = 0; i < products.Length; i++)
		{
			// The highlight moves only when it is not already on this product.
			if (products[i].itemIndex == itemIndex && (xplayUI.Kind != 0 || xplayUI.Index != i))
			{
				xplayUI.SetShowEffectObject(0, i);
				xplayUI.SetObjectMaxIndex(0);
			}
		}
	}

	public virtual void OnButtonChoose(int itemIndex, bool isHave)
	{
		if (isHave)
		{
			PlaySound((int)PSM_SOUND_LIST.Error);
			return;
		}
		StartCoroutine(buyProduct(itemIndex));
	}

	private IEnumerator buyProduct(int itemIndex)
	{
		showLoading(true);
		// Waits for the purchase coroutine, which runs on IAPData's own object, then reads its
		// result from IAPData.
		yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(itemIndex));
		if (IAPData.instance.isPurchaseSucceeded())
		{
			IAPData.instance.PurchaseWork(itemIndex);
			PlaySound((int)PSM_SOUND_LIST.Buy);
			for (int i = 0; i < products.Length; i++)
			{
				// Only items that are now owned for good are greyed out; a bought consumable stays
				// buyable.
				if (products[i].itemIndex == itemIndex && isOwned(itemIndex))
					products[i].showHaveProduct();
			}
			updateMoney();
		}
		else
			PlaySound((int)PSM_SOUND_LIST.Error);
		showLoading(false);
	}

	// While a purchase is asked, waitToContinue seconds at most: the loading picture, no buttons.
	private void showLoading(bool isShow)
	{
		waitToContinueCnt = isShow ? waitToContinue : 0;
		if (loadingTexture)
			loadingTexture.enabled = isShow;
		backTexture.enabled = !isShow;
		for (int i = 0; i < products.Length; i++)
			products[i].buttonTexture.enabled = !isShow;
	}

	private void updateMoney()
	{
		if (boardMoney == null)
			return;
		boardMoney.text = "" + ConstInstance.getPlayerMoney();
		boardMoney.material.color = (ConstInstance.getPlayerMoney() != 0) ? Color.white : Color.red;
	}

	public virtual void OnButtonReturn()
	{
		// Pausing stops Update from handling more input while the next scene loads.
		isPause = true;
		PlaySound((int)PSM_SOUND_LIST.Back);
		if (xplayUI != null)
			xplayUI.Release();
		// The main menu loads at once under the name LevelLoadFade.GetSceneVersion gives; other
		// scenes fade out over half a second.
		if (backlevelName == "MainMenu")
			Application.LoadLevel(LevelLoadFade.GetSceneVersion(backlevelName));
		else
			LevelLoadFade.FadeAndLoadLevel(backlevelName, 0.5f);
	}
}
