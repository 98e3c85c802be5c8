/*
 * Caps the number of live effect objects at maxAmounts and destroys the oldest when a new one
 * arrives. Every object is stored in objectArray in arrival order and parented to the single
 * manager GameObject. Add and Init create that manager on first use. A manager already in the
 * scene takes the role in Start if none exists yet.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class EffectAmountManager : MonoBehaviour {	
	
	[NonSerialized]
	private static EffectAmountManager instance;
	
	public object ClearAllObject;
	
	/// <summary>
	/// The manager that Add creates keeps this default of 1 until Init changes it, so each new
	/// effect removes the previous one.
	/// </summary>
	public int maxAmounts = 1;
	
	public Array objectArray;

	public void Start () 
	{
		if (instance == null) instance = this;
	}
	
	public static void Init(int maxamount)
	{
		if (instance == null) 
		{
			GameObject go = new GameObject("EffectAmountManager");
			instance = go.AddComponent ("EffectAmountManager") as EffectAmountManager;
			instance.objectArray = new Array();
			instance.maxAmounts = maxamount;
		}
		else
		{
			// Existing effects are destroyed before the cap changes.
			Clear();
			instance.maxAmounts = maxamount;
		}
	}
	
	public static void Add(GameObject go)
	{
		if (instance == null) 
		{
			GameObject managerObject = new GameObject("EffectAmountManager");
			instance = managerObject.AddComponent ("EffectAmountManager") as EffectAmountManager;
			instance.objectArray = new Array();
		}
		
		GameObject oldest = null;
		// For example, with a cap of 3 and 3 tracked effects, the one at index 0 is destroyed and
		// removed, and the new one becomes index 2.
		if (instance.objectArray.length>=instance.maxAmounts)
		{
			oldest = instance.objectArray[0] as GameObject;
			if (oldest != null) Destroy(oldest);
			instance.objectArray.RemoveAt(0);
		}
		instance.objectArray.Add(go);
		// The manager object becomes the parent of every tracked effect.
		go.transform.parent = instance.transform;
	}
	
	public static void Clear()
	{
		GameObject go = null;
		// Requires the instance to exist. Destroys each stored object and then clears the list.
		if (instance.objectArray.length>0)
		{
			for (int i=0;i<instance.objectArray.length;i++)
			{
				go = instance.objectArray[i] as GameObject;
				Destroy(go);
			}
			instance.objectArray.Clear();
		}
	}
}
