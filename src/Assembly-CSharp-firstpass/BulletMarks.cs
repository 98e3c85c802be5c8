using System;
using UnityEngine;

// A bullet-hole decal: textured for the surface that was hit (HitType), stuck to the object that was hit;
// how many stay in the scene is capped by BulletMarkManager.
[Serializable]
public class BulletMarks : MonoBehaviour
{
	public Texture2D[] decalTextures; // by HitType

	private HitType saveType;
	private GameObject saveGameObject;

	public void SetsaveType(HitType type)
	{
		saveType = type;
	}

	public void SetsaveGameObject(GameObject obj)
	{
		saveGameObject = obj;
	}

	public void GenerateDecal()
	{
		int idx = (int)saveType;
		if (renderer && decalTextures != null && idx < decalTextures.Length && decalTextures[idx])
			renderer.material.mainTexture = decalTextures[idx];
		if (saveGameObject) transform.parent = saveGameObject.transform;
		BulletMarkManager.Add(gameObject);
	}
}
