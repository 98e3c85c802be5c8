/*
 * Numbers the soldier's fourteen animation states, 0 to 13, mostly in left/right pairs. It fills
 * the inherited once and loop lists, then, after the base Awake, names the state used for each of
 * five actions.
 */
using System;
using UnityEngine;

// Animations of a soldier on foot (EnemyAI_Forward, _UP, _Zombie, _Boss, _Pathing): the clips of the enemy's
// Animation, in this order, each action facing left then right.
[Serializable]
public class AIAnimation_Forward : AIAnimation_Base
{
	[NonSerialized] public static int ANIMATION_ATTACK_LEFT = 0;
	/// <summary>
	/// Static fields initialise in the order written, so each one reads the field above it. Moving
	/// a line above the field it reads would make it start from 0.
	/// </summary>
	[NonSerialized] public static int ANIMATION_ATTACK_RIGHT = AIAnimation_Forward.ANIMATION_ATTACK_LEFT + 1;
	[NonSerialized] public static int ANIMATION_IDLE_LEFT = AIAnimation_Forward.ANIMATION_ATTACK_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_IDLE_RIGHT = AIAnimation_Forward.ANIMATION_IDLE_LEFT + 1;
	[NonSerialized] public static int ANIMATION_MOVE_LEFT = AIAnimation_Forward.ANIMATION_IDLE_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_MOVE_RIGHT = AIAnimation_Forward.ANIMATION_MOVE_LEFT + 1;
	[NonSerialized] public static int ANIMATION_WAIT_ATTACK_LEFT = AIAnimation_Forward.ANIMATION_MOVE_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_WAIT_ATTACK_RIGHT = AIAnimation_Forward.ANIMATION_WAIT_ATTACK_LEFT + 1;
	[NonSerialized] public static int ANIMATION_RELOAD_LEFT = AIAnimation_Forward.ANIMATION_WAIT_ATTACK_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_RELOAD_RIGHT = AIAnimation_Forward.ANIMATION_RELOAD_LEFT + 1;
	[NonSerialized] public static int ANIMATION_FLASHED_LEFT = AIAnimation_Forward.ANIMATION_RELOAD_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_FLASHED_RIGHT = AIAnimation_Forward.ANIMATION_FLASHED_LEFT + 1;
	/// <summary>
	/// DEAD_1 = 12 and DEAD_2 = 13 are two separate deaths, not a left/right pair.
	/// </summary>
	[NonSerialized] public static int ANIMATION_DEAD_1 = AIAnimation_Forward.ANIMATION_FLASHED_RIGHT + 1;
	[NonSerialized] public static int ANIMATION_DEAD_2 = AIAnimation_Forward.ANIMATION_DEAD_1 + 1;
	/// <summary>
	/// The short names alias the left member of each pair, for example ANIMATION_MOVE = 4.
	/// ANIMATION_DEAD is DEAD_1 = 12.
	/// </summary>
	[NonSerialized] public static int ANIMATION_ATTACK = AIAnimation_Forward.ANIMATION_ATTACK_LEFT;
	[NonSerialized] public static int ANIMATION_IDLE = AIAnimation_Forward.ANIMATION_IDLE_LEFT;
	[NonSerialized] public static int ANIMATION_MOVE = AIAnimation_Forward.ANIMATION_MOVE_LEFT;
	[NonSerialized] public static int ANIMATION_WAIT_ATTACK = AIAnimation_Forward.ANIMATION_WAIT_ATTACK_LEFT;
	[NonSerialized] public static int ANIMATION_RELOAD = AIAnimation_Forward.ANIMATION_RELOAD_LEFT;
	[NonSerialized] public static int ANIMATION_FLASHED = AIAnimation_Forward.ANIMATION_FLASHED_LEFT;
	[NonSerialized] public static int ANIMATION_DEAD = AIAnimation_Forward.ANIMATION_DEAD_1;
	
	
	public override void setOnceState()
	{
		// Attacks, reloads and deaths play once. Together with the eight looping states below,
		// each of the 14 indices is listed exactly once.
		onceStates = new int[] {ANIMATION_ATTACK_LEFT, ANIMATION_ATTACK_RIGHT, ANIMATION_RELOAD_LEFT, ANIMATION_RELOAD_RIGHT, ANIMATION_DEAD_1, ANIMATION_DEAD_2};
	}
	
	
	public override void setLoopState()
	{
		loopStates = new int[] {ANIMATION_IDLE_LEFT, ANIMATION_IDLE_RIGHT, ANIMATION_MOVE_LEFT, ANIMATION_MOVE_RIGHT, ANIMATION_WAIT_ATTACK_LEFT, ANIMATION_WAIT_ATTACK_RIGHT, ANIMATION_FLASHED_LEFT, ANIMATION_FLASHED_RIGHT};
	}
	
	
	public override void Awake()
	{
		// The base Awake runs before any action is set.
		base.Awake();
		
		// Each action is given by its left index: move 4, idle 2, dead 12 and flashed 10. Resuming
		// after a flash uses wait-attack, 6.
		setMoveAction(ANIMATION_MOVE);
		setIdleAction(ANIMATION_IDLE);
		setDeadAction(ANIMATION_DEAD);
		setFlashedAction(ANIMATION_FLASHED);
		setFlashResumeAction(ANIMATION_WAIT_ATTACK);
	}
}
