/*
 * Plays a logo splash as a frame-by-frame animation on the attached GUITexture, then loads the
 * "Main" scene. Start shows the first image. Update moves to the next image every frameTime
 * seconds and waits pauseTime seconds after the last one.
 */
using UnityEngine;

[System.Serializable]
public class DisplayLogo : MonoBehaviour
{
    public Texture2D[] ImageGroup;
    public float frameTime = 0.1f;
    public float pauseTime = 2.0f;
    private float showTime;
    private int textureIdex;

    // Use this for initialization
    virtual public void Start () {
        refreshImage();
    }
	
    //動作中のゲームに対して、ロゴ画像を上書きする。
    virtual public void Update () {
        showTime += Time.deltaTime;
        if(textureIdex < ImageGroup.Length) {
        if(showTime >= frameTime){
            refreshImage();
            showTime = 0;
        }
        } else
        if(showTime >= pauseTime){
            loadMainMenu();
        }
    }
		
    virtual public void refreshImage(){
        guiTexture.texture = ImageGroup[textureIdex];
        textureIdex++;
    }

    virtual public void loadMainMenu(){
        Application.LoadLevel("Main");
    }
}
