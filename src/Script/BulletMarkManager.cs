/*
 * Keeps a single manager object, made by Init or by the first Add. It holds the marks in the order
 * they were added, so index 0 is the oldest.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

// Caps the bullet-hole decals (BulletMarks) left in the scene: past maxAmounts the oldest one is destroyed.
[Serializable]
public class BulletMarkManager : MonoBehaviour {	
	
	[NonSerialized]
	private static BulletMarkManager instance;
	
	public int maxAmounts = 20;
	
	public Array objectArray;

	public static void Init(int maxamount)
	{
		if (instance == null) 
		{
			GameObject go = new GameObject("BulletMarkManager");
			instance = go.AddComponent ("BulletMarkManager") as BulletMarkManager;
			instance.objectArray = new Array();
			instance.maxAmounts = maxamount;
		}
		else
		{
			// Calling Init again destroys every mark held before taking the new cap.
			Clear();
			instance.maxAmounts = maxamount;
		}
	}
	
	public static void Add(GameObject go)
	{
		if (instance == null) Init(20);
		
		// Walks backwards so that RemoveAt leaves the unvisited indices valid. Entries whose
		// objects were already destroyed are dropped first.
		for (int i=instance.objectArray.length-1;i>=0;i--)
		{
			if (!(instance.objectArray[i] as GameObject)) instance.objectArray.RemoveAt(i);
		}
		// With a cap of 20 and 20 marks held, one is destroyed, leaving 20 after the add. A cap of
		// 0 or less empties the list and keeps only the new mark.
		while (instance.objectArray.length>0 && instance.objectArray.length>=instance.maxAmounts)
		{
			Destroy(instance.objectArray[0] as GameObject);
			instance.objectArray.RemoveAt(0);
		}
		instance.objectArray.Add(go);
	}
	
	public static void Clear()
	{
		for (int i=0;i<instance.objectArray.length;i++)
		{
			GameObject go = instance.objectArray[i] as GameObject;
			if (go) Destroy(go);
		}
		instance.objectArray.Clear();
	}
}
