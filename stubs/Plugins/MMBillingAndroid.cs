// Stand-in for China Mobile's MM billing SDK (MMBillingAndroid): InitializeApp and DoBilling answer by
// UnitySendMessage to the game object "MMBillingAndroidManager", onInitResult and onBillingResult, "code|result":
// result 1 succeeded. A purchase asks (an engine event) and is answered 0 (not paid) unless a test sets
// BillingAnswer.paid.
using UnityEngine;

public class MMBillingAndroid
{
    const string Receiver = "MMBillingAndroidManager";

    static MMBillingAndroid instance;
    public static MMBillingAndroid Instance
    {
        get
        {
            if (instance == null) instance = new MMBillingAndroid();
            return instance;
        }
    }

    bool initialized;

    static void answer(string method, string result)
    {
        GameObject receiver = GameObject.Find(Receiver);
        // Delivered inside the call; UnitySendMessage from Android arrives later, on Unity's main
        // thread.
        if (receiver != null) receiver.SendMessage(method, result);
    }

    /// Billing works once the application's id and key are given.
    public void InitializeApp(string appId, string appKey)
    {
        initialized = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appKey);
        answer("onInitResult", appId + "|" + (initialized ? "1" : "0"));
    }

    public void DoBilling(string payCode, bool isTest)
    {
        Engine.Event("purchase asked: " + payCode);
        if (BillingAnswer.silent) return;
        answer("onBillingResult", payCode + "|" + (initialized && BillingAnswer.paid ? "1" : "0"));
    }
}
