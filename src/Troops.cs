/*
 * Wave spawner for small game 1 that uses SmallGameControl. SetWave picks a TroopsStruct, clamps
 * past-the-end waves to the last one, sets its spawn interval and conveyor animation speed, and
 * starts play. While playing, Update spawns one random prefab from the wave every TimeOut seconds
 * as long as the controller reports enemies left. After each spawn it subtracts from that count
 * the spawned OutDestroy parts that are not weapons. DataOut and DataIn turn TroopsData into a
 * text record and rebuild it from a float array in the same field order.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
/// <summary>
/// 群體出怪 - 使用 - Animation
/// </summary>

// 一波資料
public class TroopsStruct {
	/// <summary>
	/// Indices into AllGameObject. GetIdx picks one of them for each spawn.
	/// </summary>
	public	int[]		ObjectIdx;    
	public	float		TimeOut ;
	public 	float		ConveyorSpeed ;
	public	TroopsStruct(){
	TimeOut= 0;
    ConveyorSpeed = 0;
	}	
}


public class TroopsPoint  : TroopsPointBase {

    public TroopsStruct[] TroopsData;

    public GameObject   ConveyorObject;
    private Conveyor    ConveyorScript ;

    protected SmallGameControl smallGameControl;
    public Animation[] ConyerorAnimation;	
	// 推波
    public override  void SetWave(int wave){
        if(Debug.isDebugBuild){    
    	    Debug.Log(" TroopsPoint - wave: "+wave);
        }
        if (wave < TroopsData.Length){
            WaveCnt = wave;
            State = STATE.Play;
		    TimeToOut = TroopsData[WaveCnt].TimeOut;
            // Starting the counter at TimeToOut makes the first spawn happen on the first Update
            // with a positive deltaTime, not one interval later.
            TimeToOutCnt = TimeToOut;
            SetSpeed(TroopsData[WaveCnt].ConveyorSpeed);
        }
        else if (TroopsData.Length == 0){
            if(Debug.isDebugBuild){    
                Debug.Log( "SetWave error !  wave=" + wave + "   ,TroopsData.Length =" + TroopsData.Length);
            }
        }
        else{
// 超過戰數 => 設定最後一個
            WaveCnt = TroopsData.Length -1;
            State = STATE.Play;
		    TimeToOut = TroopsData[WaveCnt].TimeOut;
            TimeToOutCnt = TimeToOut;
            SetSpeed(TroopsData[WaveCnt].ConveyorSpeed);
        }
	}

    // 設定conveyor速度	
    public virtual void SetSpeed(float speed){
		for(int i = 0;i < ConyerorAnimation.Length;i++){
			// Every clip on every listed Animation gets the same speed.
			foreach (AnimationState state in ConyerorAnimation[i]){
            	state.speed =speed ;
			}
		}
	}

    // 取得OBJECT INDEX (隨機) 	
	public virtual int GetIdx(int wave){
        if( AllGameObject.Length > 0 && 
		    TroopsData[wave].ObjectIdx.Length > 0){
            // The value is checked against both array bounds below. A failed check or empty data
            // gives -1, and Update then spawns nothing.
            int idx=pt.Rand(0,TroopsData[wave].ObjectIdx.Length);
            if (idx < TroopsData[wave].ObjectIdx.Length){
                if(TroopsData[wave].ObjectIdx[idx] < AllGameObject.Length){
 	                return TroopsData[wave].ObjectIdx[idx];
                }
                else{
                    if(Debug.isDebugBuild){         
		                Debug.Log("Get Idx error !  TroopsData[ wave ].ObjectIdx[ idx ]="+TroopsData[wave].ObjectIdx[idx]);
                    }
                }
            }
            else{
                if(Debug.isDebugBuild){         
		            Debug.Log("Get Idx error !  idx="+idx);
                }
            }
        }
		return -1;	
	}
	
	
    /// @fn	DataOut
    /// @brief 將資料包裝成Hash表格
    /// @return 無
    /// @param HashTable
    /// 
    /// 包成Hash格式的資料
    public  virtual void DataOut(Hashtable ht){
        //數量 
        string retS =string.Empty + TroopsData.Length + ",";  

        // Each wave adds TimeOut, ConveyorSpeed, count and indices. One wave (TimeOut 2, speed
        // 1.5, indices 0 and 3) gives "1,\n2,1.5,  2,  0,3,".
        foreach (TroopsStruct wave in TroopsData) {
            //多久出波 
            retS += ("\n" + wave.TimeOut) + "," ;

            //傳送帶轉速			
            retS += wave.ConveyorSpeed + ",  " ;
            
            //波數量
            retS += wave.ObjectIdx.Length +",  " ;

            //每筆OBJECT INDEX			
            foreach(int idx in wave.ObjectIdx){
                retS += idx + ",";
            }
        }
        // Hashtable.Add throws if the table already has a DataOut key.
        ht.Add("DataOut", retS);
    }
	
    /// @fn	DataIn	
    /// @brief 將同服器傳回來的資料解開
    /// @return 無
    /// @param float array 數據
    /// 
	public virtual void DataIn(float[] datas){
		// The layout is the wave count, then for each wave TimeOut, ConveyorSpeed, n and n
		// indices. {1,2,1.5,2,0,3} rebuilds the wave shown in DataOut. Float indices are truncated
		// by the cast, and an empty array leaves TroopsData as it was.
		int Num=0;
	    if(datas.Length > 0){
			int TroopsNum =(int)datas[Num++];
		    TroopsData = new TroopsStruct  [TroopsNum];
		    for(int i=0;i < TroopsNum;i++){
			    TroopsStruct td = new TroopsStruct ();
                Debug.Log(" idx:"+i+"   ,TroopsData.Length: " + TroopsData.Length );
				//推波


				td.TimeOut=datas[Num++];
				td.ConveyorSpeed=datas[Num++];
				int tmpObjectIdxNum=(int)datas[Num++];
				//出怪條件設定筆數
				td.ObjectIdx =new int[tmpObjectIdxNum];
				for(int j=0;j < tmpObjectIdxNum;j++){
						td.ObjectIdx[j]=(int)datas[Num++];
				}
				TroopsData[i]=td;
				
			}
		}
	}
	
	
	public override	void Awake () {
        base.Awake();
		// 綁定SmallGameControl
        smallGameControl = (SmallGameControl)GameObject.FindWithTag("Player").GetComponentInChildren(typeof(SmallGameControl));
        if(smallGameControl == null){
            if(Debug.isDebugBuild){    
                Debug.LogError(" *SmallGameControl Script is Empty !");
            }
		}
        if (TroopsData.Length > 0){
		    // WaveCnt is 0 here, set by base.Awake.
		    TimeToOut=  TroopsData[WaveCnt].TimeOut;
            TimeToOutCnt = TimeToOut;
        }
        else{
            if(Debug.isDebugBuild){    
                Debug.LogError("* Troops Data is no data !!");
            }
    	}
        if (ConveyorObject != null)            
    	    ConveyorScript = (Conveyor)ConveyorObject.GetComponent(typeof(Conveyor));	   
	}
	
    /// @class TroopsPoint
    /// @brief 遊戲迴圈
    public override void Update () {
        if (State == STATE.Play){
            TimeToOutCnt += Time.deltaTime;
             // 時間到
		    if (TimeToOutCnt <= TimeToOut)
			    return;
            TimeToOutCnt=0;
             // 顯示smallGameControl
            int   iLeft =1;
            if (smallGameControl != null)
                iLeft =smallGameControl.GetLeftEnemyCount();
            if(iLeft > 0){	
                int idx=GetIdx(WaveCnt);	
                int outDestroyCount=0;
				// outDestroyCount stays 0 when no prefab was picked, so the subtraction below
				// changes nothing.
				if ( idx !=  -1){
                    GameObject newOb =null;
                    newOb = (GameObject)Instantiate (AllGameObject[idx]);
    			    // Only the position is moved to the spawn point. The prefab's own rotation is
    			    // kept.
    			    newOb.transform.position = transform.position;
    		        //檢查有無OutDestroy
    		        if (newOb != null){
    			        Transform[] allChildren = newOb.GetComponentsInChildren<Transform>();
    			        foreach (Transform child in allChildren){
                            // Weapon-layer parts are not counted against the enemies left.
                            if (child.gameObject.layer !=  LayerMask.NameToLayer("Weapon")){                            
                                OutDestroy outDestroy=(OutDestroy)child.gameObject.GetComponent("OutDestroy");
        				        if (outDestroy != null){
            				        outDestroyCount++;//加1筆
        				        }
		                    }
                        }
        			}
                }
			    //移除吃不到的
	            if (smallGameControl != null)
                   smallGameControl.subLeftEnemyCount(outDestroyCount);
	        }
		}
	}
}
