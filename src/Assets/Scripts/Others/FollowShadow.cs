/*
 * Keeps a shadow object on the ground under a target, matching the target's x and z at a fixed
 * height of 0.01. Start detaches and renames the shadow only when the effect level is High.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;
using UnityScript.Lang;

[System.Serializable]
public class FollowShadow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform targetTransform;
    private UnityEngine.Transform thisTransform;
    public virtual void Start()
    {
        if (!(bool)targetTransform)
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogError("FollowShadow Start() : need to attach the targetTransform");
            }
        }
        else if (ConstInstance.getEffectLevel() == Effect_Level.High)
        {
            thisTransform = this.transform;
            thisTransform.parent = null;
            thisTransform.name = ScriptBoo.op_Addition(targetTransform.name, "_shadow");
        }
        else
        {
            // Clearing the target below High effect level, or having no target at all, makes the
            // next Update destroy the shadow. A destroyed target also counts as missing, because
            // Unity objects test false once destroyed.
            targetTransform = null;
        }
    }
    public virtual void Update()
    {
        if (!(bool)targetTransform)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            thisTransform.position = new UnityEngine.Vector3(targetTransform.position.x, 0.01f, targetTransform.position.z);
        }
    }
    public virtual void Main()
    {
    }
}
