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
        if (!(bool)((UnityEngine.Object)targetTransform))
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogError((object)"FollowShadow Start() : need to attach the targetTransform");
            }
        }
        else if (ConstInstance.getEffectLevel() == Effect_Level.High)
        {
            thisTransform = ((UnityEngine.Component)this).transform;
            thisTransform.parent = (UnityEngine.Transform)null;
            ((UnityEngine.Object)thisTransform).name = ScriptBoo.op_Addition(((UnityEngine.Object)targetTransform).name, "_shadow");
        }
        else
        {
            targetTransform = null;
        }
    }
    public virtual void Update()
    {
        if (!(bool)((UnityEngine.Object)targetTransform))
        {
            UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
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
