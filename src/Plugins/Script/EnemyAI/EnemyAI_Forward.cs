/*
 * Drives an enemy that advances to a waypoint, attacks for a set number of rounds, retreats to
 * another waypoint and then removes itself from the game. Update is a state machine over ai_status
 * (INIT, FORWARD, WAIT_ATTACK, ATTACK, BACKWARD, RUNAWAY, with FLASH as an interruption), tuned by
 * the float table temp_data indexed by the ITEM_ID constants. The wait and attack phases step
 * through the per-step action lists, using action_index, action_status, action_time and
 * action_totaltime as a cursor that resetActionData clears. Flashing saves the current status in
 * preStatus and restores it when the flash ends.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAI_Forward : EnemyAI_Base {
    [NonSerialized]
    public static int ITEM_ID_START_ACTION;
    private int action_index;
    private int action_status;
    private float action_time;
    private float action_totaltime;
    [NonSerialized]
    private static int AI_STATUS_INIT;
    private int ai_status;
    private int attackCount;
    /// <summary>
    /// Ensures the fire point of an attack step triggers at most once per step and per round.
    /// </summary>
    private bool attackHandler;
    private float attackTime;
    private bool isInitDirection;
    private EnemyExtraDoing EEDScript;
    private EnemyDoing EDScript;
    public EnemyAI_Forward() {
        // Delay used by the attack flow. With INIT at 0, the first Update plays the start action
        // and picks a waypoint.
        ai_status = AI_STATUS_INIT;
        attackTime = 0.5f;
    }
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
    public override void Start() {
        base.Start();
        // temp_data must be filled here before Update indexes it with the ITEM_ID constants.
        temp_data = (float[]) AI_Data.ToBuiltin(typeof(float));
        EEDScript = gameObject.GetComponent("EnemyExtraDoing") as EnemyExtraDoing;
        EDScript = gameObject.GetComponent("EnemyDoing") as EnemyDoing;
        if (!EEDScript || !EDScript) if (Debug.isDebugBuild) Debug.LogError(" *EnemyExtraDoing or EnemyDoing Script is Empty !");
        // The negated comparison also catches a NaN height. A body below ground is lifted to a
        // height of 1.
        if (!(transform.position.y >= 0)) {
            int minHeight = 1;
            Vector3 position = transform.position;
            position.y = minHeight;
            transform.position = position;
        }
    }
    public override void resetActionData() {
        action_index = 0;
        action_status = 0;
        action_time = 0;
        action_totaltime = 0;
    }
    public override void Update() {
        if (isPaused) 
            return;
        if (isFlashed) 
            updateFlashStatus();
        int num = ai_status;
        if (num == AI_STATUS_INIT) {
            // Runs for a single frame and then hands over to FORWARD.
            animation.Play(aiAnimation.getState((int) temp_data[ITEM_ID_START_ACTION]));
            ai_status = AI_STATUS_FORWARD;
            PickNextWaypoint(true);
        } else if (num == AI_STATUS_FORWARD) {
            // Each frame moves at the forward speed. When doMove returns true, the enemy locks its
            // facing and starts the wait phase with a cleared cursor.
            if (doMove(temp_data[ITEM_ID_FORWARD_SPEED])) {
                ai_status = AI_STATUS_WAIT_ATTACK;
                aiAnimation.fixDirection(true);
                resetActionData();
            }
            // On the first moving frame, the extra-behaviour component gets its facing and target
            // once.
            if (!isInitDirection) {
                isInitDirection = true;
                if (EEDScript) {
                    EEDScript.SetDirection(aiAnimation.getDirection());
                    EEDScript.AddDummyObject();
                    EEDScript.SetTarget(EnemyAI_Base.target);
                }
            }
        } else if (num == AI_STATUS_WAIT_ATTACK) {
            RotateTowards(target.position);
            // Once the wait time has passed, the cursor is cleared so the attack phase starts at
            // step 0. If the wait list runs out earlier, the last clip keeps playing.
            if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME]) {
                resetActionData();
                ai_status = AI_STATUS_ATTACK;
            } else {
                action_time += Time.deltaTime;
                action_totaltime += Time.deltaTime;
                if (action_index < AI_Attack_Wait_Action.length) {
                    switch (action_status) {
                        case 0: {
                            // A wait step is [animation id, crossfade time, hold flag]. A
                            // crossfade time of 0 or less uses Unity's default fade.
                            tempArray = (UnityScript.Lang.Array) AI_Attack_Wait_Action[action_index];
                            temp_wait_action = (float[]) tempArray.ToBuiltin(typeof(float));
                            if (temp_wait_action[1] > 0) animation.CrossFade(aiAnimation.getState((int) temp_wait_action[0]), temp_wait_action[1]);
                            else animation.CrossFade(aiAnimation.getState((int) temp_wait_action[0]));
                            action_status++;
                        } break;
                        case 1: {
                            // With the hold flag set, the clip is pinned to frame 0 for the fade
                            // time scaled by animation speed. For example, 0.3 at speed 1.5 holds
                            // for 0.2 s. After that the step ends once the clip length has
                            // elapsed.
                            if (temp_wait_action[2] == 1 && action_time <= temp_wait_action[1]/AIAnimation_Base.animationSpeed) animation[aiAnimation.getState((int) temp_wait_action[0])].time = 0;
                            else if (action_time >= aiAnimation.getLength((int) temp_wait_action[0])) {
                                action_index++;
                                action_status = 0;
                                action_time = 0;
                            }
                        } break;
                    }
                }
            }
        } else if (num == AI_STATUS_ATTACK) {
            // Each round lasts ATTACK_PERIOD seconds. For example, a count of 3 and a period of 2
            // gives three 2-second rounds, then the retreat.
            if (attackCount < temp_data[ITEM_ID_ATTACK_COUNT]) {
                if (action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD]) {
                    // Ending a round re-arms the fire point and restarts the attack list from step
                    // 0.
                    attackHandler = false;
                    resetActionData();
                    attackCount++;
                } else {
                    action_time += Time.deltaTime;
                    action_totaltime += Time.deltaTime;
                    if (action_index < AI_Attack_Action.length) {
                        switch (action_status) {
                            case 0: {
                                tempArray = (UnityScript.Lang.Array) AI_Attack_Action[action_index];
                                // An attack step is [animation id, fade, hold flag, fire time,
                                // weapon kind, damage flag].
                                temp_attack_action = (float[]) tempArray.ToBuiltin(typeof(float));
                                // The step uses a queued copy played at once if the clip is at
                                // least as long as a round, or if it repeats the previous step.
                                // This lets the clip restart instead of continuing.
                                if (aiAnimation.getLength((int) temp_attack_action[0]) >= temp_data[ITEM_ID_ATTACK_PERIOD] || (action_index > 0 && last_action == temp_attack_action[0])) animation.CrossFadeQueued(aiAnimation.getState((int) temp_attack_action[0]), temp_attack_action[1], QueueMode.PlayNow);
                                else animation.CrossFade(aiAnimation.getState((int) temp_attack_action[0]), temp_attack_action[1]);
                                last_action = (int) temp_attack_action[0];
                                action_status++;
                                // Starting an attack animation refreshes the extra-behaviour
                                // component's objects before firing.
                                if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && EEDScript) {
                                    EEDScript.AddDummyObject();
                                    EEDScript.DelShellsObject();
                                }
                            } break;
                            case 1: {
                                if (temp_attack_action[2] == 1 && action_time <= temp_attack_action[1]/AIAnimation_Base.animationSpeed) animation[aiAnimation.getState((int) temp_attack_action[0])].time = 0;
                                else if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[3]) {
                                    attackHandler = true;
                                    if (EEDScript) {
                                        EEDScript.SetWeaponsKind((int) temp_attack_action[4]);
                                        EEDScript.Attack(temp_attack_action[4] == 2 ? 0 : 1);
                                    }
                                    if (temp_attack_action[5] == 1) EnemyAI_Base.gameControl.applyDamage(EDScript.GetWeaponDamage());
                                } else if (action_time >= aiAnimation.getLength((int) temp_attack_action[0])) {
                                    // Finishing a reload animation adds an object back. Advancing
                                    // the step re-arms attackHandler.
                                    if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_RELOAD && EEDScript) EEDScript.AddDummyObject();
                                    action_index++;
                                    action_status = 0;
                                    action_time = 0;
                                    attackHandler = false;
                                }
                            } break;
                        }
                    }
                }
            } else {
                // After the last round, the enemy unlocks its facing and heads to the next
                // waypoint.
                ai_status = AI_STATUS_BACKWARD;
                aiAnimation.fixDirection(false);
                PickNextWaypoint(false);
            }
        } else if (num == AI_STATUS_BACKWARD) {
            // Arriving at the retreat waypoint leads to removal on the next frame.
            if (doMove(temp_data[ITEM_ID_BACKWARD_SPEED])) ai_status = AI_STATUS_RUNAWAY;
        } else if (num == AI_STATUS_RUNAWAY) {
            // If HP is already negative, the enemy only logs. Otherwise it marks HP as -1,
            // unregisters from gameControl and destroys its GameObject.
            if (!(EDScript.GetHP() >= 0)) {
                if (Debug.isDebugBuild) Debug.Log(name + "EnemyAI_FORWARD AI_STATUS_RUNAWAY HP < 0 ");
            } else {
                EDScript.SetHP(-1);
                EnemyAI_Base.gameControl.eraseEnemy(gameObject);
                UnityEngine.Object.Destroy(gameObject);
            }
        } else if (num == AI_STATUS_FLASH) if (aiAnimation.getCurrentAction() == aiAnimation.getFlashedAction() && !(flashTime >= 1)) animation.CrossFade(aiAnimation.getState(aiAnimation.getFlashResumeAction()));
    }
    public override void setFlashTime(float time) {
        base.setFlashTime(time);
    }
    public override void updateFlashStatus() {
        base.updateFlashStatus();
        if (isFlashed) {
            // Only the wait and attack phases can be interrupted, and only once, while preStatus
            // is -1. An interrupted attack round still counts toward ATTACK_COUNT, and its bullet
            // path is stopped.
            if (preStatus == -1) if (ai_status == AI_STATUS_WAIT_ATTACK || ai_status == AI_STATUS_ATTACK) {
                if (preStatus == -1) preStatus = ai_status;
                if (preAction == -1) preAction = aiAnimation.getCurrentAction();
                if (ai_status == AI_STATUS_ATTACK) {
                    attackHandler = false;
                    resetActionData();
                    attackCount++;
                    if (EEDScript) EEDScript.StopBulletPath();
                }
                ai_status = AI_STATUS_FLASH;
            }
            // isFlashedReset restarts the flashed animation when a new flash arrives during an
            // existing one.
            if (preStatus != -1 && isFlashedReset) {
                isFlashedReset = false;
                animation.CrossFade(aiAnimation.getState(aiAnimation.getFlashedAction()));
            }
        } else {
            // When the base call has cleared isFlashed, the enemy returns to the saved status and
            // animation.
            if (preStatus != -1) ai_status = preStatus;
            if (preAction != -1) animation.CrossFade(aiAnimation.getState(preAction));
        }
    }
    public override bool Stop() {
        // During the wait or attack phase, Stop restarts the wait timer and returns true. The
        // index and round count are kept. In any other state nothing changes.
        if (ai_status == AI_STATUS_WAIT_ATTACK || ai_status == AI_STATUS_ATTACK) {
            ai_status = AI_STATUS_WAIT_ATTACK;
            action_totaltime = 0;
            return true;
        }
        return false;
    }
}
