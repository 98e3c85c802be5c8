using UnityEngine;

/// <summary>
/// @Script OutDestroy
/// @Script OutDestroy
/// @date		2012/06/28
/// @brief		離開埔抓區域行為
/// @details	<del>自殺</del>
/// 
/// </summary>
public class OutDestroy : MonoBehaviour
{
	
	private float	OutPosY				= -8.0f;
	
	/// @var	IsDead
	///	@brief	是否in/out
	private bool IsDead =false ;
	
	/// @var	OutTime
	///	@brief	多久後消失
	private float 	OutTime				= 20.0f;
	private float 	timePass;
	
	private Transform	thisTransform ;
	
	/// @var	smallGameControl
	///	@brief	指向SmallGameControl
	private SmallGameControl smallGameControl ;
		
    /// @class OutDestroy
    /// @brief 程式一開始的初始動作
	void Start (){
        thisTransform = transform;
        // 綁定SmallGameControl
        smallGameControl = (SmallGameControl)GameObject.FindWithTag("Player").GetComponentInChildren(typeof(SmallGameControl));
	}

	
    
    /// @fn	SetDeadState
    /// @brief 設定in/out
    /// @return 無
    /// @param isdead in/out
    /// 
	public void SetDeadState(bool isdead){
		IsDead =isdead;
	}
	
    /// @fn	GetDeadState
    /// @brief 取得in/out
    /// @return in/out
    /// @param 無
    /// 
	public bool GetDeadState(){
		return IsDead;
	}
	
    /// @class OutDestroy
    /// @brief 遊戲迴圈
    /// @detail 每個鎮都跑
    	
	void Update (){
        timePass += Time.deltaTime;
        
        // 移出區域
		if (thisTransform.position.y <= OutPosY || timePass >= OutTime){
			 // 不是武器
            if (!IsDead && transform.gameObject.layer !=  LayerMask.NameToLayer("Weapon"))
				smallGameControl.killEnemy(transform.root.gameObject);
			 // 消滅BANKUAI
			 Destroy(gameObject);
		}
	}
	
}
