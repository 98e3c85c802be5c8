/*
 * On wake, fades to black over 0.5 seconds while loading MainMenu.
 */
using UnityEngine;

[System.Serializable]
public class LoadMainMenu : MonoBehaviour {
	public void Awake (){
		LevelLoadFade.FadeAndLoadLevel("MainMenu", Color.black, 0.5f);
	}
	
	public void Update (){
	}
}
