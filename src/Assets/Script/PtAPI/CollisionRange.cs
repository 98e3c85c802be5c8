/*
 * Removes whatever collides with this zone. Linked bodies are broken up first. When a
 * SmallGameControl is found, an object with OutDestroy is reported once, as killed or erased
 * according to RangeKind, and removed after TimeToDestory seconds; any other object goes at once.
 */
using UnityEngine;

[System.Serializable]
public class CollisionRange : MonoBehaviour {
	
	public RANGE_KIND RangeKind;  // 成功 或 失敗 
	
	// 拿drop掉落物目前的生命時間，移除自己
	public float TimeToDestory;
	
	SmallGameControl smallGameControl;
	
	
	// Use this for initialization
	public CollisionRange () {
		TimeToDestory = 3.0f;// 自己停留3秒，才停止
	}
	
	public void Start () {
		// Needs an object tagged Player; without a SmallGameControl under it, every hit object is
		// destroyed at once.
		GameObject camera = GameObject.FindWithTag("Player");
        smallGameControl = (SmallGameControl)camera.GetComponentInChildren( typeof(SmallGameControl) );
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void OnCollisionEnter(Collision otherThing) {
		
		ObjectCancelLink objLinkScript = (ObjectCancelLink)otherThing.transform.root.GetComponent("ObjectCancelLink");
		if(objLinkScript!=null){
			// 如果此物有鍊結的話，移除鍊結去除所有的rigidbody與上層關係
			Transform[] objChilds = otherThing.transform.root.gameObject.GetComponentsInChildren<Transform>();
			int x=0;
			for(x=0; x<objChilds.Length; x++){
				if(objChilds[x].rigidbody!=null){
					objChilds[x].rigidbody.freezeRotation = false;// 解開rigidbody freezeRotation
					objChilds[x].rigidbody.constraints = RigidbodyConstraints.None;// 清除constraints
					objChilds[x].parent = null;// 將link去除
				}
			}
			// 確定子物件與rigidbody都去除干擾之後，將自己移除遊戲
			Destroy(otherThing.gameObject.transform.root.gameObject);
		}
		
		// 判斷是否有結束遊戲
		if(smallGameControl!=null){
			// 如果有
			OutDestroy outDs = 
				(OutDestroy)otherThing.transform.root.GetComponent(typeof(OutDestroy));
			if(outDs!=null){
				// 經過timeToDestory秒之後，移除怪物
				Destroy(otherThing.transform.root.gameObject,TimeToDestory);
				// 如果已經去主堡就不再計算
				if(!outDs.GetDeadState()){
					// 決定是否將敵人踢除
					if(RangeKind==RANGE_KIND.SUCCESS){
						if(otherThing.gameObject.layer != LayerMask.NameToLayer("Weapon")){
							smallGameControl.killEnemy(otherThing.transform.root.gameObject);
						}
					}else{
						if(otherThing.gameObject.layer != LayerMask.NameToLayer("Weapon")){
							smallGameControl.eraseEnemy(otherThing.transform.root.gameObject);
						}
					}
					// The object is marked dead even when the hit came from the Weapon layer and
					// nothing was reported, so later hits on the same root never report it.
					outDs.SetDeadState(true);
				}
			}else{
				// 移除掉落物
				Destroy(otherThing.transform.root.gameObject);
			}
		}else{
			// 移除掉落物
			Destroy(otherThing.transform.root.gameObject);
		}
	}
}
