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


// A spawn point of small game 2: throws the objects of each wave (TroopsFData[wave].ObjectIdx, one every TimeOut
// seconds) with ForcePower, their fall slowed by Resistance (FallResistance), and reports to SmallGameControl2.
public class TroopsF : TroopsPointBase {

    public TroopsFStruct[] TroopsFData;

    protected SmallGameControl2 smallGameControl;
	// objects of the current wave still to throw
	private int ThrowLeft;

    // a wave past this point's data throws nothing (GetWaveObjectNumber counts none for it)
    public override void SetWave(int wave){
        // A wave out of range leaves WaveCnt and TimeToOut unchanged, and GetCanNextWave is true
        // at once.
        if (wave >= TroopsFData.Length){
            ThrowLeft = 0;
            return;
        }
        WaveCnt = wave;
        ThrowLeft = TroopsFData[WaveCnt].ObjectIdx.Length;
        TimeToOut = TroopsFData[WaveCnt].TimeOut;
        TimeToOutCnt = 0;
	}

	// the wave's objects are all thrown
	public override bool GetCanNextWave(){
        return ThrowLeft <= 0;
	}

	public override int GetWaveNumber(){
        return TroopsFData.Length;
	}

	public override int GetWaveObjectNumber(int idx){
        return TroopsFData[idx].ObjectIdx.Length;
	}

	public override void Awake () {
        base.Awake();
	    GameObject player=GameObject.FindWithTag("Player");
        smallGameControl = (SmallGameControl2)player.GetComponentInChildren(typeof(SmallGameControl2));
	}

    public override void Update () {
        // Nothing is thrown until SetPlayState is called, because SetWave does not change State.
        if (State != STATE.Play || GetCanNextWave())
            return;
        TimeToOutCnt += Time.deltaTime;
        // The counter starts at 0 in SetWave, so the first throw waits a full TimeToOut.
        if (TimeToOutCnt <= TimeToOut)
            return;
        TimeToOutCnt = 0;
        TroopsFStruct data = TroopsFData[WaveCnt];
        // The index is Length minus ThrowLeft, then ThrowLeft decrements: with 3 objects it reads
        // 0, 1, 2, in order.
        GameObject newOb = (GameObject)Instantiate(AllGameObject[data.ObjectIdx[data.ObjectIdx.Length - ThrowLeft--]], transform.position, transform.rotation);
        // Every prefab listed must have a rigidbody.
        newOb.rigidbody.AddForce(data.ForcePower, ForceMode.Impulse);
        FallResistance resistance = (FallResistance)newOb.GetComponent(typeof(FallResistance));
        if (resistance != null)
            resistance.SetResistance(data.Resistance);
        smallGameControl.subLeftEnemyCount(1);
	}
}
