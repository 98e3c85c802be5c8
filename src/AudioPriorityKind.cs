/*
 * Audio priority levels with explicit values; 1 and 2 have no name.
 */
using System;


[Serializable]
public enum AudioPriorityKind{
	NORMAL=0
	,BOOM=3
	,FIRE=4
	,MAX=5
}
