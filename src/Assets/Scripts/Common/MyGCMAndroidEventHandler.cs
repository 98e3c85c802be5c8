/*
 * Logs each incoming GCM message in debug builds, then forwards it to
 * GCMAndroidManager.getGCMMessage.
 */
using UnityEngine;
using Paladin;

[System.Serializable]
public class MyGCMAndroidEventHandler : GCMAndroidEventListener 
{

	public override void onMessageEvent(string param) 
	{		
		
		    if(Debug.isDebugBuild) Debug.Log("onMessageEvent: " + param);

		    new GCMAndroidManager().getGCMMessage(param);
	}

}
