/*
 * Holds at most maxAmounts fruit-effect objects in arrival order and destroys the oldest when the
 * cap is reached. Unlike the other amount managers, Add returns a depth value rather than
 * parenting the object. That value is just above the largest local z among tracked effects, so a
 * caller can place the new effect in front of earlier ones.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class FruitEffectAmountManager : MonoBehaviour {	
	
	[NonSerialized]
	private static FruitEffectAmountManager instance;
	
	public object ClearAllObject;
	
	/// <summary>
	/// Default cap of 20, which also applies to a manager created by Add.
	/// </summary>
	public int maxAmounts = 20;
	
	public Array objectArray = new Array();

	public void Start () 
	{
		if (instance == null) instance = this;
	}
	
	public static void Init(int maxamount)
	{
		if (instance == null) 
		{
			GameObject go = new GameObject("FruitEffectAmountManager");
			instance = go.AddComponent ("FruitEffectAmountManager") as FruitEffectAmountManager;
			instance.objectArray = new Array();
			instance.maxAmounts = maxamount;
		}
		else
		{
			// Existing effects are destroyed before the new cap applies.
			Clear();
			instance.maxAmounts = maxamount;
		}
	}
	
	public static float Add(GameObject go)
	{
		if (instance == null) 
		{
			GameObject managerObject = new GameObject("FruitEffectAmountManager");
			instance = managerObject.AddComponent ("FruitEffectAmountManager") as FruitEffectAmountManager;
			instance.objectArray = new Array();
		}
		
		GameObject oldest = null;
		// The returned depth never falls below 0.6 plus the step.
		float newz = 0.6f;
		if (instance.objectArray.length>=instance.maxAmounts)
		{
			oldest = instance.objectArray[0] as GameObject;
			if (oldest != null) Destroy(oldest);
			instance.objectArray.RemoveAt(0);
		}
		// The new object is added before the scan, so its own local z counts too.
		instance.objectArray.Add(go);
		
		GameObject effect = null;
		if (instance.objectArray.length>0)
		{
			for (int i=0;i<instance.objectArray.length;i++)
			{
				effect = instance.objectArray[i] as GameObject;
				// Entries whose objects have been destroyed compare equal to null and are skipped.
				if (effect != null)
					if (effect.transform.localPosition.z>newz) newz = effect.transform.localPosition.z ;
			}
		}
		// Example: tracked local z values 0.6 and 0.65 return 0.66, and a single new object at z 0
		// returns 0.61.
		return newz+0.01f;
	}
	
	public static void Clear()
	{
		GameObject go = null;
		if (instance.objectArray.length>0)
		{
			// Requires the instance to exist. Destroys each stored object, then empties the list.
			for (int i=0;i<instance.objectArray.length;i++)
			{
				go = instance.objectArray[i] as GameObject;
				Destroy(go);
			}
			instance.objectArray.Clear();
		}
	}
}
