// Stand-in for the Google Play In-app Billing plugin (GoogleIAB and the events of GoogleIABManager): a purchase asks
// the store (an engine event) and is answered through GoogleIABManager's events, unpaid ("User canceled").
using System;
using UnityEngine;

public static class GoogleIABManager
{
    /// A purchase went through: the product id.
    public static event Action<string> purchaseSucceededEvent;
    /// A purchase did not go through: the error.
    public static event Action<string> purchaseFailedEvent;

    internal static void purchaseSucceeded(string productId)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
    }

    internal static void purchaseFailed(string error)
    {
        if (purchaseFailedEvent != null) purchaseFailedEvent(error);
    }
}

public static class GoogleIAB
{
    public static void purchaseProduct(string productId)
    {
        Engine.Event("purchase asked: " + productId);
        if (BillingAnswer.silent) return;
        if (BillingAnswer.paid)
            GoogleIABManager.purchaseSucceeded(productId);
        else
            GoogleIABManager.purchaseFailed("User canceled");
    }
}
