/*
 * Moves a flying enemy along animated path prefabs. setPathData instantiates a path chosen by
 * EnemyFlyPath, and doMove copies the pose of a dummy transform inside that clone each frame until
 * the clone's animation stops. Update runs a state machine: fly in, play a wait list, run attack
 * cycles, then either fly another around path and repeat, or after enough rounds fly out and
 * remove itself. Tuning values come from temp_data by ITEM_ID index. The path clone is destroyed
 * whenever a new path is made and when the enemy is destroyed.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class EnemyAI_Fly : EnemyAI_Base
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

    public static int ITEM_ID_AROUND_COUNT = 6;

    public static int ITEM_ID_BACKWARD_ACTION = 7;

    public static int ITEM_ID_BACKWARD_SPEED = 8;

    private int action_index;

    private int action_status;

    private float action_time;

    private float action_totaltime;

    /// <summary>
    /// Current instance of the path prefab; it is replaced by each setPathData call.
    /// </summary>
    public GameObject clonePath;

    /// <summary>
    /// Child of clonePath whose animated position and rotation the enemy follows.
    /// </summary>
    public Transform pathDummyTransform;

    /// <summary>
    /// Only used when targetRotation is false.
    /// </summary>
    public bool faceForward;

    public bool targetRotation;

    private static int AI_STATUS_INIT;

    private static int AI_STATUS_MOVE_IN = 1;

    private static int AI_STATUS_WAIT_ATTACK = 2;

    private static int AI_STATUS_ATTACK = 3;

    private static int AI_STATUS_MOVE_AROUND = 4;

    private static int AI_STATUS_MOVE_OUT = 5;

    private static int AI_STATUS_RUNAWAY = 6;

    private int ai_status;

    private int attackCount;

    private bool attackHandler;

    private float attackTime;

    /// <summary>
    /// Finished attack rounds; never reset, so it counts toward AROUND_COUNT over the whole flight.
    /// </summary>
    private int aroundCount;

    public Animation animationTarget;

    /// <summary>
    /// Playback speed given to each new path animation.
    /// </summary>
    public float speed;

    private Transform thisTransform;

    /// <summary>
    /// Screen rectangle taken at construction and passed to EnemyFlyPath.FindNext.
    /// </summary>
    private Rect pathBound;

    /// <summary>
    /// Seconds before a path's end at which the enemy turns toward the target instead of copying
    /// the path rotation.
    /// </summary>
    public float autoRotationTime;

    /// <summary>
    /// Clip name used to read the path animation's current time in doMove.
    /// </summary>
    public string AnimationClipName;

    private EnemyExtraDoing EEDScript;

    private EnemyDoing EDScript;

    public EnemyAI_Fly()
    {
        ai_status = AI_STATUS_INIT;
        attackTime = 0.5f;
        faceForward = true;
        targetRotation = true;
        speed = 1;
        pathBound = new Rect(0, 0, Screen.width, Screen.height);
        autoRotationTime = 0.5f;
        AnimationClipName = "Take 001";
    }

    public override void Start()
    {
        base.Start();
        temp_data = (float[])AI_Data.ToBuiltin(typeof(float));
        thisTransform = transform;
        // The enemy starts on the current waypoint, and the move-in path is started from there.
        thisTransform.position = curWayPoint.transform.position;
        setPathData(EnemyFlyPath.PATH_TYPE_MOVE_IN);
        EEDScript = GetComponent("EnemyExtraDoing") as EnemyExtraDoing;
        EDScript = GetComponent("EnemyDoing") as EnemyDoing;
    }

    public override void setPathData(int type)
    {
        // Destroying first keeps one clone at a time. Moving the dummy onto the enemy makes each
        // new path start where the enemy already is.
        if (clonePath) Destroy(clonePath);
        object found = EnemyFlyPath.FindNext(type, thisTransform, pathBound);
        if (!(found is EnemyFlyPath)) found = Boo.Lang.Runtime.RuntimeServices.Coerce(found, typeof(EnemyFlyPath));
        var path = (EnemyFlyPath)found;
        clonePath = (GameObject)Instantiate(path.gameObject);
        pathDummyTransform = EnemyFlyPath.FindDummy(clonePath.transform);
        pathDummyTransform.position = thisTransform.position;
        animationTarget = clonePath.GetComponent<Animation>();
        animationTarget[animationTarget.clip.name].speed = speed;
        // WrapMode.Once lets the clip stop, which is how doMove detects the end of the path.
        animationTarget.wrapMode = WrapMode.Once;
        animationTarget.Play();
    }

    public override void resetActionData()
    {
        action_index = 0;
        action_status = 0;
        action_time = 0;
        action_totaltime = 0;
    }

    public override void Update()
    {
        if (isPaused) return;
        // States are chained with else-if, so a state change takes effect on the next frame.
        var status = ai_status;
        if (status == AI_STATUS_INIT)
        {
            GetComponent<Animation>().Play(aiAnimation.getState((int)temp_data[ITEM_ID_START_ACTION]));
            ai_status = AI_STATUS_MOVE_IN;
        }
        else if (status == AI_STATUS_MOVE_IN)
        {
            // Arrival here means the path clip has finished playing.
            if (doMove(temp_data[ITEM_ID_FORWARD_SPEED]))
            {
                ai_status = AI_STATUS_WAIT_ATTACK;
                resetActionData();
            }
        }
        else if (status == AI_STATUS_WAIT_ATTACK)
        {
            if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME])
            {
                resetActionData();
                // attackCount is cleared on entry, so every round runs the full ATTACK_COUNT
                // cycles.
                attackCount = 0;
                ai_status = AI_STATUS_ATTACK;
            }
            else
            {
                action_time += Time.deltaTime;
                action_totaltime += Time.deltaTime;
                // Entries are [animation id, fade time, hold flag]: step 0 starts the clip, step 1
                // waits for its length before moving on.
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
                        last_action = (int)temp_wait_action[0];
                        action_status += 1;
                    }
                    else if (step == 1)
                    {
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
        }
        else if (status == AI_STATUS_ATTACK)
        {
            // Attack entries are [animation id, fade time, hold flag, fire time, weapon kind,
            // damage flag]; the round lasts ATTACK_COUNT cycles of ATTACK_PERIOD seconds.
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
                    action_time += Time.deltaTime;
                    action_totaltime += Time.deltaTime;
                    if (action_index < AI_Attack_Action.length)
                    {
                        var step = action_status;
                        if (step == 0)
                        {
                            var entry = AI_Attack_Action[action_index];
                            if (!(entry is Array)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Array));
                            tempArray = (Array)entry;
                            temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
                            // A queued PlayNow crossfade restarts a long or repeated clip from its
                            // start instead of continuing the running state.
                            if (aiAnimation.getLength((int)temp_attack_action[0]) >= temp_data[ITEM_ID_ATTACK_PERIOD] || action_index > 0 && last_action == temp_attack_action[0])
                                GetComponent<Animation>().CrossFadeQueued(aiAnimation.getState((int)temp_attack_action[0]), temp_attack_action[1],
                                    QueueMode.PlayNow);
                            else
                                GetComponent<Animation>().CrossFade(aiAnimation.getState((int)temp_attack_action[0]), temp_attack_action[1]);
                            last_action = (int)temp_attack_action[0];
                            action_status += 1;
                        }
                        else if (step == 1)
                        {
                            if (temp_attack_action[2] == 1 && action_time <= temp_attack_action[1] / AIAnimation_Base.animationSpeed)
                                GetComponent<Animation>()[aiAnimation.getState((int)temp_attack_action[0])].time = 0;
                            else if (temp_attack_action[0] == AIAnimation_Forward.ANIMATION_ATTACK && !attackHandler &&
                                     action_time >= temp_attack_action[3])
                            {
                                // Fires once per entry when action_time passes the fire time;
                                // damage reaches the player only with damage flag 1.
                                attackHandler = true;
                                if (temp_attack_action[5] == 1)
                                    gameControl.applyDamage(EDScript.GetWeaponDamage());
                            }
                            else if (action_time >= aiAnimation.getLength((int)temp_attack_action[0]))
                            {
                                action_index += 1;
                                action_status = 0;
                                action_time = 0;
                                attackHandler = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // A finished round is counted before the next path is chosen.
                aroundCount += 1;
                ai_status = AI_STATUS_MOVE_AROUND;
            }
        }
        else if (status == AI_STATUS_MOVE_AROUND)
        {
            // With AROUND_COUNT 2, the first round leads to an around path and back to MOVE_IN,
            // and the second to the move-out path.
            if (!(aroundCount >= temp_data[ITEM_ID_AROUND_COUNT]))
            {
                setPathData(EnemyFlyPath.PATH_TYPE_MOVE_AROUND);
                ai_status = AI_STATUS_MOVE_IN;
            }
            else
            {
                setPathData(EnemyFlyPath.PATH_TYPE_MOVE_OUT);
                ai_status = AI_STATUS_MOVE_OUT;
            }
        }
        else if (status == AI_STATUS_MOVE_OUT)
        {
            if (doMove(temp_data[ITEM_ID_BACKWARD_SPEED]))
                ai_status = AI_STATUS_RUNAWAY;
        }
        else if (status == AI_STATUS_RUNAWAY)
        {
            // With HP already below zero the enemy stays; otherwise HP is set to -1 before it is
            // erased and destroyed.
            if (EDScript.GetHP() < 0)
            {
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.Log(name + "EnemyAI_FLY AI_STATUS_RUNAWAY HP < 0 ");
            }
            else
            {
                EDScript.SetHP(-1);
                gameControl.eraseEnemy(gameObject);
                Destroy(gameObject);
            }
        }
    }

    public override void RotateTowards(Vector3 position)
    {
        Vector3 direction = position - transform.position;
        // Targets closer than 0.1 are skipped, avoiding a look rotation from an almost zero
        // vector. Each frame the turn covers rotationSpeed * deltaTime of the remaining angle.
        if (!(direction.magnitude >= 0.1f)) return;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction),
            rotationSpeed * Time.deltaTime);
    }

    public override bool doMove(float speed)
    {
        // A stopped path clip means the movement is finished.
        if (!animationTarget.isPlaying)
            return true;

        thisTransform.position = pathDummyTransform.position;
        if (targetRotation)
        {
            // For a clip length of 3 and autoRotationTime 0.5, the enemy copies the path rotation
            // until time 2.5, then turns toward the target.
            if (animationTarget.clip.length - animationTarget[AnimationClipName].time < autoRotationTime)
                RotateTowards(target.position);
            else
                thisTransform.rotation = pathDummyTransform.rotation;
        }
        else if (faceForward) thisTransform.forward = pathDummyTransform.forward;

        return false;
    }

    public override void OnDestroy()
    {
        // The path clone is a separate scene object, so it is removed together with the enemy.
        if (clonePath) Destroy(clonePath);
    }
}
