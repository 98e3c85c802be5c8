/*
 * Keeps the first instance alive across scene loads and destroys the GameObject of each later one.
 */
using UnityEngine;

public class KeepGameObject : MonoBehaviour
{
	static public KeepGameObject instance;
	
	public void Awake()
	{
		if(instance)
			Destroy(this.gameObject);
		else {
			instance = this;
			DontDestroyOnLoad(this);
		}
	}
}
