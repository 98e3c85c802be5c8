/*
 * Specialises the base animation driver for a flying AI with ten state slots laid out as
 * left/right pairs: attack, idle, move and wait-attack, then two death variants. base.Awake
 * invokes the once/loop overrides. Awake then points the move, idle and dead base indices at the
 * first slot of their pairs.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAnimation_Fly : AIAnimation_Base
{
	[NonSerialized] public static int ANIMATION_ATTACK_LEFT = 0;
	/// <summary>
	/// Each constant is the previous one plus one, so the values run 0 to 9 and must follow the
	/// state order on the Animation component.
	/// </summary>
	[NonSerialized] public static int ANIMATION_ATTACK_RIGHT = AIAnimation_Fly.ANIMATION_ATTACK_LEFT + 1;
	[NonSerialized] public static int ANIMATION_IDLE_LEFT = AIAnimation_Fly.ANIMATION_ATTACK_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_IDLE_RIGHT = AIAnimation_Fly.ANIMATION_IDLE_LEFT + 1;
	[NonSerialized] public static int ANIMATION_MOVE_LEFT = AIAnimation_Fly.ANIMATION_IDLE_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_MOVE_RIGHT = AIAnimation_Fly.ANIMATION_MOVE_LEFT + 1;
	[NonSerialized] public static int ANIMATION_WAIT_ATTACK_LEFT = AIAnimation_Fly.ANIMATION_MOVE_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_WAIT_ATTACK_RIGHT = AIAnimation_Fly.ANIMATION_WAIT_ATTACK_LEFT + 1;
	[NonSerialized] public static int ANIMATION_DEAD_1 = AIAnimation_Fly.ANIMATION_WAIT_ATTACK_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_DEAD_2 = AIAnimation_Fly.ANIMATION_DEAD_1 + 1;
	[NonSerialized] public static int ANIMATION_ATTACK = AIAnimation_Fly.ANIMATION_ATTACK_LEFT;
	[NonSerialized] public static int ANIMATION_IDLE = AIAnimation_Fly.ANIMATION_IDLE_LEFT;
	[NonSerialized] public static int ANIMATION_MOVE = AIAnimation_Fly.ANIMATION_MOVE_LEFT;
	[NonSerialized] public static int ANIMATION_WAIT_ATTACK = AIAnimation_Fly.ANIMATION_WAIT_ATTACK_LEFT;
	[NonSerialized] public static int ANIMATION_DEAD = AIAnimation_Fly.ANIMATION_DEAD_1;
	[NonSerialized] private static int ANIMATION_TOTAL_COUNT = AIAnimation_Fly.ANIMATION_DEAD_2 + 1;
	
	
	public override void setOnceState()
	{
		// The base Start gives these slots ClampForever, so they stop on their last frame. DEAD_1
		// and DEAD_2 are the pair that playDeath chooses between.
		onceStates = new int[] {ANIMATION_ATTACK_LEFT, ANIMATION_ATTACK_RIGHT, ANIMATION_WAIT_ATTACK_LEFT, ANIMATION_WAIT_ATTACK_RIGHT, ANIMATION_DEAD_1, ANIMATION_DEAD_2};
	}
	
	
	public override void setLoopState()
	{
		loopStates = new int[] {ANIMATION_IDLE_LEFT, ANIMATION_IDLE_RIGHT, ANIMATION_MOVE_LEFT, ANIMATION_MOVE_RIGHT};
	}
	
	
	public override void Awake()
	{
		base.Awake();
		
		setMoveAction(ANIMATION_MOVE);
		setIdleAction(ANIMATION_IDLE);
		setDeadAction(ANIMATION_DEAD);
	}
}
