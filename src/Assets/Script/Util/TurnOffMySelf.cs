/*
 * Passes its own transform to pt.TurnOffUnderTransform once, in Start.
 */
using UnityEngine;

[System.Serializable]
public class TurnOffMySelf : MonoBehaviour {


	public void Start () {
		// 藉由此函數將自己的tag隱藏
		pt.TurnOffUnderTransform(transform);
	}
}
