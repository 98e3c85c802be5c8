/*
 * Starts a Google Play purchase and turns the plugin's asynchronous answer into two flags that a
 * caller can poll. purchaseProduct records the sku, calls the plugin and yields until an event
 * handler sets isPurchaseCheckDone or the timeout passes. The handlers are hooked in OnEnable and
 * unhooked in OnDisable. A success for the awaited sku marks the item as bought in IAPData and
 * writes the save file; a failure only clears the success flag.
 */
using UnityEngine;
using System.Collections;
using Paladin.Util;

// Google Play In-app Billing: buys a product and listens to the plugin's answer (GoogleIABManager's events).
public class MyGoogleIABEventListener : MonoBehaviour
{
	[HideInInspector]
	public bool isPurchaseCheckDone = false;
	[HideInInspector]
	public bool isPurchaseSucceeded = false;

	private float TimeOut = 300;
	private float TimePass = 0;
	private string purchaseSku = null;

	public void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	public void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	public void purchaseSucceededEvent(string sku)
	{
		if (Debug.isDebugBuild)
			Debug.Log("purchaseSucceededEvent: " + sku);
		// Successes for any sku other than the awaited one are ignored, including any that arrive
		// after purchaseProduct has reset purchaseSku to null.
		if (sku != purchaseSku)
			return;
		IAPData.instance.setItemStatus(sku, true, true);
		ConstInstance.writeFile();
		isPurchaseSucceeded = true;
		isPurchaseCheckDone = true;
	}

	public void purchaseFailedEvent(string error)
	{
		if (Debug.isDebugBuild)
			Debug.Log("purchaseFailedEvent: " + error);
		isPurchaseSucceeded = false;
		isPurchaseCheckDone = true;
	}

	// Waits for the answer, at most TimeOut seconds of real time.
	public IEnumerator purchaseProduct(string sku, bool isConsumable)
	{
		if (Debug.isDebugBuild)
			Debug.Log("MyGoogleIABEventListener purchaseProduct, sku=" + sku + ", consumable=" + isConsumable);
		isPurchaseCheckDone = false;
		isPurchaseSucceeded = false;
		purchaseSku = sku;
		float processTime = 0;

		GoogleIAB.purchaseProduct(sku);

		while (!isPurchaseCheckDone)
		{
			TimePass = Time.realtimeSinceStartup;
			yield return StartCoroutine(Utility.WaitForRealSeconds(0.5f));
			processTime += Time.realtimeSinceStartup - TimePass;
			// A timeout ends the wait with isPurchaseSucceeded still false.
			if (processTime >= TimeOut)
				isPurchaseCheckDone = true;
		}
		purchaseSku = null;
	}
}
