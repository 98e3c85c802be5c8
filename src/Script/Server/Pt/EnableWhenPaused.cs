/*
 * Switches Time.timeScale between 0 and 1 every TimeToChange seconds of real time. DidPause lets a
 * caller enable or disable the target behaviour directly.
 */
using UnityEngine;

public class EnableWhenPaused : MonoBehaviour {
	public MonoBehaviour target;
	public bool TestPause;
	public float TimeToChange;
	
	private float slowTimeCnts;
	

    public void DidPause (bool pause){
    // Passing true enables the target and false disables it.
    target.enabled = pause;
}

public void Start () {
	// realtimeSinceStartup keeps advancing while timeScale is 0, so the timer still runs in the
	// paused phase.
	slowTimeCnts = Time.realtimeSinceStartup + TimeToChange;
}

public void Update () {
	// With TimeToChange 3, toggles happen at about 3, 6 and 9 real seconds.
	if (slowTimeCnts < Time.realtimeSinceStartup){
	slowTimeCnts = Time.realtimeSinceStartup + TimeToChange;
	TestPause = true;
	}
		
	
	
	
	
	// Setting TestPause from elsewhere forces an extra toggle on the next frame. The flag is
	// cleared so each request flips the scale only once.
	if (TestPause) 
	{
		if (Time.timeScale == 0) Time.timeScale = 1;
		else Time.timeScale = 0;
		
		TestPause = false;
	}
}

public void Main () {
	
}
}
