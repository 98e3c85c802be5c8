using UnityEngine;

/// <summary>
/// @Script Fall Resistance
/// @Script落下阻力
/// @date		2012/7/3
/// @brief		掉下的阻力
/// @details	檢查阻力
/// @detail 功用：掉下的阻力
/// @detail 使用類型：類別
/// @detail 限制：迷路保可以用 需要有碰撞體跟rigidbody
/// @detail 參數：public
/// </summary>
public class FallResistance  : MonoBehaviour{
    public  float	Resistance;
    private bool	IsSetResistance =false;
    
    // 設定阻力	
    public void SetResistance(float num){
        Resistance =num; 
    }
        
    /// @class FallResistance
    /// @brief 程式一開始的初始動作
    /// @detail 檢查rigidbody
    void Awake () {
        if(transform.rigidbody == null){
            if(Debug.isDebugBuild){    
                Debug.LogError(" *Rigidbody is Empty!!");
            }
		}
	}

    /// @class FallResistance
    /// @brief 程式開始
    void Update () {
        // Drag is applied once, on the first Update rather than in Awake, so SetResistance called
        // right after Instantiate is still used; later calls change nothing.
        if(!IsSetResistance){
            IsSetResistance =true ;
            transform.rigidbody.drag =Resistance ;
        }
    }
}
