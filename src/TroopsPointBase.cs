/*
 * Base for wave spawn points. It holds the prefab list, the spawn timer, the current wave and a
 * Wait/Play/Stop state. Awake starts in Stop at wave 0, so a subclass only spawns after
 * SetPlayState or its own SetWave sets Play. The wave queries here return 0 or false unless
 * overridden.
 */
using UnityEngine;


public  class TroopsPointBase  : MonoBehaviour {

	
	
    public enum STATE
    {
		Wait = 0,
		Play = 1,
		Stop = 2
    }
	
	public	GameObject[]		AllGameObject;
	/// <summary>
	/// Seconds between spawns. TimeToOutCnt counts up toward it.
	/// </summary>
	protected  float			TimeToOut=3;
    protected	float			TimeToOutCnt;
	protected	int				WaveCnt ;
	protected	STATE			State ;

	// 推波
	virtual public void	SetPlayState(){ //依設定推波
       State = STATE.Play;
	}
	virtual public void	SetStopState(){ //停止推波
       State = STATE.Stop;
	}
    // 設定一波數量
    virtual public void  SetWave(int wave){
        if(Debug.isDebugBuild){    
    	    Debug.Log(" TroopsPointBase - wave: "+wave);
        }
    }
    // 關卡結束了嗎 true：還有波數false：沒有波數
	virtual public bool GetCanNextWave(){ 
       return false ;
	}
	
	//取得設定波刷物件數量 	
	virtual public int GetWaveNumber(){
        return 0;
	}

	
	//取得設定波刷物件數量 	
	virtual  public int GetWaveObjectNumber(int idx){
        return 0;
	}
    
	virtual public	void Awake () {
		State= STATE.Stop;
		WaveCnt = 0;
	}
	
	virtual public void Update (){
	}
	
	
	
}
