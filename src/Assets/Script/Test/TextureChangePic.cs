/*
 * Cycles the GUITexture through myTexture, one step each time more than timeToChangePic seconds
 * pass while it is enabled.
 */
using UnityEngine;

[System.Serializable]
public class TextureChangePic : MonoBehaviour {
	
	public Texture[] myTexture;
	public float timeToChangePic = 0.1f;
	public float timeToChangePicCnt = 0.0f;
	private int indexPic = 0;

	// Update is called once per frame
	public void Update () {
		if(guiTexture.enabled){
			timeToChangePicCnt += Time.deltaTime;
			if(timeToChangePicCnt>timeToChangePic){
				// The index advances before it is used, so myTexture[0] appears only after the
				// first wrap.
				timeToChangePicCnt =0;
				// 是否為最後一張
				if((indexPic+=1)>=myTexture.Length)
					indexPic = 0;
				// 設定顯示的圖形
				guiTexture.texture = myTexture[indexPic];
			}
		}
	}
}
