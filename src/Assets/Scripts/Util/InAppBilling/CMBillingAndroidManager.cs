/*
 * Bridges the carrier billing SDK to the game for purchases and inventory restore. Awake makes the
 * first enabled instance a singleton that survives scene loads, and initializes the SDK on
 * Android. Billing is a coroutine that starts a purchase and then polls every half second. It
 * stops when OnBillingResult sets isPurchaseCheckDone or when 300 real seconds pass.
 * OnBillingResult is reached through the game object and method names passed to DoBilling. Callers
 * read the public done and succeeded flags after the coroutine ends, and queryInventory copies
 * activation flags into IAPData.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class CMBillingAndroidManager : MonoBehaviour {
	[System.NonSerialized]
	public static CMBillingAndroidManager Instance;
	
	[HideInInspector]
	public bool isRestoreCheckDone;
	[HideInInspector]
	public bool isRestoreSucceeded;
	
	[HideInInspector]
	public bool isPurchaseCheckDone;
	[HideInInspector]
	public bool isPurchaseSucceeded;
	
	/// <summary>
	/// Longest time, in real seconds, that Billing keeps polling for a result.
	/// </summary>
	private float TimeOut;
	private float TimePass;
	
	public CMBillingAndroidManager (){
		TimeOut = 300;
	}
	
	public void Awake (){
		
		// With the CM feature flag off, the object neither registers nor destroys itself, so
		// Instance stays null.
		if(!ConstInstance.useFENC_CMIAP) return;
		
		// Any later copy is destroyed, so only the first registered object receives SDK callbacks.
		if (Instance) {
			if (Instance != this) {
				Destroy(gameObject);
			}
		} else {
			// This instance is the first, so it becomes the Singleton instance.
			Instance = this;
			
			DontDestroyOnLoad(this);
			if(Application.platform == RuntimePlatform.Android){
				CmBillingAndroid.Instance.InitializeApp();
			}
		}
	}
	
	public void Start (){
	}
	
	public static bool IsMusicEnabled (){
		return CmBillingAndroid.Instance.IsMusicEnabled();
	}
	
	/// <summary>
	/// Expects a '|'-separated result whose second field is the code. For "item|1", str[1] is "1",
	/// so the purchase counts as succeeded. A code of "3" also calls ExitWithUI.
	/// </summary>
	public void OnBillingResult (String result){
		Debug.Log("BillingResult=" + result);
		isPurchaseCheckDone = true;
		//   Result
	    String[] str=result.Split("|"[0]);
	
	    if("3" == str[1])
	    	CmBillingAndroid.Instance.ExitWithUI();
	    //   Result
	    isPurchaseSucceeded="1" == str[1];
	}
	
	public void OnLoginResult (String result){
		if(Debug.isDebugBuild) Debug.Log("LoginResult=" + result);
	}
	
	public void OnConfirmExit (String result){
		if(Debug.isDebugBuild) Debug.Log("ConfirmExit=" + result);
		if(result == "1"){
			Application.Quit();
		}
	}
	
	public IEnumerator  Billing (String itemID, bool isItemRepeated) {
		if(Debug.isDebugBuild) Debug.Log("CMBillingAndroidManager Billing, itemID =" + itemID);
		isPurchaseCheckDone=false;
		float processTime=0;
		
		// An already activated item skips DoBilling and reports done at once.
		if(!CmBillingAndroid.Instance.GetActivateFlag(itemID))
		{
			CmBillingAndroid.Instance.DoBilling(true, isItemRepeated, itemID, String.Empty, "CMBillingAndroidManager", "OnBillingResult");
			
			while(!isPurchaseCheckDone){
				TimePass = Time.realtimeSinceStartup;//delay 문제시 용
				
				yield return StartCoroutine(
					Paladin.Util.Utility.WaitForRealSeconds(0.5f)
				);
				
				// Adds the real time that passed around each half-second wait, so about 600 passes
				// reach the 300-second cap.
				processTime+=Time.realtimeSinceStartup - TimePass;
				
				if(processTime>=TimeOut){
					isPurchaseCheckDone = true;
				}
			}
		}else{
			
			isPurchaseCheckDone = true;
		}
	}
	
	/// <summary>
	/// Restore is marked done and succeeded whatever flags come back. An empty array only sets
	/// those two flags.
	/// </summary>
	public void queryInventory (String[] productIds){
		for(var i = 0; i < productIds.Length; i++){
			IAPData.instance.setItemStatus(productIds[i], CmBillingAndroid.Instance.GetActivateFlag(productIds[i]), true);
		}
		
		isRestoreCheckDone = true;
		isRestoreSucceeded = true;
		
	}
}
