/*
 * When the bomb dies or is hit, it spawns BoomObject at its own position and rotation if
 * OpenBombEffect is set, hands bombDamage and bombRadius to any Boom_Remover on the copy, and
 * registers the copy with BombEffectAmountManager. Then it destroys itself.
 */
using UnityEngine;

// 要被摧毀導火線物品        */// 火炸彈。黏性炸彈。
[System.Serializable]
public class ObjectBomb : RemoverBase {
	public GameObject BoomObject; // 爆炸物件
	
	public float bombDamage; // 炸彈傷害基礎值
	public float bombRadius; // 炸彈半徑
	
	// 關掉爆炸動畫
	public bool OpenBombEffect;
	
	public ObjectBomb () {
		bombDamage = 100;
		bombRadius = 3.5f;
		OpenBombEffect = true;
	}
	
	public override void SetbombDamage(float damages){
		bombDamage = damages;
	}
	
	public override void SetbombRadius(float rad){
		bombRadius = rad;	
	}
	
	public override void Dead(){
		if(OpenBombEffect){			
			// 產生爆炸
			GameObject BoomObj = (GameObject)Instantiate( 	BoomObject,
													  transform.position, 
													  transform.rotation );
			// 設定傷害力與半徑
			if(BoomObj!=null){
				Boom_Remover BoomScript = (Boom_Remover)BoomObj.GetComponent("Boom_Remover");
				// 設定傷害力
				if(BoomScript!=null){
					BoomScript.SetbombDamage(bombDamage);
					BoomScript.SetbombRadius(bombRadius);
				}
				
			}
			// 加入爆炸管理員
			BombEffectAmountManager.Add(BoomObj);
		}		
		// Runs whether or not the effect was spawned.
		Destroy(gameObject);
	}
	
	public override void HitDead(){
		Dead();	
	}
}
