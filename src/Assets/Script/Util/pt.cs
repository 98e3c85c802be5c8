using UnityEngine;

// Small helpers of the game's scripts.
public class pt
{
	// max is excluded
	public static int Rand(int min, int max)
	{
		return Random.Range(min, max);
	}

	public static float Rand(float min, float max)
	{
		return Random.Range(min, max);
	}

	// a random point inside a circle of radius r
	public static Vector2 RandCircle(float r)
	{
		return Random.insideUnitCircle * r;
	}

	// hides what is under the transform (its renderers), the objects stay in the scene
	public static void TurnOffUnderTransform(Transform tf)
	{
		foreach (Renderer r in tf.GetComponentsInChildren<Renderer>())
			r.enabled = false;
	}
}
