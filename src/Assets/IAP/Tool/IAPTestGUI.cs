/*
 * Provides an on-screen test panel for one Android store's purchase flow. The store is chosen by
 * ConstInstance.useTStoreIAP, useLGIAP and useKTIAP, checked in that order. The first true flag
 * decides the item ID, the log shown and the target of every button. With no flag set, Awake
 * removes the component.
 */
using UnityEngine;

public class IAPTestGUI : MonoBehaviour
{
	private string itemID = null;
	
	public IAPTestGUI()
	{
		// Picks a fixed test item ID for each store and falls back to "NONE" when no store flag is
		// set.
		itemID = ConstInstance.useTStoreIAP ? "0901205100" : (ConstInstance.useLGIAP ? "TESTPID" : (ConstInstance.useKTIAP ? "0001" : "NONE"));
	}
	
	public void Awake()
	{
		// Removes only this component, not its GameObject.
		if(!ConstInstance.useTStoreIAP && !ConstInstance.useLGIAP && !ConstInstance.useKTIAP)
			Destroy(this);
	}
	
	public void Start()
	{
		Debug.Log("IAPTestGUI Start() initActivity");
		// Tells the chosen store's Java activity to initialise, passing a label and the item ID
		// text.
		if(ConstInstance.useTStoreIAP)
			TStoreAndroidManager.Instance.activity.Call("initActivity","TStoreIAP","Item ID : "+itemID);
		else if(ConstInstance.useLGIAP)
			LGAndroidManager.Instance.activity.Call("initActivity","LGIAP","Item ID : "+itemID);
		else if(ConstInstance.useKTIAP)
			KTAndroidManager.Instance.activity.Call("initActivity","KTIAP","Item ID : "+itemID);
	}
	
	public void OnGUI()
	{
		// Shows the chosen manager's androidLog every frame, so native-side messages appear in the
		// label.
		GUI.Label(new Rect(10,10,200,30),ConstInstance.useTStoreIAP ? TStoreAndroidManager.Instance.androidLog : (ConstInstance.useLGIAP ? LGAndroidManager.Instance.androidLog : (ConstInstance.useKTIAP ? KTAndroidManager.Instance.androidLog : "NONE")));
		if(GUI.Button(new Rect(10,50,200,40),"Purchase"))
		{
			if(ConstInstance.useTStoreIAP)
				TStoreInAppManager.Instance.StartCoroutine(TStoreInAppManager.Instance.PopPurchaseDlg(itemID,"","","") );
			else if(ConstInstance.useLGIAP)
				LGInAppManager.Instance.StartCoroutine(LGInAppManager.Instance.PopPurchaseDlg(itemID,"","") );
			else if(ConstInstance.useKTIAP)
				KTInAppManager.Instance.StartCoroutine(KTInAppManager.Instance.PopPurchaseDlg(itemID) );
		}
		
		if(GUI.Button(new Rect(10,100,200,40),"Item Auth"))
		{
			if(ConstInstance.useTStoreIAP)
				TStoreInAppManager.Instance.SendItemAuth(itemID);
			else if(ConstInstance.useLGIAP)
				LGInAppManager.Instance.SendItemAuth(itemID);
			else if(ConstInstance.useKTIAP)
				KTInAppManager.Instance.SendItemAuth(itemID);
		}
		
		if(GUI.Button(new Rect(10,150,200,40),"Whole Item Auth"))
		{
			if(ConstInstance.useTStoreIAP)
				TStoreInAppManager.Instance.StartCoroutine(TStoreInAppManager.Instance.SendItemWholeAuth());
			else if(ConstInstance.useLGIAP)
				LGInAppManager.Instance.StartCoroutine(LGInAppManager.Instance.SendItemWholeAuth());
			else if(ConstInstance.useKTIAP)
				KTInAppManager.Instance.StartCoroutine(KTInAppManager.Instance.SendItemWholeAuth());
		}
		
		// Item Use has branches for TStore and LG only, so when only the KT flag is set this
		// button does nothing.
		if(GUI.Button(new Rect(10,200,200,40),"Item Use"))
		{
			if(ConstInstance.useTStoreIAP)
				TStoreInAppManager.Instance.SendItemUse(itemID);
			else if(ConstInstance.useLGIAP)
				LGInAppManager.Instance.SendItemUse(itemID);
		}
	}
}
