/*
 * Scrolls the material texture along x at Speed times VisualSpeed per second, and keeps a push
 * vector of Speed along the object's right axis.
 */
using UnityEngine;

[System.Serializable]
public class Conveyor : MonoBehaviour {
	
	public float Speed;// 產生的速度bullet牛頓公式，除以visualSpeed - 設定速度可到達的速度
	public float VisualSpeed;// 讓外圍輸輸入的速度單位可以換成很大
	
	private Vector3 Direction; // 物品搬運的方向
	private float CurrentScroll = 0.0f; // 當前的貼圖捲動量
	private float TextureSpeed; // 貼圖捲動速度
	
	//-------------
	//----TEST------
	//-------------	
	// 在test模式中修改speed值，此bool就會為真，則呼叫UpdateSpeed()即可
	public bool TestRefashSpeed; 
	
	
	public bool IsStartSlow;	// 開始tfirsttime是否啟動速度遞減
	/// <summary>
	/// With these defaults the texture scrolls about -2.67 units per second.
	/// </summary>
	public Conveyor () {
		Speed = -1.6f;
		VisualSpeed = 1.66667f;
	}
	
	public void Start () {
		UpdateSpeed();
	}
	
	//--------- add for 開關
	public void SetSpeed(float speed){
		Speed = speed;
		UpdateSpeed();
	}
	
	/// <summary>
	/// The derived values go stale when Speed changes, so changes must go through SetSpeed or the
	/// test flag; Direction also keeps the rotation the object had at this call.
	/// </summary>
	public void UpdateSpeed(){
		TextureSpeed = Speed * VisualSpeed;
		Direction = transform.right * Speed;
	}
	
	
	public void Update () {
		if(TestRefashSpeed){
			TestRefashSpeed = false;
			UpdateSpeed();
		}
		
		// 輸送帶貼圖捲動的速度
		CurrentScroll += Time.deltaTime * TextureSpeed;
		// 設定輸送帶上的貼圖
		renderer.material.mainTextureOffset = new Vector2(CurrentScroll,0.0f);
	}
	
	public void OnCollisionEnter(Collision otherThing) {
	}
	
	public void OnCollisionStay(Collision otherThing){
	}
}
