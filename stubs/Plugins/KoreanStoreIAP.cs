// Stand-ins for the Korean carrier stores' IAP plugins: T store (TStoreAndroidManager, TStoreInAppManager),
// LG U+ (LGAndroidManager, LGInAppManager) and KT olleh (KTAndroidManager, KTInAppManager). The *AndroidManager
// holds the plugin's Java activity and the log it shows; the *InAppManager opens the purchase dialog (an engine
// event), answered by UnitySendMessage to its onPurchaseResult "item|result", result 1 paid, always 0 unless a
// test sets BillingAnswer.paid; it also checks (auth) and uses up the items bought.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// The plugin's Java activity: a call is written to the plugin's log.
public class AndroidPluginActivity
{
    readonly AndroidStoreManager manager;

    public AndroidPluginActivity(AndroidStoreManager manager) { this.manager = manager; }

    public void Call(string method, params object[] args)
    {
        manager.androidLog = method + "(" + string.Join(", ", args) + ")";
    }
}

public class AndroidStoreManager : MonoBehaviour
{
    public AndroidPluginActivity activity;
    public string androidLog = "";

    public AndroidStoreManager() { activity = new AndroidPluginActivity(this); }

    internal static T Get<T>(ref T instance) where T : Component
    {
        if (instance == null) instance = (T)Object.FindObjectOfType(typeof(T));
        if (instance == null)
        {
            GameObject plugin = new GameObject(typeof(T).Name);
            Object.DontDestroyOnLoad(plugin);
            instance = plugin.AddComponent<T>();
        }
        return instance;
    }
}

public class InAppStoreManager : MonoBehaviour
{
    public bool isPurchaseCheckDone;
    public bool isPurchaseSucceeded;

    readonly List<string> bought = new List<string>();

    protected virtual AndroidStoreManager Log { get { return null; } }

    void log(string text) { Log.androidLog = text; }

    /// The purchase dialog's answer, from the plugin: "item|1" paid, "item|0" not.
    public void onPurchaseResult(string result)
    {
        string[] words = result.Split('|');
        isPurchaseSucceeded = words[1] == "1";
        if (isPurchaseSucceeded) bought.Add(words[0]);
        isPurchaseCheckDone = true;
        log("Purchase " + words[0] + ": " + (isPurchaseSucceeded ? "paid" : "not paid"));
    }

    protected IEnumerator purchase(string itemId)
    {
        isPurchaseCheckDone = false;
        isPurchaseSucceeded = false;
        Engine.Event("purchase asked: " + itemId);
        if (!BillingAnswer.silent) gameObject.SendMessage("onPurchaseResult", itemId + "|" + (BillingAnswer.paid ? "1" : "0"));
        while (!isPurchaseCheckDone) yield return null;
    }

    public void SendItemAuth(string itemId)
    {
        log("Item Auth " + itemId + ": " + (bought.Contains(itemId) ? "bought" : "not bought"));
    }

    public IEnumerator SendItemWholeAuth()
    {
        log("Whole Item Auth: " + (bought.Count > 0 ? string.Join(", ", bought) : "no item"));
        yield break;
    }

    public void SendItemUse(string itemId)
    {
        log("Item Use " + itemId + ": " + (bought.Remove(itemId) ? "used" : "not bought"));
    }
}

public class TStoreAndroidManager : AndroidStoreManager
{
    static TStoreAndroidManager instance;
    public static TStoreAndroidManager Instance { get { return Get(ref instance); } }
}

public class LGAndroidManager : AndroidStoreManager
{
    static LGAndroidManager instance;
    public static LGAndroidManager Instance { get { return Get(ref instance); } }
}

public class KTAndroidManager : AndroidStoreManager
{
    static KTAndroidManager instance;
    public static KTAndroidManager Instance { get { return Get(ref instance); } }
}

public class TStoreInAppManager : InAppStoreManager
{
    static TStoreInAppManager instance;
    public static TStoreInAppManager Instance { get { return AndroidStoreManager.Get(ref instance); } }
    protected override AndroidStoreManager Log { get { return TStoreAndroidManager.Instance; } }

    public IEnumerator PopPurchaseDlg(string itemId, string tid, string userId, string bpInfo) { return purchase(itemId); }
}

public class LGInAppManager : InAppStoreManager
{
    static LGInAppManager instance;
    public static LGInAppManager Instance { get { return AndroidStoreManager.Get(ref instance); } }
    protected override AndroidStoreManager Log { get { return LGAndroidManager.Instance; } }

    public IEnumerator PopPurchaseDlg(string itemId, string tid, string bpInfo) { return purchase(itemId); }
}

public class KTInAppManager : InAppStoreManager
{
    static KTInAppManager instance;
    public static KTInAppManager Instance { get { return AndroidStoreManager.Get(ref instance); } }
    protected override AndroidStoreManager Log { get { return KTAndroidManager.Instance; } }

    public IEnumerator PopPurchaseDlg(string itemId) { return purchase(itemId); }
}
