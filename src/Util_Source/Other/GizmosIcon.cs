/*
 * In the editor, draws the icon named IconName at this object's position, and skips drawing when
 * the name is empty.
 */
using UnityEngine;

[System.Serializable]
public class GizmosIcon : MonoBehaviour {
	public string IconName;
	public GizmosIcon () {
	}
	
	public void OnDrawGizmos(){
		// 是否有設定檔名
		if(IconName!=string.Empty)
			Gizmos.DrawIcon(transform.position,IconName);	
	}

}
