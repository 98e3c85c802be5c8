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
}
