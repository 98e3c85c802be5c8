/*
 * Destroys its GameObject removeTime seconds after Start.
 */
using UnityEngine;

public class Coconut_Remover : MonoBehaviour {	
public int removeTime = 5;
	
	public void Start () {
	
	
    Destroy(gameObject, removeTime);
	}
	
	public void Main () {
	
	}
}
