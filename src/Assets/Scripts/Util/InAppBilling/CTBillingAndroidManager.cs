/*
 * Runs purchases through the CT billing plugin for the one object that registers as a singleton
 * surviving scene loads, and only when the CT feature flag is on. Billing calls DoBilling, then
 * polls every half second until onBillingResult sets isPurchaseCheckDone or 300 real seconds pass.
 * Callers then read isPurchaseSucceeded.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class CTBillingAndroidManager : MonoBehaviour {
	[System.NonSerialized]
	public static CTBillingAndroidManager Instance;
	
	[HideInInspector]
	public bool isBillingSupportedCheckDone;
	[HideInInspector]
	public bool isBillingSupported;
	
	[HideInInspector]
	public bool isRestoreCheckDone;
	[HideInInspector]
	public bool isRestoreSucceeded;
	
	[HideInInspector]
	public bool isPurchaseCheckDone;
	[HideInInspector]
	public bool isPurchaseSucceeded;
	
	private float TimeOut;
	private float TimePass;
	
	public CTBillingAndroidManager (){
		TimeOut = 300;
	}
	
	public void Awake (){
		
		if(!ConstInstance.useFENC_CTIAP) return;

		if (Instance) {
			if (Instance != this) {
				Destroy(gameObject);
			}
		} else {
			// This instance is the first, so it becomes the Singleton instance.
			Instance = this;
			
			DontDestroyOnLoad(this);
		}
	}

	public void Start (){
	}

	/// <summary>
	/// The result is split on '|'. Only a second field of exactly "1" marks success, so "x|2"
	/// leaves the flag false.
	/// </summary>
	public void onBillingResult (String result){
		Debug.Log("BillingResult=" + result);
		isPurchaseCheckDone = true;
		//   Result
	    String[] str=result.Split("|"[0]);
	
	     
	    //   Result
	    isPurchaseSucceeded="1" == str[1];
	}
	
	public IEnumerator  Billing (String itemID) {
		if(Debug.isDebugBuild) Debug.Log("CTBillingAndroidManager Billing, itemID =" + itemID);
		isPurchaseCheckDone=false;
		float processTime=0;
		
		// Unlike the CM path, no activation check comes first, so every call asks the plugin to
		// bill.
		CTBillingAndroid.Instance.DoBilling(itemID);
			
		while(!isPurchaseCheckDone){
			TimePass = Time.realtimeSinceStartup;//delay 문제시 용
			
			yield return StartCoroutine(
				Paladin.Util.Utility.WaitForRealSeconds(0.5f)
			);
			
			// Real elapsed time around each half-second wait is summed until it reaches TimeOut.
			processTime+=Time.realtimeSinceStartup - TimePass;
			
			if(processTime>=TimeOut){
				isPurchaseCheckDone = true;
			}
		}
	}

}
