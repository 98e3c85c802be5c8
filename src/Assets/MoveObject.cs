/*
 * Moves a rigidbody along its transform's right axis. SetMove sets a velocity of right times
 * speed. While isMove is set, FixedUpdate pushes with impulses until the x velocity reaches Speed,
 * then pins it.
 */
using UnityEngine;

using System;

[Serializable]
public class MoveObject : MonoBehaviour
{
	public float Speed;
	public bool isMove;
	
	public Vector3 Direction;
	
	public virtual void  SetMove(float speed)
	{
		this.Speed = speed;
		this.isMove = true;
		
		this.Direction = transform.right * this.Speed;
		this.transform.rigidbody.velocity = this.Direction;
	}
	
	public virtual void  Stop()
	{
		this.isMove = false;
	}
	
	public virtual void  FixedUpdate()
	{
		// Stop clears this flag and leaves the current velocity as it is; a Speed of 0 applies
		// nothing.
		if(isMove)
		{
			if(Speed > 0)	//N, RU, R, RD, D
			{
				if(this.transform.rigidbody.velocity.x < Speed)
					this.transform.rigidbody.AddForce(this.Direction, ForceMode.Impulse);
				else
					this.transform.rigidbody.velocity = this.Direction;
			}
			else if(Speed < 0)	//LD, L, LU
			{
				if(this.transform.rigidbody.velocity.x > Speed)
					this.transform.rigidbody.AddForce(this.Direction, ForceMode.Impulse);
				else
					this.transform.rigidbody.velocity = this.Direction;
			}
		}
	}
	
}
