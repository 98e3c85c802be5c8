using System.Linq;
using UnityEngine;
using Xunit;

public class FlyPathTests : LevelTest
{
	/// The helicopter follows its fly paths: in to the hover point over the routes, around a loop back to it until it
	/// has come round AROUND_COUNT times, then out and away.
	[Fact]
	public void TheHelicopterComesInCirclesAndLeaves()
	{
		StartLevel(GameMode.Campaign, 3, 0);
		EnemyAI_Fly helicopter = null;
		// This waits up to 200 s at 30 frames a second for the helicopter to appear.
		for (int i = 0; i < 200 * 30 && helicopter == null; i++)
		{
			Engine.Step();
			helicopter = (EnemyAI_Fly)Object.FindObjectOfType(typeof(EnemyAI_Fly));
		}
		// The loop count comes from the helicopter's own AI data, so the check follows whatever
		// count the level gives it.
		float rounds = ((float[])helicopter.AI_Data.ToBuiltin(typeof(float)))[EnemyAI_Fly.ITEM_ID_AROUND_COUNT];
		Vector3 hover = GameObject.Find("FlyPath_0").transform.position, last = Vector3.zero;
		int arrivals = 0;
		bool there = false;
		// This runs for at most 60 s and stops once the helicopter is destroyed.
		for (int i = 0; i < 60 * 30 && helicopter != null; i++)
		{
			last = helicopter.transform.position;
			Engine.Step();
			bool now = helicopter != null && Vector3.Distance(helicopter.transform.position, hover) < 0.1f;
			// Arrivals count only on entering the 0.1 radius, not on every frame spent inside it.
			if (now && !there) arrivals++;
			there = now;
		}
		Assert.True(helicopter == null);
		Assert.Equal(rounds, arrivals);
		// The last position before removal is over 20 units from the hover point, so it left
		// rather than vanishing at the hover.
		Assert.True(Vector3.Distance(last, hover) > 20);
	}
}
