/*
 * When Pushwoosh is turned off, it destroys its whole GameObject immediately during Awake.
 */
using UnityEngine;
using Paladin;

[System.Serializable]
public class PushwooshCheck : MonoBehaviour 
{
	
	public virtual void Awake()
	{

	if( !ConstInstance.usePushwoosh) 
			DestroyImmediate(gameObject);
	}
}
