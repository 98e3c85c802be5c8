/*
 * Connects the MM billing plugin to coroutines. IABInit and Billing each clear a done flag, call
 * the plugin, then poll every half second of real time. The wait ends when a Java callback,
 * onInitResult or onBillingResult, sets that flag and the matching success flag. After 300 seconds
 * without a callback, the loop sets the done flag itself and leaves the success flag as it was.
 */
using UnityEngine;
using System.Collections;
using Paladin.Util;

public class MMBillingAndroidManager : MonoBehaviour
{
	private bool isTest = false;
	  
	[HideInInspector]
	public bool isBillingSupportedCheckDone = false;
	[HideInInspector]
	public bool isBillingSupported = false;
	
	// Restore results 
	[HideInInspector]
	public bool isRestoreCheckDone = false;
	[HideInInspector]
	public bool isRestoreSucceeded = false;

	// Purchase results 
	[HideInInspector]
	public bool isPurchaseCheckDone = false;
	[HideInInspector]
	public bool isPurchaseSucceeded = false;

	private float TimeOut = 300;
	private float TimePass = 0;
	[System.NonSerialized]static public MMBillingAndroidManager Instance = null;
	
	
	public void Awake()
	{
		// With the flag off, this component neither becomes Instance nor is kept across scene
		// loads.
		if(!ConstInstance.useFENC_MMIAP)
			return;
		
		if(Instance) {
			if(Instance != this)
				Destroy(gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad(this);
		}
	}
	
	
	public void Start()
	{
	}
	
	public void onInitResult(string result)
	{
	 	Debug.Log("BillingResult=" + result);
		isBillingSupportedCheckDone = true;

		// Splits the callback text on '|' and reads success from its second field; a second field
		// of "1" sets true, and anything else sets false.
		string[] words = result.Split("|"[0]);
		isBillingSupported = "1" == words[1] ? true : false;
	}
	
	public void onBillingResult(string result)
	{

	 	Debug.Log("BillingResult=" + result);
		isPurchaseCheckDone = true;
		
		string[] words = result.Split("|"[0]);
		isPurchaseSucceeded = "1" == words[1] ? true : false;
	}
	
	public IEnumerator IABInit(){
		if(Debug.isDebugBuild)
			Debug.Log("MMBillingAndroidManager IABInit, AppID=" + ConstInstance.AppID_FENC_MM);
		
		isBillingSupportedCheckDone = false;
		float processTime = 0;

		MMBillingAndroid.Instance.InitializeApp(ConstInstance.AppID_FENC_MM, ConstInstance.AppKey_FENC_MM);
		
		
		while(!isBillingSupportedCheckDone)
		{
			// Measures with real time, which Time.timeScale does not scale, so the wait keeps
			// counting while the game is paused.
			TimePass = Time.realtimeSinceStartup;
			
			yield return StartCoroutine(Utility.WaitForRealSeconds(0.5f));
				
			processTime += Time.realtimeSinceStartup - TimePass;
			
			if(processTime >= TimeOut)
				isBillingSupportedCheckDone = true; 
			
		}
		
	}

	public IEnumerator Billing(string itemID)
	{
		// When billing is not supported, the coroutine ends at once and leaves isPurchaseCheckDone
		// unchanged.
		if(!isBillingSupported)
			yield break;
		
		if(Debug.isDebugBuild)
			Debug.Log("MMBillingAndroidManager Billing, itemID =" + itemID);
		
		isPurchaseCheckDone = false;
		float processTime = 0;

		MMBillingAndroid.Instance.DoBilling(itemID, isTest);

		
		while(!isPurchaseCheckDone)
		{
			TimePass = Time.realtimeSinceStartup;
			
			yield return StartCoroutine(Utility.WaitForRealSeconds(0.5f));
				
			processTime += Time.realtimeSinceStartup - TimePass;
			
			// Ends the wait on timeout; isPurchaseSucceeded keeps its earlier value.
			if(processTime >= TimeOut)
				isPurchaseCheckDone = true;
		}
	}
}
