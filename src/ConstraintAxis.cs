using System;


//查 UIConstraint 知

[Serializable]
public enum ConstraintAxis{
	/// <summary>
	/// Implicit values: X is 0, Y is 1, Z is 2. Inserting a member shifts them.
	/// </summary>
	X
	,Y
	,Z
}
