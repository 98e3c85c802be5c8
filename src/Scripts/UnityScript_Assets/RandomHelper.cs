using UnityEngine;

// Random numbers for the game's scripts.
public class RandomHelper
{
	// min and max are both possible
	public static int Rand(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
