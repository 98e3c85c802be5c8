/*
 * Drives a legacy Animation component for an AI character by mapping integer action indices to
 * state names, where each action takes two adjacent slots chosen by facing. Awake records every
 * state name in the component's enumeration order and then calls the setOnceState and setLoopState
 * hooks, which subclasses override to fill the index arrays. Start needs onceStates to be set by
 * then. Callers set the move, idle and dead base indices through the setters. Length and progress
 * checks all divide by the shared static animationSpeed.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAnimation_Base : MonoBehaviour
{
	public float            minimumRunSpeed = 1f;
	public UnityScript.Lang.Array               stateName = new UnityScript.Lang.Array();
	protected int               animationDirection;
	protected int[] onceStates;
	protected int[] loopStates;
	protected int    moveAction = 0;
	protected int    idleAction;
	protected int    deadAction;
	protected int flashedAction = 0;
	protected int flashResumeAction = 0;
	protected int currentAction;
	[NonSerialized] public static float crossFadeTime = 0.3f;
	[NonSerialized] public static float shortCrossFadeTime = 0.15f;
	[NonSerialized] public static float animationSpeed = 1.000f;
	protected bool isFixDirection = false;

	
	public virtual void setOnceState()
	{
	}
	
	
	public virtual void setLoopState()
	{
	}
	
	
	public virtual void Awake()
	{
		int i = 0;
		
		// Enumeration order fixes the integer index of each state, so subclass index constants
		// must match the order of clips on the component.
		foreach (AnimationState anim in animation) {
			stateName[i] = anim.name;
			i++;
			anim.speed = animationSpeed;
		}
		
		setOnceState();
		setLoopState();
	}
	
	
	public virtual void Start()
	{
		animation.wrapMode = WrapMode.Loop;
		
		for (int i = 0; i < onceStates.Length; i++)
		{
			// One-shot states clamp on their last frame instead of looping.
			animation[(string) stateName[onceStates[i]]].wrapMode = WrapMode.ClampForever;
		}
		
		animation.Stop();
	}
	
	
	public virtual int getDirection()
	{
		if (!isFixDirection) 
			animationDirection = (transform.eulerAngles.y < 0 || transform.eulerAngles.y >= 180) ? 0 : 1;
		return animationDirection;
	}
	
	
	public virtual void  fixDirection( bool @fixed)
	{
		isFixDirection = @fixed;
	}
	
	
	public virtual String getState( int index)
	{
		currentAction = index;
		// Adds the direction offset to the base action index, so a base of 2 resolves to slot 2 or
		// 3.
		return  (string) stateName[index + getDirection()];
	}
	
	public virtual float getLength( int index)
	{
		return animation[(string) stateName[index + getDirection()]].length / animationSpeed;
	}
	
	public virtual void setMoveAction( int action)
	{
		this.moveAction = action;
	}
	
	
	public virtual void setIdleAction( int action)
	{
		this.idleAction = action;
	}
	
	
	public virtual void setDeadAction( int action)
	{
		this.deadAction = action;
	}
	
	
	public virtual void setFlashedAction( int action)
	{
		this.flashedAction = action;
	}
	
	
	public virtual void setFlashResumeAction( int action)
	{
		this.flashResumeAction = action;
	}
	
	
	public virtual int getFlashedAction()
	{
		return this.flashedAction;
	}
	
	
	public virtual int getFlashResumeAction()
	{
		return this.flashResumeAction;
	}
	
	
	public virtual int getCurrentAction()
	{
		return this.currentAction;
	}
	
	
	public virtual void playDeath()
	{
		// Integer Random.Range excludes 2, so this picks deadAction or deadAction + 1 and ignores
		// facing.
		animation.clip = animation[(string) stateName[ (deadAction + UnityEngine.Random.Range(0, 2))]].clip;
		animation.CrossFade(animation.clip.name);
	}
	
	public virtual void CrossFadeDeath( float crossFadeTime)
	{
		animation.clip = animation[(string) stateName[ (deadAction + UnityEngine.Random.Range( 0, 2))]].clip;
		animation.CrossFade(animation.clip.name, crossFadeTime);
	}
	
	
	public virtual bool isPlaying()
	{
		// Compares raw clip time with length scaled by animationSpeed. At speed 1, a 2 s clip
		// counts as playing while time < 2.
		return animation[animation.clip.name].time < (animation[animation.clip.name].length / animationSpeed);
	}
	
	
	public virtual bool isPlaying( float extendTime)
	{
		return animation[animation.clip.name].time < ((animation[animation.clip.name].length + extendTime) / animationSpeed);
	}
	
	
	public virtual bool isCrossFading( float passTime, float crossFadeTime)
	{
		// Within the fade window the clip time is held at 0, so the new state reads as playing
		// until the fade ends.
		if (passTime <= (crossFadeTime / animationSpeed))
			animation[animation.clip.name].time = 0;
		return animation[animation.clip.name].time < (animation[animation.clip.name].length / animationSpeed);
	}
	
	
	public virtual bool isCrossFading( float passTime, float crossFadeTime, float extendTime)
	{
		if (passTime <= (crossFadeTime / animationSpeed))
			animation[animation.clip.name].time = 0;
		return animation[animation.clip.name].time < ((animation[animation.clip.name].length + extendTime) / animationSpeed);
	}
	
	
	public virtual void SetSpeed( float speed)
	{
		// A speed equal to minimumRunSpeed falls to the idle pair.
		if (speed > minimumRunSpeed)
			animation.CrossFade((string) stateName[moveAction + getDirection()]);
		else
			animation.CrossFade((string) stateName[idleAction + getDirection()]);
		
		return;
	}
}
