// Stand-in for China Telecom's billing SDK (CTBillingAndroid): DoBilling asks for the purchase (an engine event)
// and answers by UnitySendMessage to the game object "CTBillingAndroidManager", onBillingResult "code|result",
// result 1 paid; always 0 unless a test sets BillingAnswer.paid.
using UnityEngine;

public class CTBillingAndroid
{
    static CTBillingAndroid instance;
    public static CTBillingAndroid Instance
    {
        get
        {
            if (instance == null) instance = new CTBillingAndroid();
            return instance;
        }
    }

    public void DoBilling(string payCode)
    {
        Engine.Event("purchase asked: " + payCode);
        if (BillingAnswer.silent) return;
        GameObject receiver = GameObject.Find("CTBillingAndroidManager");
        // Answered inside DoBilling; UnitySendMessage from Android arrives later, on Unity's main
        // thread.
        if (receiver != null) receiver.SendMessage("onBillingResult", payCode + "|" + (BillingAnswer.paid ? "1" : "0"));
    }
}
