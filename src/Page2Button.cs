/*
 * Option page two buttons, normal or high effect quality.
 */
using System;


//Option.cs

[Serializable]
public enum Page2Button{
	Effect_Normal = 0,
	Effect_High
}
