/*
 * On Awake, sets every non-null entry of activeGameObject_android, together with all its children,
 * to the isActive state.
 */
using UnityEngine;

[System.Serializable]
public class SetGameObjectActive : MonoBehaviour {
	public GameObject[] activeGameObject;
	public GameObject[] activeGameObject_android;
	
	public bool isActive = true;
	
	public void Awake(){
		foreach( GameObject go in  activeGameObject_android){
			if(go){
				go.SetActiveRecursively(isActive);
			}
		}
	}
}
