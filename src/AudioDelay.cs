/*
 * Delay steps as integers, each 4410 above the last; MAX is ten times Ten.
 */
using System;


//等同于 AudioSet.AUDIO_DELAY_TIME
[Serializable]
public enum AudioDelay{
	Zero=0
	,One=4410
	,Two=8820
	,Three=13230
	,Four=17640
	,Five=22050
	,Six=26460
	,Seven=30870
	,Eigth=35280
	,Nine=39690
	,Ten=44100
	,MAX=441000	//AudioSet.AUDIO_DELAY_MAX	
}
