/*
 * Sets the playback speed of the target Animation's default clip once, at Start, to the speed
 * field; later changes to speed have no effect.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;

[System.Serializable]
public class AnimationSpeed : UnityEngine.MonoBehaviour
{
    public UnityEngine.Animation animationTarget;
    public float speed = (float)1;
    public virtual void Start()
    {
        animationTarget[animationTarget.clip.name].speed = speed;
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
