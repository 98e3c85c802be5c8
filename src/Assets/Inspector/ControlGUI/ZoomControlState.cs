/*
 * Declares six named states, numbered zero to five in declaration order.
 */
using UnityEngine;

public enum ZoomControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
