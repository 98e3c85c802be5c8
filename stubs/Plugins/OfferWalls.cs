// Stand-ins for the offer-wall SDKs (Tapjoy, TNK, Yijifen, DianJin) and their Unity listeners: the game's
// My*EventHandler classes derive from the listeners. A wall asked for is an engine event, never drawn. Each SDK
// keeps the player's point balance (0 unless a test sets it); asked for the balance it reports it to every active
// listener of its kind, and spending points takes them off the balance and reports the spend, as the SDKs'
// callbacks do.
using System;
using System.Collections;
using UnityEngine;

// The SDKs' answers reach Unity as messages: on the next frame, to each listener still there.
static class OfferWallListeners
{
	internal static void Send<T>(Action<T> callback) where T : MonoBehaviour
	{
		foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(T)))
		{
			T listener = (T)found;
			listener.StartCoroutine(nextFrame(() => callback(listener)));
		}
	}

	static IEnumerator nextFrame(Action callback)
	{
		yield return null;
		callback();
	}
}

public class TapjoyEventListener : MonoBehaviour
{
	public virtual void Awake() { }
}

public class TapjoyAndroidEventListener : MonoBehaviour
{
	public virtual void OnApplicationPause(bool pause) { }
	public virtual void changePointtoMoney(int point) { }
	public virtual void earnedTapPointsEvent(string param) { }
	public virtual void getSpendPointsResponseEvent(string param) { }
	public virtual void getUpdatePointsEvent(int points) { }
}

public class TNKAndroidEventListener : MonoBehaviour
{
	public virtual void OnApplicationPause(bool pause) { }
	public virtual void changePointtoMoney(int points) { }
	public virtual void getSpendPointsResponseEvent(int points) { }
	public virtual void getUpdatePointsEvent(int points) { }
}

public class YijifenAndroidEventListener : MonoBehaviour
{
	public virtual void OnApplicationPause(bool pause) { }
	public virtual void changePointtoMoney(int points) { }
	public virtual void getAwardPointsResponseEvent(string param) { }
	public virtual void getSpendPointsResponseEvent(int points) { }
	public virtual void getUpdatePointsEvent(int points) { }
}

public class DianJinAndroidEventListener : MonoBehaviour
{
	public virtual void OnApplicationPause(bool pause) { }
	public virtual void changePointtoMoney(int points) { }
	public virtual void getAwardPointsResponseEvent(string param) { }
	public virtual void getSpendPointsResponseEvent(int points) { }
	public virtual void getUpdatePointsEvent(int points) { }
}

// Tapjoy: points are read and spent once the SDK was started with init.
public static class TapjoyAndroid
{
	public static int points = 0;
	static bool started;

	public static void init(string appId, string secretKey, bool debug) { started = true; }

	public static void showOffers() { Engine.Event("offer wall shown: Tapjoy"); }

	public static void getTapPoints()
	{
		if (!started)
			return;
		int balance = points;
		OfferWallListeners.Send<TapjoyAndroidEventListener>(l => l.getUpdatePointsEvent(balance));
	}

	public static void spendTapPoints(int amount)
	{
		if (!started || amount <= 0 || amount > points)
			return;
		points -= amount;
		string balance = points.ToString();
		OfferWallListeners.Send<TapjoyAndroidEventListener>(l => l.getSpendPointsResponseEvent(balance));
	}
}

// TNK (Korea); actionCompleted reports the app's install action (CPI) to TNK.
public class TNKViewer
{
	public static int points = 0;
	static TNKViewer instance;

	public static TNKViewer Instance
	{
		get
		{
			if (instance == null)
				instance = new TNKViewer();
			return instance;
		}
	}

	public void actionCompleted() { }

	public void getBalance(bool debug)
	{
		int balance = points;
		OfferWallListeners.Send<TNKAndroidEventListener>(l => l.getUpdatePointsEvent(balance));
	}

	public void consume(int amount, bool debug)
	{
		if (amount <= 0 || amount > points)
			return;
		points -= amount;
		OfferWallListeners.Send<TNKAndroidEventListener>(l => l.getSpendPointsResponseEvent(amount));
	}
}

// Yijifen (China).
public class YijifenViewer
{
	public static int points = 0;

	public void showOfferWall(bool debug) { Engine.Event("offer wall shown: Yijifen"); }

	public static void getBalance(bool debug)
	{
		int balance = points;
		OfferWallListeners.Send<YijifenAndroidEventListener>(l => l.getUpdatePointsEvent(balance));
	}

	public static void consume(int amount, bool debug)
	{
		if (amount <= 0 || amount > points)
			return;
		points -= amount;
		OfferWallListeners.Send<YijifenAndroidEventListener>(l => l.getSpendPointsResponseEvent(amount));
	}
}

// DianJin (China): an offer wall and an offer banner, which is never drawn.
public class DianJinViewer
{
	public static int points = 0;

	public void setupAds(bool show, int gravity, bool debug) { }

	public void showOfferWall(bool debug) { Engine.Event("offer wall shown: DianJin"); }

	public static void getBalance(bool debug)
	{
		int balance = points;
		OfferWallListeners.Send<DianJinAndroidEventListener>(l => l.getUpdatePointsEvent(balance));
	}

	public static void consume(int amount, bool debug)
	{
		if (amount <= 0 || amount > points)
			return;
		points -= amount;
		OfferWallListeners.Send<DianJinAndroidEventListener>(l => l.getSpendPointsResponseEvent(amount));
	}
}

// The managers tell the game's screens that offer-wall points became coins.
public class TapjoyAndroidManager
{
	public static event Action getUpdateMoneyEvent;
	public void getUpdateMoney() { if (getUpdateMoneyEvent != null) getUpdateMoneyEvent(); }
}

public class TNKAndroidManager
{
	public static event Action getUpdateMoneyEvent;
	public void getUpdateMoney() { if (getUpdateMoneyEvent != null) getUpdateMoneyEvent(); }
}

public class YijifenAndroidManager
{
	public static event Action getUpdateMoneyEvent;
	public void getUpdateMoney() { if (getUpdateMoneyEvent != null) getUpdateMoneyEvent(); }
}

public class DianJinAndroidManager
{
	public static event Action getUpdateMoneyEvent;
	public void getUpdateMoney() { if (getUpdateMoneyEvent != null) getUpdateMoneyEvent(); }
}
