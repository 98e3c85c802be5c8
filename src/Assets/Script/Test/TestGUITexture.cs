/*
 * On Awake, logs the name of each GUITexture and then of each Transform found on this object and
 * its children, itself included.
 */
using UnityEngine;

[System.Serializable]
public class TestGUITexture : MonoBehaviour {
	
	public TestGUITexture () {
	}
	
	public void Awake(){
		GUITexture[] gs = GetComponentsInChildren<GUITexture>();
		for( int x=0; x<gs.Length; x++){
			Debug.Log("***GUI -name:" + gs[x].name);
		}
		
		Transform[] t = GetComponentsInChildren<Transform>();
		for( int x=0; x<t.Length; x++){
			Debug.Log("***Transform - name:" + t[x].name);
		}
	}
}
