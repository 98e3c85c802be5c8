/*
 * Drives a boss enemy through a per-frame state machine. It plays a start animation, walks to a
 * waypoint, runs a timed wait sequence, then repeats attack cycles that fire through
 * EnemyExtraDoing and deal damage through gameControl. After the attack rounds, or after an
 * interrupting hit, goNext moves the waypoint cursor and starts the next walk. Once the move count
 * passes its limit, the boss walks back to the remembered exit waypoint and removes itself. Tuning
 * values are copied once from AI_Data into temp_data and read by ITEM_ID index. A flash effect can
 * suspend waiting or attacking and restore the saved status afterwards.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class EnemyAI_Boss : EnemyAI_Base
{
    /// <summary>
    /// Indices into temp_data; ITEM_ID_START_ACTION has no initializer and so is 0.
    /// </summary>
    public static int ITEM_ID_START_ACTION;

    public static int ITEM_ID_FORWARD_ACTION = 1;

    public static int ITEM_ID_FORWARD_SPEED = 2;

    public static int ITEM_ID_ATTACK_WAIT_TIME = 3;

    public static int ITEM_ID_ATTACK_PERIOD = 4;

    public static int ITEM_ID_ATTACK_COUNT = 5;

    public static int ITEM_ID_BACKWARD_ACTION = 6;

    public static int ITEM_ID_BACKWARD_SPEED = 7;

    public static int ITEM_ID_MOVEING_COUNT = 8;

    public static int ITEM_ID_INTERRUPT_ACTION = 9;

    /// <summary>
    /// Position in the current wait or attack list.
    /// </summary>
    private int action_index;

    /// <summary>
    /// 0 while the current list entry still has to be started, 1 while it plays.
    /// </summary>
    private int action_status;

    /// <summary>
    /// action_time restarts with each list entry. action_totaltime runs for the whole wait phase or
    /// attack cycle and is compared with the wait time or the attack period.
    /// </summary>
    private float action_time;

    private float action_totaltime;

    /// <summary>
    /// Counts goNext calls; resetALL leaves it alone, so it grows across every move of this boss.
    /// </summary>
    private int moving_count;

    /// <summary>
    /// Step recorded when goNext finds no next step; it is the target of the final backward walk.
    /// </summary>
    private int exit_id;

    /// <summary>
    /// Codes stored in ai_status; AI_STATUS_INIT is 0, so a new boss starts there.
    /// </summary>
    private static int AI_STATUS_INIT;

    private static int AI_STATUS_FORWARD = 1;

    private static int AI_STATUS_WAIT_ATTACK = 2;

    private static int AI_STATUS_ATTACK = 3;

    private static int AI_STATUS_INTERRUPT = 4;

    private static int AI_STATUS_BACKWARD = 5;

    private static int AI_STATUS_RUNAWAY = 6;

    private static int AI_STATUS_FLASH = 7;

    private int ai_status;

    private int attackCount;

    /// <summary>
    /// Set once the current attack entry has fired, so its fire time is acted on only once.
    /// </summary>
    private bool attackHandler;

    private float attackTime;

    /// <summary>
    /// Cleared by resetALL, so weapon direction and dummy objects are set up again at the start of
    /// each forward walk.
    /// </summary>
    private bool isInitDirection;

    /// <summary>
    /// Only becomes true after firing with weapon kind value 2 or 3; resetALL clears it.
    /// </summary>
    private bool isCanInterrupt;

    private EnemyExtraDoing EEDScript;

    private EnemyDoing EDScript;

    public EnemyAI_Boss()
    {
        ai_status = AI_STATUS_INIT;
        attackTime = 0.5f;
    }

    public override void Start()
    {
        base.Start();
        // Tuning is copied once here; every later read uses temp_data with the ITEM_ID indices.
        temp_data = (float[])AI_Data.ToBuiltin(typeof(float));
        EEDScript = GetComponent("EnemyExtraDoing") as EnemyExtraDoing;
        EDScript = GetComponent("EnemyDoing") as EnemyDoing;
        // Missing helper scripts are only logged, and only in debug builds.
        if (EEDScript == null || EDScript == null)
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError(" *EnemyExtraDoing or EnemyDoing Script is Empty !");
        }

        // Any negative height is lifted to exactly 1, e.g. y = -3 becomes y = 1.
        if (transform.position.y < 0)
        {
            Vector3 position = transform.position;
            position.y = 1;
            transform.position = position;
        }
    }

    /// <summary>
    /// Clears only the list cursor and timers. Attack count and flags survive, so a new attack
    /// cycle restarts the animation list but keeps its count.
    /// </summary>
    public override void resetActionData()
    {
        action_index = 0;
        action_status = 0;
        action_time = 0;
        action_totaltime = 0;
    }

    /// <summary>
    /// Full reset used by goNext before each new walk; moving_count and exit_id are kept.
    /// </summary>
    public override void resetALL()
    {
        resetActionData();
        isInitDirection = false;
        attackHandler = false;
        isCanInterrupt = false;
        attackCount = 0;
    }

    public override void Update()
    {
        // While paused no timer advances, because action_time and action_totaltime only grow
        // inside this method.
        if (isPaused) return;
        // Flash handling runs before the state dispatch, so it can switch ai_status to
        // AI_STATUS_FLASH in the same frame.
        if (isFlashed)
            updateFlashStatus();
        var status = ai_status;
        if (status == AI_STATUS_INIT)
        {
            // INIT lasts one frame: play the start animation, pick the first waypoint and start
            // walking.
            GetComponent<Animation>().Play(aiAnimation.getState((int)temp_data[ITEM_ID_START_ACTION]));
            ai_status = AI_STATUS_FORWARD;
            PickNextWaypoint(true);
            return;
        }

        if (status == AI_STATUS_FORWARD)
        {
            // Runs on the first forward frame after each reset. Rockets get AddDummyObject(false,
            // true), any other weapon kind gets the default overload, and the weapon is aimed at
            // target.
            if (isInitDirection == false)
            {
                isInitDirection = true;
                if (EEDScript != null)
                {
                    EEDScript.SetDirection(aiAnimation.getDirection());
                    if (EEDScript.GetWeaponsKind() == (int)EnemyExtraDoing.WEAPONS_KIND.ROCKET)
                        EEDScript.AddDummyObject(false, true);
                    else
                        EEDScript.AddDummyObject();

                    EEDScript.SetTarget(target);
                }
            }

            // doMove returns true on arrival; the facing is then fixed and the timers restart for
            // the wait phase.
            if (doMove(temp_data[ITEM_ID_FORWARD_SPEED]))
            {
                ai_status = AI_STATUS_WAIT_ATTACK;
                aiAnimation.fixDirection(true);
                resetActionData();
            }

            return;
        }

        if (status == AI_STATUS_WAIT_ATTACK)
        {
            RotateTowards(target.position);
            // The wait ends after ATTACK_WAIT_TIME seconds in total, even if the wait list is
            // unfinished. Entering the attack resets the interrupt count, so earlier hits do not
            // count.
            if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME])
            {
                resetActionData();
                ai_status = AI_STATUS_ATTACK;
                if (EDScript != null)
                    EDScript.resetInterruptCount();
            }
            else
            {
                action_time += UnityEngine.Time.deltaTime;
                action_totaltime += UnityEngine.Time.deltaTime;
                // Entries are [animation id, fade time, hold flag]. Step 0 starts the clip, with a
                // crossfade of the given length when it is positive. Step 1 advances to the next
                // entry once action_time reaches the clip length. When the list runs out, nothing
                // new plays until the wait time ends.
                if (action_index < AI_Attack_Wait_Action.length)
                {
                    var step = action_status;
                    if (step == 0)
                    {
                        var entry = AI_Attack_Wait_Action[action_index];
                        if (!(entry is Array)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Array));
                        tempArray = (Array)entry;
                        temp_wait_action = (float[])tempArray.ToBuiltin(typeof(float));
                        if (temp_wait_action[1] > 0)
                            GetComponent<Animation>().CrossFade(aiAnimation.getState((int)temp_wait_action[0]),
                                temp_wait_action[1]);
                        else
                            GetComponent<Animation>().CrossFade(aiAnimation.getState((int)temp_wait_action[0]));
                        action_status += 1;
                    }
                    else if (step == 1)
                    {
                        // With hold flag 1 the clip is pinned to its first frame while the fade
                        // runs. For example, fade 0.3 and animationSpeed 1.5 hold it at time 0 for
                        // the first 0.2 seconds.
                        if (temp_wait_action[2] == 1 && action_time <= temp_wait_action[1] / AIAnimation_Base.animationSpeed)
                            GetComponent<Animation>()[aiAnimation.getState((int)temp_wait_action[0])].time = 0;
                        else if (action_time >= aiAnimation.getLength((int)temp_wait_action[0]))
                        {
                            action_index += 1;
                            action_status = 0;
                            action_time = 0;
                        }
                    }
                }
            }

            return;
        }

        if (status == AI_STATUS_ATTACK)
        {
            // The attack runs ATTACK_COUNT cycles of ATTACK_PERIOD seconds each; count 3 and
            // period 2 give about six seconds before goNext. Each period end restarts the attack
            // list from its first entry.
            if (!(attackCount >= temp_data[ITEM_ID_ATTACK_COUNT]))
            {
                if (action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD])
                {
                    attackHandler = false;
                    resetActionData();
                    attackCount += 1;
                }
                else
                {
                    action_time += UnityEngine.Time.deltaTime;
                    action_totaltime += UnityEngine.Time.deltaTime;
                    // Attack entries are [animation id, fade time, hold flag, fire time, weapon
                    // kind, damage flag].
                    if (action_index < AI_Attack_Action.length)
                    {
                        var step = action_status;
                        if (step == 0)
                        {
                            var entry = AI_Attack_Action[action_index];
                            if (!(entry is Array)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Array));
                            tempArray = (Array)entry;
                            temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
                            // A queued PlayNow crossfade is used when the clip is at least as long
                            // as the attack period, or when it repeats the previous entry's
                            // animation. This starts the clip from its beginning instead of
                            // continuing the state already playing.
                            if (aiAnimation.getLength((int)temp_attack_action[0]) >= temp_data[ITEM_ID_ATTACK_PERIOD] || action_index > 0 && last_action == temp_attack_action[0])
                                GetComponent<Animation>().CrossFadeQueued(aiAnimation.getState((int)temp_attack_action[0]), temp_attack_action[1],
                                    QueueMode.PlayNow);
                            else
                                GetComponent<Animation>().CrossFade(aiAnimation.getState((int)temp_attack_action[0]), temp_attack_action[1]);
                            last_action = (int)temp_attack_action[0];
                            action_status += 1;
                            // Starting an attack animation also prepares the weapon's dummy object
                            // and clears shells.
                            if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && EEDScript != null)
                            {
                                if (EEDScript.GetWeaponsKind() == (int)EnemyExtraDoing.WEAPONS_KIND.ROCKET)
                                    EEDScript.AddDummyObject(false, true);
                                else
                                    EEDScript.AddDummyObject();
                                EEDScript.DelShellsObject();
                            }
                        }
                        else if (step == 1)
                        {
                            if (temp_attack_action[2] == 1 && action_time <= temp_attack_action[1] / AIAnimation_Base.animationSpeed)
                                GetComponent<Animation>()[aiAnimation.getState((int)temp_attack_action[0])].time = 0;
                            else if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && !attackHandler &&
                                     action_time >= temp_attack_action[3])
                            {
                                // Fires once, when action_time passes the entry's fire time.
                                // Weapon kind value 2 calls Attack(0) and any other kind calls
                                // Attack(1); kinds 2 and 3 make the attack interruptible. Player
                                // damage is applied only when the damage flag is 1.
                                attackHandler = true;
                                if (EEDScript != null)
                                {
                                    EEDScript.SetWeaponsKind((int)temp_attack_action[4]);
                                    EEDScript.Attack(temp_attack_action[4] == 2 ? 0 : 1);
                                    if (temp_attack_action[4] == 2 || temp_attack_action[4] == 3)
                                        isCanInterrupt = true;
                                }

                                if (temp_attack_action[5] == 1)
                                    gameControl.applyDamage(EDScript.GetWeaponDamage());
                            }
                            else
                            {
                                // An interruptible attack ends as soon as EDScript reports an
                                // interrupt: the interrupt animation plays and the remaining
                                // cycles are skipped.
                                if (EDScript != null && temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && isCanInterrupt && EDScript.isInterrupt())
                                {
                                    GetComponent<Animation>()
                                        .CrossFade(aiAnimation.getState((int)temp_data[ITEM_ID_INTERRUPT_ACTION]),
                                            AIAnimation_Base.crossFadeTime);
                                    action_time = 0;
                                    ai_status = AI_STATUS_INTERRUPT;
                                    return;
                                }

                                // Once the clip length has passed, the entry is done. A reload
                                // entry first restores the dummy object, then the cursor advances
                                // and attackHandler is cleared for the next entry.
                                if (action_time >= aiAnimation.getLength((int)temp_attack_action[0]))
                                {
                                    if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_RELOAD &&
                                        EEDScript != null)
                                        if (EEDScript.GetWeaponsKind() == (int)EnemyExtraDoing.WEAPONS_KIND.ROCKET)
                                            EEDScript.AddDummyObject(false, true);
                                        else
                                            EEDScript.AddDummyObject();
                                    action_index += 1;
                                    action_status = 0;
                                    action_time = 0;
                                    attackHandler = false;
                                }
                            }

                            if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK)
                            {
                                if (UnityEngine.Debug.isDebugBuild)
                                    UnityEngine.Debug.Log(name + "-> EEDScript.GetWeaponsKind() = " +
                                                   EEDScript.GetWeaponsKind());
                                if (UnityEngine.Debug.isDebugBuild)
                                    UnityEngine.Debug.Log(name + "-> EDScript.isInterrupt() = " +
                                                   EDScript.isInterrupt());
                                if (UnityEngine.Debug.isDebugBuild)
                                    UnityEngine.Debug.Log(name + "-> attackHandler = " + attackHandler);
                            }
                        }
                    }
                }
            }
            else
                goNext();

            return;
        }

        if (status == AI_STATUS_INTERRUPT)
        {
            // The interrupt lasts exactly the length of the interrupt animation, then goNext
            // continues as after a finished attack.
            action_time += UnityEngine.Time.deltaTime;
            if (action_time >= aiAnimation.getLength((int)temp_data[ITEM_ID_INTERRUPT_ACTION]))
                goNext();
            return;
        }

        if (status == AI_STATUS_BACKWARD)
        {
            // Backward walk toward exit_id; arrival leads to removal on the next frame.
            if (doMove(temp_data[ITEM_ID_BACKWARD_SPEED]))
                ai_status = AI_STATUS_RUNAWAY;
            return;
        }

        if (status == AI_STATUS_RUNAWAY)
        {
            // If HP is already below zero, the boss is left in place and this branch returns every
            // frame. Otherwise HP is set to -1, and the enemy is erased from gameControl and
            // destroyed.
            if (EDScript.GetHP() < 0)
            {
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.Log(name + "EnemyAI_FORWARD AI_STATUS_RUNAWAY HP < 0 ");
                return;
            }

            EDScript.SetHP(-1);
            gameControl.eraseEnemy(gameObject);
            Destroy(gameObject);
            return;
        }

        if (status == AI_STATUS_FLASH)
        {
            // While flashed, the flashed animation gives way to the resume animation once
            // flashTime drops below 1.
            if (aiAnimation.getCurrentAction() == aiAnimation.getFlashedAction() && flashTime < 1)
                GetComponent<Animation>().CrossFade(aiAnimation.getState(aiAnimation.getFlashResumeAction()));
        }
    }

    public override void goNext()
    {
        // The count is incremented before the comparison. With MOVEING_COUNT 2, the first two
        // calls keep walking and the third starts the backward walk.
        if ((moving_count += 1) > temp_data[ITEM_ID_MOVEING_COUNT])
        {
            ai_status = AI_STATUS_BACKWARD;
            aiAnimation.fixDirection(false);
            enemyWayPointStepID = exit_id;
            PickNextWaypoint(false);
            return;
        }

        // A 0 from FindNextID for the next step means there is no further step. The current step
        // becomes the exit and the cursor wraps to step 0 for the next pick.
        if (EnemyWayPoint.FindNextID(enemyWayPointID, enemyWayPointStepID + 1) == 0)
        {
            exit_id = enemyWayPointStepID;
            enemyWayPointStepID = 0;
        }

        ai_status = AI_STATUS_FORWARD;
        aiAnimation.fixDirection(false);
        PickNextWaypoint(true);
        // resetALL runs after the waypoint pick and clears attackCount and isInitDirection, so the
        // next stop repeats the full setup.
        resetALL();
    }

    public override void setFlashTime(float time) => base.setFlashTime(time);

    public override void updateFlashStatus()
    {
        base.updateFlashStatus();
        if (isFlashed)
        {
            // The status and animation are saved only once, on the first flashed frame while
            // waiting or attacking; other states keep running while flashed.
            if (preStatus == -1)
                if (ai_status == AI_STATUS_WAIT_ATTACK || ai_status == AI_STATUS_ATTACK)
                {
                    if (preStatus == -1) preStatus = ai_status;
                    if (preAction == -1) preAction = aiAnimation.getCurrentAction();
                    // A flash during an attack abandons the current cycle, counts it as used and
                    // stops the bullet path.
                    if (ai_status == AI_STATUS_ATTACK)
                    {
                        attackHandler = false;
                        resetActionData();
                        attackCount++;
                        if (EEDScript != null) EEDScript.StopBulletPath();
                    }

                    ai_status = AI_STATUS_FLASH;
                }

            // Each isFlashedReset signal starts the flashed animation once.
            if (preStatus != -1 && isFlashedReset)
            {
                isFlashedReset = false;
                GetComponent<Animation>().CrossFade(aiAnimation.getState(aiAnimation.getFlashedAction()));
            }
        }
        else
        {
            // When the flash is over, the saved status and animation are restored.
            if (preStatus != -1) ai_status = preStatus;
            if (preAction != -1) GetComponent<Animation>().CrossFade(aiAnimation.getState(preAction));
        }
    }
}
