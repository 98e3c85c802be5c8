/*
 * Copies the target's position to this object every frame and, when asked, its rotation or its
 * forward direction too.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;

[System.Serializable]
public class FollowTransform : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform targetTransform;
    public bool faceForward;
    public bool targetRotation;
    private UnityEngine.Transform thisTransform;
    public virtual void Start()
    {
        thisTransform = this.transform;
    }
    public virtual void Update()
    {
        thisTransform.position = targetTransform.position;
        // targetRotation takes precedence; faceForward only aligns the forward axis when full
        // rotation copying is off.
        if (targetRotation)
        {
            thisTransform.rotation = targetTransform.rotation;
        }
        else if (faceForward)
        {
            thisTransform.forward = targetTransform.forward;
        }
    }
    public virtual void Main()
    {
    }
}
