using UnityEngine;

/// <summary>
/// @Script Collision Range2
/// @Script碰撞到東西流程
/// @date		2012/06/27
/// @brief		碰撞到東西流程
/// @details	進行傜戲流程
/// @detail 功用：碰撞到東西流程
/// @detail 使用類型：類別
/// @detail 限制：必須掛在手部 右攻擊
/// @detail 參數：public
/// </summary>
public class CollisionRange2: MonoBehaviour
{
    public float                TimeToDestory = 0;
    private	SmallGameControl2	smallGameControl ;
	
	/// @class CollisionRange
	/// @brief 程式一開始的初始動作
	/// @detail 綁定SmallGameControl2
    void Start () {        
	    GameObject player=GameObject.FindWithTag("Player");
        // Start needs an object tagged "Player" in the scene.
        smallGameControl = (SmallGameControl2)player.GetComponentInChildren(typeof(SmallGameControl2));
    }
    void Update () {
    }
	
	
	/// @class CollisionRange
	/// @brief 碰撞時發生
	/// @param otherThing 碰撞到的目標
	/// @detail 碰撞目標為水果時，無敵水果殺死目前怪物，否則移除該水果；其他目標直接刪除
    void OnCollisionEnter (Collision otherThing){
        // Without a SmallGameControl2, whatever is hit is destroyed.
        if(smallGameControl != null){
			// 碰到水果
			if (otherThing.gameObject.layer ==  LayerMask.NameToLayer("Fruit")){
                // 刪除
                Fruit_Remover tmpscript =(Fruit_Remover)otherThing.transform.root.GetComponent(typeof(Fruit_Remover));			
			    // Every object on the Fruit layer needs a Fruit_Remover on its root object,
			    // because tmpscript is read without a check.
			    if (tmpscript.isGod){
	                smallGameControl.killCurrentEnemy();
	                Destroy(otherThing.transform.root.gameObject);
			    }
			    else{
			        // A normal fruit is erased from the control's list before it is destroyed.
			        smallGameControl.eraseEnemy(otherThing.transform.root.gameObject);
	                // 殺水果
                    Destroy(otherThing.transform.root.gameObject);
			    }
			}
			else{
	    	    // The whole root object is destroyed, not only the part that collided.
	    	    Destroy(otherThing.transform.root.gameObject);
			}
		}
		else{
	    	    Destroy(otherThing.transform.root.gameObject);
		}
	}
		
}
