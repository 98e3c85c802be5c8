/*
 * Option handler control kinds, numbered 0 to 7 across both pages.
 */
using System;


//查 GameOptionHandler.cs 知

[Serializable]
public enum GOH_KIND{
		Page=0,
		Quit=1,
		Page1Action=2,
		Page1Sensitivity=3,
		Page1Shake=4,
		Page2Sound=5,
		Page2Music=6,
		Page2Effect=7
}
