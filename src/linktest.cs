/*
 * Logs the name of each object whose collision with this object begins or ends.
 */
using UnityEngine;

/// @class linktest
/// @brief 碰撞測試，輸出碰撞物件名稱
/// @date		2012/08/18

public class linktest : MonoBehaviour 
{
    void Update () 
    {
    }
    void OnCollisionEnter(Collision otherThing) {
	     Debug.Log("OnCollisionEnter - name:"+otherThing.transform.name);
    }
    void OnCollisionExit(Collision otherThing) {
	     Debug.Log("OnCollisionExit - name:"+otherThing.transform.name);
    }   
}
