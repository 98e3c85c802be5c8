/*
 * Runs a dead-body replacement object that removes itself after removeTime seconds. When
 * isForceDead is 1, it pushes every child Rigidbody with an explosion force. When it is 2, it
 * pushes each one backward and up. It also offsets the head's texture.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class EnemyDeadDoing : MonoBehaviour
{	
	public float forcePower;
	public float forceRadius;
	public Vector3 forcePosition;
	public int removeTime;
	public int isForceDead;
	public bool isSlowMotion;
	public float slowscale;
	public float slowTime;
	private float slowTimeCnts;
	public GameObject MySelfHeadObject;
	public EnemyDeadDoing() {
		forcePower = 10;
		forceRadius = 3.5f;
		removeTime = 5;
		slowscale = 0.1f;
		slowTime = 3f;
	}
	public virtual void Start() {
		Destroy(gameObject, removeTime);
		if(isForceDead > 0) {
			float fy = 0;
			// Mode 2 adds upward force of half the power: forcePower 10 gives (0, 5, -10).
			if(isForceDead == 2) fy = forcePower / 2;
			foreach (Rigidbody b in transform.GetComponentsInChildren<Rigidbody>()) {
				if(isForceDead == 1) {
					b.AddExplosionForce(forcePower, forcePosition, forceRadius, 3.0f);
				}else if(isForceDead == 2) {
					b.AddForceAtPosition(new Vector3(0, fy, -forcePower), forcePosition);
				}
			}
		}
		if(MySelfHeadObject != null) MySelfHeadObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
	}
	public virtual void Main() {
	}
}
