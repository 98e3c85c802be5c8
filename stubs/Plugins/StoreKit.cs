// Stand-in for the iOS StoreKit plugin's Unity listener.
using UnityEngine;

public class StoreKitEventListener : MonoBehaviour
{
}
