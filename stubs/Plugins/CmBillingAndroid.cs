// Stand-in for China Mobile's Game Base billing SDK (CmBillingAndroid): DoBilling asks for the purchase (an engine
// event) and answers by UnitySendMessage to the game object and method the game names: "billingIndex|code",
// code 1 paid, 2 failed; always 2 unless a test sets BillingAnswer.paid. A paid one-time item stays activated.
using System.Collections.Generic;
using UnityEngine;

public class CmBillingAndroid
{
    static CmBillingAndroid instance;
    public static CmBillingAndroid Instance
    {
        get
        {
            if (instance == null) instance = new CmBillingAndroid();
            return instance;
        }
    }

    readonly HashSet<string> activated = new HashSet<string>();

    public void InitializeApp() { Debug.Log("CmBillingAndroid InitializeApp"); }

    /// The player's sound setting in the carrier's game centre: on.
    public bool IsMusicEnabled() { return true; }

    /// The SDK's quit dialog; with no player to answer it the game goes on.
    public void ExitWithUI() { Debug.Log("CmBillingAndroid ExitWithUI"); }

    /// True once a one-time (not repeated) item is paid.
    public bool GetActivateFlag(string billingIndex) { return activated.Contains(billingIndex); }

    public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string gameObjectName, string callbackMethod)
    {
        Engine.Event("purchase asked: " + billingIndex);
        if (BillingAnswer.silent) return;
        bool paid = BillingAnswer.paid;
        if (paid && !isRepeated) activated.Add(billingIndex);
        GameObject receiver = GameObject.Find(gameObjectName);
        // Answered inside DoBilling; UnitySendMessage from Android arrives later, on Unity's main
        // thread.
        if (receiver != null) receiver.SendMessage(callbackMethod, billingIndex + "|" + (paid ? "1" : "2"));
    }
}
