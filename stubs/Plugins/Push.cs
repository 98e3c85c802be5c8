// Stand-ins for Google Cloud Messaging push (GCMFacade, GCMAndroidEventListener, GCMAndroidManager): the device
// is not signed in to a Google account, so registering gets no push id and no message ever arrives from Google.
// A message handed to a listener goes on to the game through GCMAndroidManager's event; the web view opens its
// page with Application.OpenURL.
using System;
using UnityEngine;

public class GCMAndroidEventListener : MonoBehaviour
{
	public virtual void onMessageEvent(string param) { }
}

public class GCMAndroidManager
{
	// "type##title##body##value"
	public static event Action<string> getGCMMessageEvent;

	public void getGCMMessage(string message)
	{
		if (getGCMMessageEvent != null)
			getGCMMessageEvent(message);
	}
}

public class GCMFacade
{
	static GCMFacade instance;
	bool debugMode;

	public static GCMFacade Instance
	{
		get
		{
			if (instance == null)
				instance = new GCMFacade();
			return instance;
		}
	}

	public void setDebugMode(bool debug) { debugMode = debug; }

	public void registerGCM()
	{
		if (debugMode)
			Debug.Log("GCM register: not signed in to a Google account");
	}

	public void unregisterGCM() { }

	public void openWebView(string url)
	{
		Application.OpenURL(url);
	}
}
