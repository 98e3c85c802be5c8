/*
 * A fruit in small game 2, found by SmallGameControl2 through the Player-tagged object in Awake. A
 * normal fruit killed through Dead spawns deadObject at its pose and passes it the bomb radius and
 * its current velocity. It then reports the kill, destroys its hierarchy and plays a sound on the
 * wreck. A god fruit only asks for a bonus update. Update removes the fruit once it drops to
 * OutPosY or lives removeTime seconds, then kills the current enemy.
 */
using UnityEngine;

/// <summary>
/// @Script Fruit Remover
/// @Script水果
/// @date		2012/06/27
/// @brief		水果
/// @details	設定水果的行為模式
/// @detail 功用：水果的行模
/// @detail 使用類型：類別
/// @detail 限制：掛在east midon至下一個爹為水果編輯
/// @detail 參數：none
/// </summary>
public class Fruit_Remover : RemoverBase{
	
    public float 		removeTime			= 10;
    public GameObject 	deadObject;
    public bool 		isGod				= false;
    private SmallGameControl2 gameControl;
    private float 		nowTime;
    private float 		Radius;
	
	private float		OutPosY				= -8.0f;
	
	
	
    // 設定爆炸半徑	
    public override void SetbombRadius(float rad){
        Radius = rad; 
    }
	
    private bool isDead = false;
	
    // 死掉方法
    public override void Dead() {
        // Repeated hits after the first kill return here, so no second wreck is spawned and the
        // kill is not reported twice.
        if(isDead) return;	
        if(!isGod)
        {
            isDead = true;
            
            // 爆炸物件
			GameObject newDead = (GameObject)Instantiate(deadObject, transform.position, transform.rotation);
            if (newDead != null ){
                Fruit_Dead tmpdead = (Fruit_Dead)newDead.GetComponent("Fruit_Dead");
                if (tmpdead != null){
                    // 設定外力
                    if(Radius != 0){
	                    tmpdead.SetbombRadius(Radius);
					}
                    // The wreck's pieces start with the fruit's velocity, so they keep moving the
                    // way the fruit was going.
                    tmpdead.SetOtherForce(transform.rigidbody.velocity);
                }
				
			}
            gameControl.killEnemy(transform.gameObject);
			DelMySelf();
            // Destroy is deferred to the end of the frame, so GetComponent still finds this
            // fruit's AudioDynamicObject for the sound.
            if (newDead)
                AddSoundToGameObject(newDead.transform);
            else
                AddSoundToGameObject(transform);
			}
        else
            gameControl.updateBonus(transform.gameObject);	
    }
	// 播放音效
    public void AddSoundToGameObject(Transform tf){
        AudioDynamicObject dynamic_obj = (AudioDynamicObject)GetComponent("AudioDynamicObject");
        if(dynamic_obj != null){
            dynamic_obj.PlaySound(tf,1);
        }
    }
	
    // 死掉方法
    public void DelMySelf() {
        // 滅掉物件
        if (transform.parent != null){
            // A child fruit removes its whole hierarchy from the root down, not just itself.
            Destroy(transform.root.gameObject);
		}
        else{
            Destroy(gameObject);
		}
    }
	
    // 撞到東西死掉
    public override void HitDead() {
	Dead();
    }
	
	/// @fn    Awake
	/// @brief 初始準備
	/// @comment SmallGameControl2
    void Awake () {
	    GameObject player=GameObject.FindWithTag("Player");
		gameControl = (SmallGameControl2)player.GetComponentInChildren(typeof(SmallGameControl2));
	}

    // 剛開始執行
    void Start () {
        nowTime = 0;
    }
	
	
	/// @fn    Update
	/// @brief 遊戲流程
	/// @comment 離開地面會死亡或時間到
    void Update () {
        nowTime += Time.deltaTime;
		// 離開地面
		if (transform.position.y <= OutPosY || nowTime >= removeTime){
            DelMySelf();
			gameControl.killCurrentEnemy();
		}	
    }
	
}
