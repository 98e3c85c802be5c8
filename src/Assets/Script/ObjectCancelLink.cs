/*
 * Holds a group of child rigidbodies together for a set time, then lets them go and removes the
 * holder. Awake optionally joins this object to each child rigidbody with its own FixedJoint, and
 * locks this object's rigidbody to Z and rotation. Update adds up frame time, and once
 * TimeToCancelLink is passed it frees each child rigidbody, unparents it and destroys this object.
 */
using UnityEngine;

/// <summary>
/// @Script Object Cancel Link 
/// @Script Object Cancel Link
/// @date		2012/10/183
/// @brief		取消物件群約束行為
/// @details	在幾秒後解除約束並且把物件刪除
/// 
/// </summary>
public class ObjectCancelLink : MonoBehaviour
{
    public float TimeToCancelLink = 3;
	private float TimeToOutCnt;
    public bool IsUseFixedJoint =false ;
		
    /// @class ObjectCancelLink
    /// @brief 程式一開始的初始動作
    
	void Awake () {
        TimeToOutCnt =0;
        if(IsUseFixedJoint){
    		Transform[] allChildren = GetComponentsInChildren<Transform>();
		    foreach (Transform child in allChildren){
                // GetComponentsInChildren also returns this object's own transform, so it is
                // skipped here.
                if(transform != child && child.rigidbody != null){
                    FixedJoint fj = (FixedJoint)transform.gameObject.AddComponent(typeof(FixedJoint));
                    fj.connectedBody = child.rigidbody;
                }
            }
        }
        if(transform.rigidbody != null){
            transform.rigidbody.constraints= RigidbodyConstraints.FreezePositionZ;
            transform.rigidbody.freezeRotation =true;
        }
	}
	
    /// @class ObjectCancelLink
    /// @brief 遊戲迴圈
    /// @detail 依設定之時間到時進行取消約束
    
	void Update () {
        TimeToOutCnt += Time.deltaTime;
		if (TimeToOutCnt <= TimeToCancelLink)
			return;
		
		Transform[] allChildren = GetComponentsInChildren<Transform>();
		foreach (Transform child in allChildren){
            if(child.rigidbody != null){
                child.rigidbody.freezeRotation =false;
                child.rigidbody.constraints =RigidbodyConstraints.None;
                // Unparenting first keeps the pieces alive, because destroying a GameObject also
                // destroys its children.
                child.parent =null ;
            }
        }
        Destroy(transform.gameObject);
	}
		
	
}
