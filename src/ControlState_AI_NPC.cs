using System;


//查 EnemyInfoNPC.cs 知

[Serializable]
public enum ControlState_AI_NPC{
		/// <summary>
		/// Names match ControlStateNPC, but the values differ. WaitingForMovement is 0 here and 3
		/// there.
		/// </summary>
		WaitingForMovement
		,MovingCharacter
}
