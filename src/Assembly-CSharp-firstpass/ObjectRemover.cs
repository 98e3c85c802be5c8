using System;
using UnityEngine;

// An object that the player's shots remove; how many of them stay in the scene is capped by ObjectAmountManager.
[Serializable]
public class ObjectRemover : RemoverBase
{
	public void Start()
	{
		ObjectAmountManager.Add(gameObject);
	}
}
