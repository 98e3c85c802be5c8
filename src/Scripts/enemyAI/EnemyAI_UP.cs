/*
 * Drives an enemy that rises straight up to a waypoint, waits, fires a set number of attack
 * periods, sinks back down and then removes itself. Update runs a state machine on ai_status whose
 * case labels 0–6 equal the AI_STATUS constants, and it reads its tuning from temp_data, a float
 * copy of AI_Data indexed by the ITEM_ID constants. The wait and attack phases each step through a
 * list of per-action float arrays using action_index, action_status and two timers, which
 * resetActionData clears between phases. GetUpMove and GetDownMove share moveCnt and savePos, and
 * updateFlashStatus parks the machine in the flash state and later restores it from preStatus and
 * preAction.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class EnemyAI_UP : EnemyAI_Base
{

    // action
    [NonSerialized]
    public static int ITEM_ID_START_ACTION;
    [NonSerialized]
    public static int ITEM_ID_FORWARD_ACTION = 1;
    [NonSerialized]
    public static int ITEM_ID_FORWARD_SPEED = 2;
    [NonSerialized]
    public static int ITEM_ID_ATTACK_WAIT_TIME = 3;
    [NonSerialized]
    public static int ITEM_ID_ATTACK_PERIOD = 4;
    [NonSerialized]
    public static int ITEM_ID_ATTACK_COUNT = 5;
    [NonSerialized]
    public static int ITEM_ID_BACKWARD_ACTION = 6;
    [NonSerialized]
    public static int ITEM_ID_BACKWARD_SPEED = 7;

    // attack wait action
    private int action_index;
    /// <summary>
    /// With action_index above (the list entry being played), action_status is 0 before the entry's
    /// animation starts and 1 while it runs; action_time counts seconds since the entry began, and
    /// action_totaltime counts seconds since the phase or attack period began.
    /// </summary>
    private int action_status;
    private float action_time;
    private float action_totaltime;

    // ai status
    [NonSerialized]
    private static int AI_STATUS_INIT;
    [NonSerialized]
    private static int AI_STATUS_FORWARD = 1;
    [NonSerialized]
    private static int AI_STATUS_WAIT_ATTACK = 2;
    [NonSerialized]
    private static int AI_STATUS_ATTACK = 3;
    [NonSerialized]
    private static int AI_STATUS_BACKWARD = 4;
    [NonSerialized]
    private static int AI_STATUS_RUNAWAY = 5;
    [NonSerialized]
    private static int AI_STATUS_FLASH = 6;
    /// <summary>
    /// Current state. The Update switch uses literal labels 0–6 that match the AI_STATUS constants,
    /// so renumbering a constant also means changing its case label.
    /// </summary>
    private int ai_status;
    /// <summary>
    /// Attack periods finished so far. Update leaves the attack state once this reaches
    /// temp_data[ITEM_ID_ATTACK_COUNT], and a period cut short by a flash also counts.
    /// </summary>
    private int attackCount;

    /// <summary>
    /// Set once the current attack entry has fired, so the shot and damage happen only once per
    /// entry; cleared when the entry ends or a period restarts.
    /// </summary>
    private bool attackHandler;

    // attack time
    private float attackTime = 0.5f;

    /// <summary>
    /// Makes the EnemyExtraDoing setup in the forward state run only on the first forward frame.
    /// </summary>
    private bool isInitDirection;
    private EnemyExtraDoing EEDScript;

    private EnemyDoing EDScript;

    // move count
    private float moveCnt;
    /// <summary>
    /// Where the current rise or sink began. moveCnt above counts seconds since then and is the
    /// Lerp factor for x and z, so horizontal travel completes after one second.
    /// </summary>
    private Vector3 savePos;

    public EnemyAI_UP()
    {
        this.ai_status = EnemyAI_UP.AI_STATUS_INIT;
    }

    /// <summary>
    /// Places the enemy on its current waypoint and records that spot as the first leg's start.
    /// Both components are looked up by type name, and EEDScript is checked for null before each
    /// use in this class.
    /// </summary>
    public override void Start()
    {
        base.Start();

        // temp_data needs at least eight entries, because Update reads index 7 for the backward
        // speed.
        this.temp_data = (this.AI_Data.ToBuiltin(typeof(float)) as float[]);

        this.transform.position = this.curWayPoint.transform.position;

        this.savePos = this.transform.position;

        this.EEDScript = (this.GetComponent("EnemyExtraDoing") as EnemyExtraDoing);
        this.EDScript = (this.GetComponent("EnemyDoing") as EnemyDoing);
    }

    /// <summary>
    /// Rewinds the action list and both timers: on entering the wait phase, when waiting turns into
    /// attacking, at each new attack period, and when a flash interrupts an attack.
    /// </summary>
    public override void resetActionData()
    {
        this.action_index = 0;
        this.action_status = 0;
        this.action_time = 0;
        this.action_totaltime = 0;
    }

    public override void Update()
    {
        if (this.isPaused)
        {
            return;
        }

        // Flash handling runs before the switch, so a flash that changes ai_status takes effect in
        // the same frame.
        if (this.isFlashed)
        {
            this.updateFlashStatus();
        }

        switch (this.ai_status)
        {
            // Init plays the start action once, picks a waypoint with PickNextWaypoint(true) and
            // moves on to the forward state.
            case 0:
                this.animation.Play(this.aiAnimation.getState((int)this.temp_data[EnemyAI_UP.ITEM_ID_START_ACTION]));
                this.ai_status = EnemyAI_UP.AI_STATUS_FORWARD;
                this.PickNextWaypoint(true);
                break;

            case 1:
                // Forward rises toward the waypoint. On arrival it fixes the direction and clears
                // the action data, so the wait timer starts from zero.
                if (this.GetUpMove(this.temp_data[EnemyAI_UP.ITEM_ID_FORWARD_SPEED]) == true)
                {
                    this.ai_status = EnemyAI_UP.AI_STATUS_WAIT_ATTACK;
                    this.aiAnimation.fixDirection(true);
                    this.resetActionData();
                }
                // Runs on the first forward frame only, even if that frame already switched to
                // waiting. It hands the extra component the current direction and the shared
                // target.
                if (this.isInitDirection == false)
                {
                    this.isInitDirection = true;
                    if (this.EEDScript != null)
                    {
                        this.EEDScript.SetDirection(this.aiAnimation.getDirection());
                        this.EEDScript.AddDummyObject();
                        this.EEDScript.SetTarget(EnemyAI_Base.target);
                    }
                }
                break;

            case 2:
                // Waiting faces the target every frame while the wait list plays, until
                // action_totaltime reaches temp_data[ITEM_ID_ATTACK_WAIT_TIME].
                this.RotateTowards(EnemyAI_Base.target.position);

                if (this.action_totaltime >= this.temp_data[EnemyAI_UP.ITEM_ID_ATTACK_WAIT_TIME])
                {
                    this.resetActionData();
                    this.ai_status = EnemyAI_UP.AI_STATUS_ATTACK;
                }
                else
                {
                    this.action_time += Time.deltaTime;
                    this.action_totaltime += Time.deltaTime;
                    // Once the list is used up, nothing new plays, and the last animation stays
                    // until the wait time ends.
                    if (this.action_index < AI_Attack_Wait_Action.length)
                    {
                        switch (this.action_status)
                        {
                            case 0:
                                // Each entry is a UnityScript array whose floats are [0] action
                                // id, [1] cross-fade time and [2] a restart flag; when the as-cast
                                // fails, the value is coerced to an array instead.
                                UnityScript.Lang.Array waitAction = AI_Attack_Wait_Action[this.action_index] as UnityScript.Lang.Array;
                                if (waitAction == null)
                                {
                                    waitAction = (UnityScript.Lang.Array)RuntimeServices.Coerce(AI_Attack_Wait_Action[this.action_index], typeof(UnityScript.Lang.Array));
                                }
                                this.tempArray = waitAction;
                                this.temp_wait_action = (this.tempArray.ToBuiltin(typeof(float)) as float[]);
                                // A fade time of 0 or less falls back to CrossFade's default fade
                                // length.
                                if (this.temp_wait_action[1] > 0)
                                {
                                    this.animation.CrossFade(this.aiAnimation.getState((int)this.temp_wait_action[0]), this.temp_wait_action[1]);
                                }
                                else
                                {
                                    this.animation.CrossFade(this.aiAnimation.getState((int)this.temp_wait_action[0]));
                                }
                                this.action_status++;
                                break;

                            case 1:
                                // With the restart flag set, the clip time is held at 0 for the
                                // fade window divided by animation speed; e.g. a 0.3 s fade at
                                // animationSpeed 1.5 pins it for the first 0.2 s. After that, the
                                // entry ends when action_time reaches the clip length from
                                // getLength.
                                if (((this.temp_wait_action[2] == 1) == true) && (this.action_time <= this.temp_wait_action[1] / AIAnimation_Base.animationSpeed))
                                {
                                    // forced to start from beginning
                                    this.animation[this.aiAnimation.getState((int)this.temp_wait_action[0])].time = 0f;
                                }
                                else if (this.action_time >= this.aiAnimation.getLength((int)this.temp_wait_action[0]))
                                {
                                    this.action_index++;
                                    this.action_status = 0;
                                    this.action_time = 0;
                                }
                                break;
                        }
                    }
                }
                break;

            case 3:
                // Attack runs temp_data[ITEM_ID_ATTACK_COUNT] periods of
                // temp_data[ITEM_ID_ATTACK_PERIOD] seconds each and replays the attack list from
                // the start every period; e.g. count 3 and period 2 give about 6 s of attacking
                // before the backward move.
                if (this.attackCount < this.temp_data[EnemyAI_UP.ITEM_ID_ATTACK_COUNT])
                {
                    if (this.action_totaltime >= this.temp_data[EnemyAI_UP.ITEM_ID_ATTACK_PERIOD])
                    {
                        // Period over: clear the fire flag and rewind the list; no time is added
                        // on this frame.
                        this.attackHandler = false;
                        this.resetActionData();
                        this.attackCount++;
                    }
                    else
                    {
                        this.action_time += Time.deltaTime;
                        this.action_totaltime += Time.deltaTime;
                        if (this.action_index < AI_Attack_Action.length)
                        {
                            switch (this.action_status)
                            {
                                case 0:
                                    // Attack entries extend the wait-entry layout with [3] fire
                                    // time in seconds, [4] weapon kind and [5] a damage flag.
                                    UnityScript.Lang.Array attackAction = AI_Attack_Action[this.action_index] as UnityScript.Lang.Array;
                                    if (attackAction == null)
                                    {
                                        attackAction = (UnityScript.Lang.Array)RuntimeServices.Coerce(AI_Attack_Action[this.action_index], typeof(UnityScript.Lang.Array));
                                    }
                                    this.tempArray = attackAction;
                                    this.temp_attack_action = (this.tempArray.ToBuiltin(typeof(float)) as float[]);
                                    // A clip at least as long as the period, or the same action
                                    // repeated after the first entry, starts with CrossFadeQueued
                                    // in PlayNow mode. That fades in a copy of the state, so the
                                    // clip can restart over itself; other entries use a plain
                                    // CrossFade.
                                    if (this.aiAnimation.getLength((int)this.temp_attack_action[0]) >= this.temp_data[EnemyAI_UP.ITEM_ID_ATTACK_PERIOD] || (this.action_index > 0 && this.last_action == this.temp_attack_action[0]))
                                    {
                                        this.animation.CrossFadeQueued(this.aiAnimation.getState((int)this.temp_attack_action[0]), this.temp_attack_action[1], QueueMode.PlayNow);
                                    }
                                    else
                                    {
                                        this.animation.CrossFade(this.aiAnimation.getState((int)this.temp_attack_action[0]), this.temp_attack_action[1]);
                                    }
                                    // last_action keeps this id for the repeat check on the next
                                    // entry.
                                    this.last_action = (int)this.temp_attack_action[0];
                                    this.action_status++;
                                    if (this.temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && this.EEDScript != null)
                                    {
                                        this.EEDScript.AddDummyObject();
                                        this.EEDScript.DelShellsObject();
                                    }
                                    break;

                                case 1:
                                    {
                                        // The restart pin is checked first, so an entry cannot
                                        // fire during its fade window.
                                        if (((this.temp_attack_action[2] == 1) == true) && (this.action_time <= this.temp_attack_action[1] / AIAnimation_Base.animationSpeed))
                                        {
                                            // forced to start from beginning
                                            this.animation[this.aiAnimation.getState((int)this.temp_attack_action[0])].time = 0f;
                                        }
                                        else if (this.temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && this.attackHandler == false && this.action_time >= this.temp_attack_action[3])
                                        {
                                            // Fires once per ANIMATION_ATTACK entry when its fire
                                            // time is reached. The weapon kind and Attack(0) go to
                                            // the extra component, and the player takes EDScript's
                                            // weapon damage only if the damage flag is 1.
                                            this.attackHandler = true;

                                            if (this.EEDScript != null)
                                            {
                                                this.EEDScript.SetWeaponsKind((int)this.temp_attack_action[4]);
                                                this.EEDScript.Attack(0);
                                            }

                                            if (((this.temp_attack_action[5] == 1) == true))
                                            {
                                                EnemyAI_Base.gameControl.applyDamage((float)this.EDScript.GetWeaponDamage());
                                            }
                                        }
                                        else if (this.action_time >= this.aiAnimation.getLength((int)this.temp_attack_action[0]))
                                        {
                                            // When an entry's clip ends, the list advances and the
                                            // fire flag clears for the next entry; a finished
                                            // reload also adds a dummy object.
                                            if (this.temp_attack_action[0] == AIAnimation_Forward.ANIMATION_RELOAD && this.EEDScript != null)
                                            {
                                                this.EEDScript.AddDummyObject();
                                            }
                                            this.action_index++;
                                            this.action_status = 0;
                                            this.action_time = 0;
                                            this.attackHandler = false;
                                        }
                                        break;
                                    }
                            }
                        }
                    }
                }
                else
                {
                    // All periods are done: unfix the direction and pick the next waypoint for the
                    // downward leg.
                    this.ai_status = EnemyAI_UP.AI_STATUS_BACKWARD;
                    this.aiAnimation.fixDirection(false);
                    this.PickNextWaypoint(false);
                }
                break;

            case 4:
                // Backward sinks to the waypoint at temp_data[ITEM_ID_BACKWARD_SPEED]; the runaway
                // state then removes the enemy.
                if (this.GetDownMove(this.temp_data[EnemyAI_UP.ITEM_ID_BACKWARD_SPEED]) == true)
                {
                    this.ai_status = EnemyAI_UP.AI_STATUS_RUNAWAY;
                }
                break;

            case 5:
                // An enemy whose HP is already negative is only logged, and only in debug builds.
                // Otherwise HP is set to -1, gameControl drops the enemy and the GameObject is
                // destroyed.
                if (this.EDScript.GetHP() < 0)
                {
                    if (Debug.isDebugBuild)
                        Debug.Log(RuntimeServices.op_Addition(this.name, "EnemyAI_HP AI_STATUS_RUNAWAY HP < 0 "));
                }
                else
                {
                    this.EDScript.SetHP(-1f);
                    EnemyAI_Base.gameControl.eraseEnemy(this.gameObject);
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                break;

            case 6:
                // While the flashed action is playing and flashTime is below 1, cross-fade to the
                // resume action. Leaving this state is up to updateFlashStatus restoring
                // preStatus.
                if (((this.aiAnimation.getCurrentAction() == this.aiAnimation.getFlashedAction()) == true)
                    && this.flashTime < 1f)
                {
                    this.animation.CrossFade(this.aiAnimation.getState(this.aiAnimation.getFlashResumeAction()));
                }
                break;
        }
    }

    // return: true - go to waypoints top, false - not go to waypoints top
    public override bool GetUpMove(float speed)
    {
        // y climbs by speed * deltaTime and is clamped at the waypoint height, while x and z are
        // lerped from savePos with moveCnt as the factor. Lerp clamps at 1, so x and z finish
        // after one second at any speed. E.g. going from y 0 to 2 at speed 4 with 0.1 s frames, y
        // arrives on about the fifth frame while the factor is only 0.4, and the snap below covers
        // the rest. If y starts at or above the waypoint, the first call snaps and returns true.
        if (this.transform.position.y < this.waypointPosition.y)
        {
            float num = this.transform.position.y + speed * Time.deltaTime;
            Vector3 val = this.transform.position;
            val.y = num;
            this.transform.position = val;
            if (this.transform.position.y >= this.waypointPosition.y)
            {
                float y = this.waypointPosition.y;
                Vector3 val2 = this.transform.position;
                val2.y = y;
                this.transform.position = val2;
            }
        }
        // moveCnt is 0 only on a leg's first call, so savePos records where this leg started.
        if (this.moveCnt == 0)
            this.savePos = this.transform.position;
        float x = Mathf.Lerp(this.savePos.x, this.waypointPosition.x, this.moveCnt);
        Vector3 val3 = this.transform.position;
        val3.x = x;
        this.transform.position = val3;
        float z = Mathf.Lerp(this.savePos.z, this.waypointPosition.z, this.moveCnt);
        Vector3 val4 = this.transform.position;
        val4.z = z;
        this.transform.position = val4;
        this.moveCnt += Time.deltaTime;
        bool result;
        if (this.transform.position.y >= this.waypointPosition.y)
        {
            // Resetting moveCnt makes the next leg record a fresh savePos.
            this.moveCnt = 0;
            this.transform.position = this.waypointPosition;
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    // return: true - reached the waypoint, false - not yet reached
    public override bool GetDownMove(float speed)
    {
        // Mirror of GetUpMove for a descent: y falls at speed and is clamped at the waypoint
        // height, x and z follow the same one-second lerp from savePos, and arrival snaps to the
        // waypoint and resets moveCnt.
        if (this.transform.position.y > this.waypointPosition.y)
        {
            float num = this.transform.position.y - speed * Time.deltaTime;
            Vector3 val = this.transform.position;
            val.y = num;
            this.transform.position = val;

            if (this.transform.position.y <= this.waypointPosition.y)
            {
                float y = this.waypointPosition.y;
                Vector3 val2 = this.transform.position;
                val2.y = y;
                this.transform.position = val2;
            }
        }
        if (this.moveCnt == 0)
        {
            this.savePos = this.transform.position;
        }
        float x = Mathf.Lerp(this.savePos.x, this.waypointPosition.x, this.moveCnt);
        Vector3 val3 = this.transform.position;
        val3.x = x;
        this.transform.position = val3;
        float z = Mathf.Lerp(this.savePos.z, this.waypointPosition.z, this.moveCnt);
        Vector3 val4 = this.transform.position;
        val4.z = z;
        this.transform.position = val4;
        this.moveCnt += Time.deltaTime;
        bool result;
        if (this.transform.position.y <= this.waypointPosition.y)
        {
            this.moveCnt = 0;
            this.transform.position = this.waypointPosition;
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    public override void setFlashTime(float time)
    {
        base.setFlashTime(time);
    }

    public override void updateFlashStatus()
    {
        // Only the wait and attack states are parked. The first flashed call saves ai_status and
        // the current action in preStatus and preAction and switches to the flash state; in other
        // states the flag changes nothing here.
        base.updateFlashStatus();
        if (this.isFlashed == true)
        {
            if (this.preStatus == -1)
            {
                if (this.ai_status == EnemyAI_UP.AI_STATUS_WAIT_ATTACK || this.ai_status == EnemyAI_UP.AI_STATUS_ATTACK)
                {
                    if (this.preStatus == -1)
                    {
                        this.preStatus = this.ai_status;
                    }
                    if (this.preAction == -1)
                    {
                        this.preAction = this.aiAnimation.getCurrentAction();
                    }
                    // A flash during an attack drops the running period: it counts toward
                    // attackCount, the list rewinds and the extra component stops its bullet path.
                    if (this.ai_status == EnemyAI_UP.AI_STATUS_ATTACK)
                    {
                        this.attackHandler = false;
                        this.resetActionData();
                        this.attackCount++;
                        if (this.EEDScript != null)
                        {
                            this.EEDScript.StopBulletPath();
                        }
                    }
                    this.ai_status = EnemyAI_UP.AI_STATUS_FLASH;
                }
            }
            // isFlashedReset asks for a replay of the flashed animation; it is cleared here, so
            // the replay plays once per request.
            if (this.preStatus != -1 && this.isFlashedReset == true)
            {
                this.isFlashedReset = false;
                this.animation.CrossFade(this.aiAnimation.getState(this.aiAnimation.getFlashedAction()));
            }
        }
        else
        {
            // Update calls this method only while isFlashed is set, so from there this branch runs
            // only when the base call has just cleared the flag. It restores the saved state and
            // cross-fades back to the saved action.
            if (this.preStatus != -1)
            {
                this.ai_status = this.preStatus;
            }
            if (this.preAction != -1)
            {
                this.animation.CrossFade(this.aiAnimation.getState(this.preAction));
            }
        }
    }

    public override bool Stop()
    {
        // Only from waiting or attacking, this returns the enemy to waiting with the wait timer
        // cleared, so the full wait time passes before attacks resume. action_index and
        // attackCount are kept, so finished periods still count. Returns true only in those two
        // states.
        bool result;
        if (this.ai_status == EnemyAI_UP.AI_STATUS_WAIT_ATTACK || this.ai_status == EnemyAI_UP.AI_STATUS_ATTACK)
        {
            this.ai_status = EnemyAI_UP.AI_STATUS_WAIT_ATTACK;
            this.action_totaltime = 0;
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }
}
