/*
 * Touch-control states for an NPC controller, numbered implicitly from 0.
 */
using System;


//查 EnemyInfoNPC.cs 知

[Serializable]
public enum ControlStateNPC{
		WaitingForFirstTouch
		,WaitingForSecondTouch
		,MovingCharacter
		,WaitingForMovement
		,ZoomingCamera
		,RotatingCamera
		,WaitingForNoFingers
}
