/*
 * Destroys its GameObject removeTime seconds after Start, five by default.
 */
using UnityEngine;


[System.Serializable]
public class RemoverMyObject : MonoBehaviour {
	
	public float removeTime;
	
	
	public RemoverMyObject () {
		removeTime = 5;
	}
	
	public void Start () {
		// removeTime秒以後將自己移除遊戲
		Destroy(gameObject,removeTime);
	}
}
