/*
 * Control scheme choice, relative or touch, stored as 0 or 1.
 */
using System;


//handle_update_NGUI_Control.cs

[Serializable]
public enum Game_Control{
	Relative = 0,
	Touch = 1,
}
