/*
 * Loads sceneName, or scene index 1 when it is empty, once timeToChange seconds of real time have
 * passed since Start.
 */
using UnityEngine;


[System.Serializable]
public class TimeToChangeScene : MonoBehaviour {
	public float timeToChange = 1;
	private float timrToChangeCnt;
	
	// 要跳轉的檔名
	public string sceneName;
	
	public TimeToChangeScene () {
	}
	
	public void Awake(){
		
	}
	public void Start () {
		// Real time ignores Time.timeScale, so the scene still changes while the game is paused.
		timrToChangeCnt = Time.realtimeSinceStartup+timeToChange;
	}
	
	public void  Update () {
		if(timrToChangeCnt<Time.realtimeSinceStartup){
			if(sceneName==string.Empty){
				Application.LoadLevel(1);
			}else{
				// 讀取檔案
				Application.LoadLevel(sceneName);
			}
		}
	}
}
