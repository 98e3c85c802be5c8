/*
 * On Awake, it destroys its own GameObject together with every component on it.
 */
using UnityEngine;

[System.Serializable]
public class MyTapjoyEventHandler : TapjoyEventListener 
{
	
	public override void Awake()
	{
		GameObject.Destroy(this.gameObject);
	}
		
}
