/*
 * Moves an enemy along a waypoint chain, either on the ground or flying. At each stop it runs a
 * timed loop of actions, and when the chain ends it removes itself. Update is a state machine over
 * ai_status (INIT, FORWARD, NORMAL_ACTION, RUNAWAY, with FLASH as an interruption), reading its
 * settings from temp_data. The action loop uses the same cursor fields as its reset method, and
 * flashing can interrupt only the action loop.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAI_Pathing : EnemyAI_Base {
    /// <summary>
    /// Overwritten in Start from the table, so any value set in the inspector is replaced.
    /// </summary>
    public bool isFly;
    [NonSerialized]
    public static int ITEM_ID_ACTION_MODE;
    private int action_index;
    private int action_status;
    private float action_time;
    private float action_totaltime;
    [NonSerialized]
    private static int AI_STATUS_INIT;
    private int ai_status;
    /// <summary>
    /// Ensures an action step fires its effect at most once.
    /// </summary>
    private bool effectHandler;
    private bool isInitDirection;
    private EnemyExtraDoing EEDScript;
    private EnemyDoing EDScript;
    public EnemyAI_Pathing() {
        ai_status = AI_STATUS_INIT;
    }
    [NonSerialized]
    public static int ITEM_ID_FORWARD_ACTION = 1;
    [NonSerialized]
    public static int ITEM_ID_FORWARD_SPEED = 2;
    [NonSerialized]
    public static int ITEM_ID_ACTION_TIME = 3;
    [NonSerialized]
    private static int AI_STATUS_CHECK_NEXT = 1;
    [NonSerialized]
    private static int AI_STATUS_FORWARD = 2;
    [NonSerialized]
    private static int AI_STATUS_NORMAL_ACTION = 3;
    [NonSerialized]
    private static int AI_STATUS_RUNAWAY = 5;
    [NonSerialized]
    private static int AI_STATUS_FLASH = 6;
    public override void Start() {
        base.Start();
        temp_data = (float[]) AI_Data.ToBuiltin(typeof(float));
        isFly = temp_data[ITEM_ID_ACTION_MODE] == 1;
        if (isFly) {
            // A flying enemy uses a wider stop range and starts at its current waypoint's
            // position.
            minumumStopRange = 1.2f;
            transform.position = curWayPoint.transform.position;
        }
        EEDScript = gameObject.GetComponent("EnemyExtraDoing") as EnemyExtraDoing;
        EDScript = gameObject.GetComponent("EnemyDoing") as EnemyDoing;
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
        effectHandler = false;
    }
    public override void Update() {
        if (isPaused) 
            return;
        if (isFlashed) 
            updateFlashStatus();
        int num = ai_status;
        if (num == AI_STATUS_INIT) {
            ai_status = AI_STATUS_FORWARD;
            PickNextWaypoint(true);
        } else if (num == AI_STATUS_FORWARD) {
            // Flying enemies use do3DMove, and ground enemies use doMove.
            if (isFly ? do3DMove(temp_data[ITEM_ID_FORWARD_SPEED]) : doMove(temp_data[ITEM_ID_FORWARD_SPEED])) {
                // On arrival, an ID of 0 from FindNextID means the chain has ended and the enemy
                // removes itself. Otherwise it stops facing forward and starts the action loop.
                if (EnemyWayPoint.FindNextID(enemyWayPointID, enemyWayPointStepID) == 0) ai_status = AI_STATUS_RUNAWAY;
                else {
                    ai_status = AI_STATUS_NORMAL_ACTION;
                    aiAnimation.fixDirection(true);
                    resetActionData();
                }
            }
            // Runs once, on the first moving frame, to give the extra-behaviour component its
            // facing and target.
            if (!isInitDirection) {
                isInitDirection = true;
                if (EEDScript) {
                    EEDScript.SetDirection(aiAnimation.getDirection());
                    EEDScript.AddDummyObject();
                    EEDScript.SetTarget(EnemyAI_Base.target);
                }
            }
        } else if (num == AI_STATUS_NORMAL_ACTION) {
            // The loop continues while the accumulated time is at most ACTION_TIME. The comparison
            // is inclusive, so the loop can overrun by one frame.
            if (action_totaltime <= temp_data[ITEM_ID_ACTION_TIME]) {
                action_totaltime += Time.deltaTime;
                action_time += Time.deltaTime;
                if (action_index < AI_Attack_Wait_Action.length) {
                    switch (action_status) {
                        case 0: {
                            tempArray = (UnityScript.Lang.Array) AI_Attack_Wait_Action[action_index];
                            temp_wait_action = (float[]) tempArray.ToBuiltin(typeof(float));
                            // Repeating the previous animation uses a queued copy played at once
                            // so that the clip restarts.
                            if (action_index > 0 && last_action == temp_wait_action[0]) animation.CrossFadeQueued(aiAnimation.getState((int) temp_wait_action[0]), temp_wait_action[1], QueueMode.PlayNow);
                            else animation.CrossFade(aiAnimation.getState((int) temp_wait_action[0]), temp_wait_action[1]);
                            last_action = (int) temp_wait_action[0];
                            action_status++;
                        } break;
                        case 1: {
                            // A step is [animation id, fade, hold flag, effect time, weapon kind].
                            // The hold pins frame 0 during the scaled fade. An effect time above 0
                            // fires Attack once, with kind 2 calling Attack(0) and any other kind
                            // calling Attack(1).
                            if (temp_wait_action[2] == 1 && action_time <= temp_wait_action[1]/AIAnimation_Base.animationSpeed) animation[aiAnimation.getState((int) temp_wait_action[0])].time = 0;
                            else if (temp_wait_action[3] > 0 && !effectHandler && action_time >= temp_wait_action[3]) {
                                effectHandler = true;
                                if (EEDScript) {
                                    EEDScript.SetWeaponsKind((int) temp_wait_action[4]);
                                    EEDScript.Attack(temp_wait_action[4] == 2 ? 0 : 1);
                                }
                            } else if (action_time >= aiAnimation.getLength((int) temp_wait_action[0])) {
                                // When the clip has fully played, a reload adds an object back,
                                // and the cursor moves on and re-arms the effect.
                                if (temp_wait_action[0] == AIAnimation_Forward.ANIMATION_RELOAD && EEDScript) EEDScript.AddDummyObject();
                                action_index++;
                                action_status = 0;
                                action_time = 0;
                                effectHandler = false;
                            }
                        } break;
                    }
                } else {
                    // When the list runs out before the time does, it restarts from the first
                    // step. The total time is kept.
                    action_index = 0;
                    action_status = 0;
                    action_time = 0;
                    effectHandler = false;
                }
            } else {
                // When the time runs out, the enemy unlocks its facing and heads to the next
                // waypoint.
                ai_status = AI_STATUS_FORWARD;
                aiAnimation.fixDirection(false);
                PickNextWaypoint(false);
            }
        } else if (num == AI_STATUS_RUNAWAY) {
            // If HP is negative, the enemy only logs. Otherwise it sets HP to -1, unregisters and
            // destroys itself.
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
            // The first flash during the action loop saves the status and animation. Flashes
            // during movement do not change the status.
            if (preStatus == -1) if (ai_status == AI_STATUS_NORMAL_ACTION) {
                if (preStatus == -1) preStatus = ai_status;
                if (preAction == -1) preAction = aiAnimation.getCurrentAction();
                ai_status = AI_STATUS_FLASH;
            }
            if (preStatus != -1 && isFlashedReset) {
                isFlashedReset = false;
                animation.CrossFade(aiAnimation.getState(aiAnimation.getFlashedAction()));
            }
        } else {
            // Once the base call has cleared isFlashed, the enemy resumes the saved status and
            // animation.
            if (preStatus != -1) ai_status = preStatus;
            if (preAction != -1) animation.CrossFade(aiAnimation.getState(preAction));
        }
    }
}
