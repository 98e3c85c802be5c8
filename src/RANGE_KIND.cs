/*
 * Failure or success result, with MAX as the count of two.
 */
using System;


[Serializable]
public enum RANGE_KIND{
	FAILURE=0,
	SUCCESS=1,
	MAX=2
}
