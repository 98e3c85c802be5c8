using UnityEngine;
[System.Serializable]
/// <summary>
/// 群體出怪 - 使用 - Force
/// </summary>

// 一波資料
public class TroopsFStruct {
	public	int[]		ObjectIdx;    
	public	float		TimeOut ;
	public 	Vector3		ForcePower ;
	public  float		Resistance	 ;
	public	TroopsFStruct(){
	TimeOut= 0;
	Resistance = 0;
	}	
}
