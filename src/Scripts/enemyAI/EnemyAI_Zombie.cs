/*
 * Drives a walking enemy that moves to a waypoint, waits, runs to a second waypoint and then
 * attacks in repeating periods. Update runs a state machine on ai_status whose case labels 0–5
 * equal the AI_STATUS constants; it reads tuning from temp_data through the ITEM_ID indices and
 * moves with base.doMove. The wait and attack phases share the action-list stepping of
 * action_index, action_status and two timers, which resetActionData clears. updateFlashStatus
 * parks the wait and run states in the flash state and restores them from preStatus and preAction,
 * and in every unpaused frame a fall below y -10 removes the enemy before the state logic runs.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class EnemyAI_Zombie : EnemyAI_Base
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
    public static int ITEM_ID_ATTACK_RUN_ACTION = 4;
    [NonSerialized]
    public static int ITEM_ID_ATTACK_RUN_SPEED = 5;
    [NonSerialized]
    public static int ITEM_ID_ATTACK_PERIOD = 6;

    // attack wait action
    private int action_index;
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
    private static int AI_STATUS_FORWARD_SPEEDUP = 3;
    [NonSerialized]
    private static int AI_STATUS_ATTACK = 4;
    [NonSerialized]
    private static int AI_STATUS_FLASH = 5;
    private int ai_status;
    private int attackCount;

    /// <summary>
    /// Keeps each attack entry to one damage hit; cleared when the entry ends or a period restarts.
    /// </summary>
    private bool attackHandler;

    // attack time
    private float attackTime = 0.5f;

    /// <summary>
    /// Makes the dummy-object setup in the forward state run only once.
    /// </summary>
    private bool isInitDirection;

    private EnemyExtraDoing EEDScript;

    private EnemyDoing EDScript;

    // reference for transform
    private Transform myTransform;

    public EnemyAI_Zombie()
    {
        this.ai_status = EnemyAI_Zombie.AI_STATUS_INIT;
    }

    /// <summary>
    /// Copies AI_Data into temp_data, sets the base field minumumStopRange to 0.8, caches the
    /// components and the transform, and lifts a spawn below y 0 up to y 1.
    /// </summary>
    public override void Start()
    {
        base.Start();

        // temp_data needs at least seven entries, because the attack period is read from index 6.
        this.temp_data = (this.AI_Data.ToBuiltin(typeof(float)) as float[]);
        this.minumumStopRange = 0.8f;

        this.EEDScript = (this.GetComponent("EnemyExtraDoing") as EnemyExtraDoing);
        this.EDScript = (this.GetComponent("EnemyDoing") as EnemyDoing);

        this.myTransform = this.transform;
        if (this.myTransform.position.y < 0)
        {
            int minHeight = 1;
            Vector3 position = this.myTransform.position;
            position.y = minHeight;
            this.myTransform.position = position;
        }
    }

    /// <summary>
    /// Rewinds the action list and timers when waiting begins, when the run starts, and at each
    /// attack period.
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

        if (this.isFlashed)
            this.updateFlashStatus();

        // An enemy below y -10 is killed and removed, and Update returns at once, so no state
        // logic runs for it.
        if (this.myTransform.position.y < -10)
        {
            if (Debug.isDebugBuild)
                Debug.Log(RuntimeServices.op_Addition(this.name, "EnemyAI_Zombie drop!"));
            this.EDScript.SetHP(-1f);
            EnemyAI_Base.gameControl.eraseEnemy(this.gameObject);
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        switch (this.ai_status)
        {
            // Init plays the start action, picks a waypoint and sets the forward move action from
            // temp_data.
            case 0:
                this.animation.Play(this.aiAnimation.getState((int)this.temp_data[EnemyAI_Zombie.ITEM_ID_START_ACTION]));
                this.ai_status = EnemyAI_Zombie.AI_STATUS_FORWARD;
                this.PickNextWaypoint(true);
                this.aiAnimation.setMoveAction((int)this.temp_data[EnemyAI_Zombie.ITEM_ID_FORWARD_ACTION]);
                break;

            case 1:
                // Forward walks at temp_data[ITEM_ID_FORWARD_SPEED] until doMove reports arrival,
                // then fixes the direction and starts the wait timer from zero.
                if (base.doMove(this.temp_data[EnemyAI_Zombie.ITEM_ID_FORWARD_SPEED]) == true)
                {
                    this.ai_status = EnemyAI_Zombie.AI_STATUS_WAIT_ATTACK;
                    this.aiAnimation.fixDirection(true);
                    this.resetActionData();
                }
                if (this.isInitDirection == false)
                {
                    this.isInitDirection = true;
                    if (this.EEDScript != null)
                    {
                        this.EEDScript.AddDummyObject();
                    }
                }
                break;

            case 2:
                // Waiting faces the target while the wait list plays. After
                // temp_data[ITEM_ID_ATTACK_WAIT_TIME] seconds, the zombie picks the next waypoint
                // and switches to the run move action.
                this.RotateTowards(EnemyAI_Base.target.position);

                if (this.action_totaltime >= this.temp_data[EnemyAI_Zombie.ITEM_ID_ATTACK_WAIT_TIME])
                {
                    this.resetActionData();
                    this.ai_status = EnemyAI_Zombie.AI_STATUS_FORWARD_SPEEDUP;
                    this.PickNextWaypoint(false);
                    this.aiAnimation.setMoveAction((int)this.temp_data[EnemyAI_Zombie.ITEM_ID_ATTACK_RUN_ACTION]);
                }
                else
                {
                    this.action_time += Time.deltaTime;
                    this.action_totaltime += Time.deltaTime;
                    if (this.action_index < AI_Attack_Wait_Action.length)
                    {
                        switch (this.action_status)
                        {
                            case 0:
                                // Entries are float arrays of [0] action id, [1] fade time and [2]
                                // restart flag. A failed as-cast is coerced instead, and a fade of
                                // 0 or less uses CrossFade's default.
                                UnityScript.Lang.Array waitAction = AI_Attack_Wait_Action[this.action_index] as UnityScript.Lang.Array;
                                if (waitAction == null)
                                {
                                    waitAction = (UnityScript.Lang.Array)RuntimeServices.Coerce(AI_Attack_Wait_Action[this.action_index], typeof(UnityScript.Lang.Array));
                                }
                                this.tempArray = waitAction;
                                this.temp_wait_action = (this.tempArray.ToBuiltin(typeof(float)) as float[]);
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
                                // The restart flag pins the clip at time 0 for fade /
                                // animationSpeed seconds; e.g. a fade of 0.4 at speed 2 pins it
                                // for 0.2 s. The entry then ends when action_time reaches the clip
                                // length.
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
                // Runs at temp_data[ITEM_ID_ATTACK_RUN_SPEED]. Arrival starts attacking without
                // another reset, because the action data was cleared when the run began and
                // nothing advances it during the run.
                if (base.doMove(this.temp_data[EnemyAI_Zombie.ITEM_ID_ATTACK_RUN_SPEED]) == true)
                {
                    this.ai_status = EnemyAI_Zombie.AI_STATUS_ATTACK;
                }
                break;

            case 4:
                // Attacks repeat every temp_data[ITEM_ID_ATTACK_PERIOD] seconds with no count
                // limit in this state, restarting the list each period; e.g. a 1.5 s period
                // replays the list about every 1.5 s.
                if (this.action_totaltime >= this.temp_data[EnemyAI_Zombie.ITEM_ID_ATTACK_PERIOD])
                {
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
                                // Attack entries add [3] hit time and [5] damage flag. A clip at
                                // least as long as the period, or a repeat of the previous action
                                // after the first entry, uses a queued PlayNow cross-fade so it
                                // can restart over itself.
                                UnityScript.Lang.Array attackAction = AI_Attack_Action[this.action_index] as UnityScript.Lang.Array;
                                if (attackAction == null)
                                {
                                    attackAction = (UnityScript.Lang.Array)RuntimeServices.Coerce(AI_Attack_Action[this.action_index], typeof(UnityScript.Lang.Array));
                                }
                                this.tempArray = attackAction;
                                this.temp_attack_action = (this.tempArray.ToBuiltin(typeof(float)) as float[]);
                                if (this.aiAnimation.getLength((int)this.temp_attack_action[0]) >= this.temp_data[EnemyAI_Zombie.ITEM_ID_ATTACK_PERIOD] || (this.action_index > 0 && this.last_action == this.temp_attack_action[0]))
                                {
                                    this.animation.CrossFadeQueued(this.aiAnimation.getState((int)this.temp_attack_action[0]), this.temp_attack_action[1], QueueMode.PlayNow);
                                }
                                else
                                {
                                    this.animation.CrossFade(this.aiAnimation.getState((int)this.temp_attack_action[0]), this.temp_attack_action[1]);
                                }
                                this.last_action = (int)this.temp_attack_action[0];
                                this.action_status++;
                                break;

                            case 1:
                                // The pin is checked first, so no hit lands during the fade
                                // window.
                                if (((this.temp_attack_action[2] == 1) == true) && (this.action_time <= this.temp_attack_action[1] / AIAnimation_Base.animationSpeed))
                                {
                                    // forced to start from beginning
                                    this.animation[this.aiAnimation.getState((int)this.temp_attack_action[0])].time = 0f;
                                }
                                else if (this.temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && this.attackHandler == false && this.action_time >= this.temp_attack_action[3])
                                {
                                    // Once per ANIMATION_ATTACK entry, at its hit time, the player
                                    // takes EDScript's weapon damage and the fire sound plays, but
                                    // only when the damage flag is 1.
                                    this.attackHandler = true;

                                    if (((this.temp_attack_action[5] == 1) == true))
                                    {
                                        EnemyAI_Base.gameControl.applyDamage((float)this.EDScript.GetWeaponDamage());
                                        this.EEDScript.PlayFireSound();
                                    }
                                }
                                else if (this.action_time >= this.aiAnimation.getLength((int)this.temp_attack_action[0]))
                                {
                                    // Clip finished: move to the next entry and clear the hit
                                    // flag.
                                    this.action_index++;
                                    this.action_status = 0;
                                    this.action_time = 0;
                                    this.attackHandler = false;
                                }
                                break;
                        }
                    }
                }
                break;

            case 5:
                // Flash state replays the resume action when the flashed action is current and
                // flashTime is under 1; updateFlashStatus restores the saved state.
                if (((this.aiAnimation.getCurrentAction() == this.aiAnimation.getFlashedAction()) == true)
                    && this.flashTime < 1f)
                {
                    this.animation.CrossFade(this.aiAnimation.getState(this.aiAnimation.getFlashResumeAction()));
                }
                break;
        }
    }

    public override void setFlashTime(float time)
    {
        base.setFlashTime(time);
    }

    public override void updateFlashStatus()
    {
        // Only waiting and the run are parked by a flash: the first flashed call stores ai_status
        // and the current action and enters the flash state, while an attack in progress keeps
        // running.
        base.updateFlashStatus();
        if (this.isFlashed == true)
        {
            if (this.preStatus == -1)
            {
                if (this.ai_status == EnemyAI_Zombie.AI_STATUS_WAIT_ATTACK || this.ai_status == EnemyAI_Zombie.AI_STATUS_FORWARD_SPEEDUP)
                {
                    if (this.preStatus == -1)
                    {
                        this.preStatus = this.ai_status;
                    }
                    if (this.preAction == -1)
                    {
                        this.preAction = this.aiAnimation.getCurrentAction();
                    }
                    this.ai_status = EnemyAI_Zombie.AI_STATUS_FLASH;
                }
            }
            // A pending isFlashedReset is cleared here and replays the flashed animation once.
            if (this.preStatus != -1 && this.isFlashedReset == true)
            {
                this.isFlashedReset = false;
                this.animation.CrossFade(this.aiAnimation.getState(this.aiAnimation.getFlashedAction()));
            }
        }
        else
        {
            // Reached from Update only when the base call has just cleared isFlashed; restores the
            // saved state and animation.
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
        // From waiting or attacking, this returns to waiting with the wait timer cleared, so the
        // zombie waits the full time, picks the next waypoint and runs again before it attacks.
        // Returns true only in those states.
        bool result;
        if (this.ai_status == EnemyAI_Zombie.AI_STATUS_WAIT_ATTACK || this.ai_status == EnemyAI_Zombie.AI_STATUS_ATTACK)
        {
            this.ai_status = EnemyAI_Zombie.AI_STATUS_WAIT_ATTACK;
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
