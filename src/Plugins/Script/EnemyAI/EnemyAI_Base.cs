using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

// The base of the six enemy AIs (EnemyAI_Forward, _UP, _Zombie, _Fly, _Boss, _Pathing).
// GameControl adds the AI by name, sets the enemy's data below, calls setAIData() and activates the enemy later.
[Serializable]
public class EnemyAI_Base : MonoBehaviour
{
	// the player: what the enemies aim at, and who takes their damage
	[NonSerialized] public static Transform target;
	/// <summary>
	/// These two fields are static, so every enemy shares one player. Only a Start that finds one
	/// of them unset searches for the object tagged "Player". If no such object exists, both stay
	/// null.
	/// </summary>
	[NonSerialized] public static GameControlBase gameControl;

	// enemy data
	public int enemyID;
	public bool isflashable;
	public float flashedTimeMin;
	public float flashedTimeReduction;

	// AI data : AI_Data[ITEM_ID_*], rows of [action, crossfade time, restart, ...]
	public Array AI_Data;
	public Array AI_Attack_Wait_Action;
	public Array AI_Attack_Action;
	protected float[] temp_data;
	protected float[] temp_wait_action;
	protected float[] temp_attack_action;
	protected Array tempArray;
	protected int last_action;

	protected AIAnimation_Base aiAnimation;

	// route
	public int enemyWayPointID;
	public int enemyWayPointStepID;
	protected EnemyWayPoint curWayPoint;
	protected Vector3 waypointPosition;
	protected float minumumStopRange;
	public float rotationSpeed;

	// pause
	protected bool isPaused;

	// flash grenade
	[HideInInspector] public bool isFlashed;
	protected bool isFlashedReset;
	protected float flashTime;
	protected int preStatus;
	protected int preAction;

	public EnemyAI_Base()
	{
		minumumStopRange = 0.1f;
		rotationSpeed = 5f;
		preStatus = -1;
		preAction = -1;
	}

	public virtual void Start()
	{
		aiAnimation = GetComponent(typeof(AIAnimation_Base)) as AIAnimation_Base;

		if (!target || !gameControl) {
			GameObject player = GameObject.FindWithTag("Player");
			if (player) {
				target = player.transform;
				gameControl = player.GetComponentInChildren(typeof(GameControlBase)) as GameControlBase;
			}
		}

		// the first point of the route is where the enemy comes in
		curWayPoint = EnemyWayPoint.FindNext(enemyWayPointID, -1);
		// Without a route, the enemy stays where it was placed, and enemyWayPointStepID and
		// waypointPosition keep their old values.
		if (curWayPoint) {
			enemyWayPointStepID = curWayPoint.stepID;
			waypointPosition = curWayPoint.transform.position;
			transform.position = waypointPosition;
		} else if (Debug.isDebugBuild) Debug.LogError(name + " has no EnemyWayPoint route " + enemyWayPointID);
	}

	public virtual void Update() { }
	public virtual void OnDestroy() { }
	public virtual void resetALL() { }
	public virtual void resetActionData() { }
	public virtual void goNext() { }
	public virtual void setPathData(int type) { }

	// AI data of this enemy from the LevelData AI tables
	public virtual void setAIData()
	{
		// One index from the enemy's row selects the same row in all three AI tables.
		int aiDataID = LevelData.getEnemyData(enemyID)[LevelData.ENEMY_DATA_AI_DATA];

		AI_Data = new Array();
		foreach (float value in LevelData.Enemy_AI_Data[aiDataID]) AI_Data.Add(value);

		AI_Attack_Wait_Action = new Array();
		// Each row stays its own Array so that subclasses can turn it back into float[] with
		// ToBuiltin.
		foreach (float[] row in LevelData.Enemy_AI_Attack_Wait_Action[aiDataID]) AI_Attack_Wait_Action.Add((Array)row);

		AI_Attack_Action = new Array();
		foreach (float[] row in LevelData.Enemy_AI_Attack_Action[aiDataID]) AI_Attack_Action.Add((Array)row);
	}

	// next point of the route (after the last one the route starts again); isRandom spreads the stop around the point
	public virtual void PickNextWaypoint(bool isRandom)
	{
		EnemyWayPoint wp = EnemyWayPoint.FindNext(enemyWayPointID, enemyWayPointStepID);
		// With no next point, the old target stays, so doMove returns true at once if the enemy is
		// already there.
		if (!wp) return;

		curWayPoint = wp;
		enemyWayPointStepID = wp.stepID;
		waypointPosition = wp.transform.position;
		if (isRandom && wp.randomRange > 0) {
			Vector2 offset = pt.RandCircle(wp.randomRange);
			waypointPosition.x += offset.x;
			waypointPosition.z += offset.y;
		}
		// The random offset moves only x and z. The height comes only from shiftHeight.
		waypointPosition.y += wp.shiftHeight;
	}

	// walk on the ground to waypointPosition; true when arrived
	public virtual bool doMove(float speed)
	{
		Vector3 direction = waypointPosition - transform.position;
		// Ground movement ignores height, so arrival is measured in the xz plane only.
		direction.y = 0;
		return moveTowards(direction, speed);
	}

	// fly to waypointPosition; true when arrived
	public virtual bool do3DMove(float speed)
	{
		return moveTowards(waypointPosition - transform.position, speed);
	}

	protected bool moveTowards(Vector3 direction, float speed)
	{
		float distance = direction.magnitude;
		if (distance <= minumumStopRange) {
			if (aiAnimation) aiAnimation.SetSpeed(0);
			return true;
		}

		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
		// The step is clamped to the distance left, so the enemy never overshoots. Example: speed
		// 5 and deltaTime 0.02 give a 0.1 step. At distance 0.15 the enemy moves 0.1; at 0.08 it
		// would already have stopped above.
		transform.position += direction * (Mathf.Min(speed * Time.deltaTime, distance) / distance);
		if (aiAnimation) aiAnimation.SetSpeed(speed);
		return false;
	}

	public virtual bool GetUpMove(float speed) { return false; }
	public virtual bool GetDownMove(float speed) { return false; }

	// turn on the spot to face position
	public virtual void RotateTowards(Vector3 position)
	{
		Vector3 direction = position - transform.position;
		direction.y = 0;
		// A direction under 0.1 is too short to turn toward, so the enemy keeps its rotation.
		if (direction.magnitude < 0.1f) return;

		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
		// This drops pitch and roll so the enemy stays upright.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

	// stunned by a flash grenade of the given time
	public virtual void setFlashTime(float time)
	{
		if (!isflashable) return;

		// Example: flashedTimeMin 1 and flashedTimeReduction 2. A 5 s flash gives 3 s; a 2 s flash
		// gives max(1, 0) = 1 s.
		float stunTime = Mathf.Max(flashedTimeMin, time - flashedTimeReduction);
		// Only a new stun clears the saved status and action. A grenade during a stun keeps what
		// the subclass saved.
		if (!isFlashed) {
			preStatus = -1;
			preAction = -1;
			flashTime = 0;
		}
		isFlashed = true;
		isFlashedReset = true;
		// A shorter flash never cuts a running stun short.
		if (stunTime > flashTime) flashTime = stunTime;
	}

	public virtual void updateFlashStatus()
	{
		flashTime -= Time.deltaTime;
		if (flashTime <= 0) {
			flashTime = 0;
			isFlashed = false;
		}
	}

	// break off the attack; true if there was one
	public virtual bool Stop() { return false; }

	public virtual void Pause()
	{
		isPaused = true;
	}

	public virtual void Resume()
	{
		isPaused = false;
	}
}
