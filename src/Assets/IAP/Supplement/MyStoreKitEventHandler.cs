/*
 * A StoreKitEventListener subclass that destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;


public class MyStoreKitEventHandler : StoreKitEventListener
{
	public void Awake()
	{
		Destroy(gameObject);
	}
}
