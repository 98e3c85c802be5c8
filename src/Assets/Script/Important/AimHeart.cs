/*
 * Tracks how far a weapon's aim drifts from its target while firing. The setters, usually called
 * through SetAimData, fix the recoil, the accuracy and the bounding range. Each shot calls
 * GetDeviationPos, which adds pt.Rand and pt.RandCircle amounts to the offset kept in
 * DeviationAimPos, holds it inside AttackRangeRect through CheckRectRange, and restarts the hold
 * timer UpCnts. Update counts that timer down; once it reaches zero, Update pulls the offset back
 * to zero at RecoveryUnit per second and then clears the burst state.
 */
using UnityEngine;

[System.Serializable]
public class AimHeart : MonoBehaviour {
	public Vector2 PositionFixed; // 畫面位置固定
	public bool IsAWPGun;// 是不是是遠距離武器
	public float AWPZoom = 1.0f; // 遠距離武器瞄準距離
	public bool IsBursts;// 是不是散彈
	
	/// <summary>
	/// Seconds left before the offset starts drifting back; each shot sets it to RecoveryTime, and
	/// zero means recovery is running.
	/// </summary>
	private float UpCnts; // 是否啟動 回復系統計時器
	
	public Vector2 AimPos;	// 瞄準位置
	private Rect AimRectPos; // 瞄準位置(矩形)
	public Rect DeviationAimPos; // 瞄準瞄準偏移
	public float Recoil;// 武器後座力	
	private float RecoilNum; // 武器後座力
	public float AccuracyDeviation;// 武器準度率	
	private float AccuracyDeviationNum;// 武器準度計算值
	public Rect  AttackRangeRect = new Rect(-100,-100,100,100); // 瞄準攻擊範圍
	public float RecoveryUnit = 3.0f; // 後座力回復單位
	public float RecoveryTime; //  後座力回收系統
	[System.NonSerialized]
	public static float Recoil_Range_Item = 2.0f; // 調整武器後座力
	[System.NonSerialized]
	public static float Accuracy_Range_Item= 1.0f; // 調整偏移單位為X單位
	[System.NonSerialized]
	public static float AWP_Range_Item = 3.0f; // 調整高倍數值倍數
	public bool IsRecoil; // 是否處於回收期
	/// <summary>
	/// Counts the shots of the current burst; it is cleared when the hold time runs out or when the
	/// offset has returned to zero.
	/// </summary>
	private int FireCnt;// 計開槍次數
	/// <summary>
	/// Stays zero until CheckRectRange hits a side after the fifth shot; after that it pushes later
	/// shots away from that side.
	/// </summary>
	private int TrajectoryToDirection; // 子彈偏移方向 1=X+  -1=X-

	public void SetPositionFixed(Vector2 posfix) {		//---設定畫面位置固定 
		PositionFixed = posfix;
	}

	public void SetBursts(bool isbursts) {		//---設定是不是散彈槍
		IsBursts = isbursts;
	}

	public void SetAWPGun(bool Isawpgun) {		//---設定是不是遠距離武器
			IsAWPGun = Isawpgun;
	}
	
	public void SetAWPGun(float zoom) {		//---設定遠距離伸縮
		AWPZoom = zoom;
	}
	
	public void SetAimPos(Vector2 aimpos) { //---設定目標位置
		AimPos = aimpos;
		AimRectPos.x = aimpos.x;
		AimRectPos.y = aimpos.y;
	}
	
	public void ResetData() {	//begin---回復位置	
		UpCnts = 0;
		DeviationAimPos.x = 0;
		DeviationAimPos.y = 0;
		IsRecoil = false;
	}	

	public void SetRecoveryUnit(float recover) {			//end---回復位置
		RecoveryUnit = recover;
	}
	
	public void SetRecoveryTime(float recover) {			//end---回復位置
		RecoveryTime = recover;
	}
	
	public void SetRecoil (float recoil) { 			//---設定武器的後座力
		Recoil = recoil;
		RecoilNum = Recoil*Recoil_Range_Item;
	}
	
	public void SetAccuracyDeviation (float accuracy) {			//---設定武器的準度偏移單位
		AccuracyDeviation = accuracy;
		// The range reads IsAWPGun, so the weapon kind must be set before this call; SetAimData
		// keeps that order.
		AccuracyDeviationNum = AccuracyDeviation*Accuracy_Range_Item;
		// 先算出可以偏移的最大範圍
		AttackRangeRect = GetMaxAttackRange();
	}
	
	public void SetAimData (bool isawpgun, // 是不是遠距離武器
							bool isbursts, // 是不是散彈
							float recoils,  // 武器後座力
							float deviations, // 武器準度率
							Vector2 posfixed, // 畫面位置
							float recovery_unit, // 後座力回復單位
							object recovery_time)  { // 後座力回收系統
		// 設定 回復單位
		SetRecoveryUnit(recovery_unit);
		// 設定 回復時間
		SetRecoveryTime(System.Convert.ToSingle(recovery_time));
		// 設定 瞄準武器為遠距離
		SetAWPGun(isawpgun);
		// 設定 瞄準武器為散彈
		SetBursts(isbursts);
		// 設定 瞄準武器的後座力
		SetRecoil(recoils);
		// 設定 瞄準武器的準度偏移單位
		SetAccuracyDeviation(deviations);
		// 設定 畫面位置固定
		SetPositionFixed(posfixed);
	}

	
	public Vector2 GetDeviationPos() {				//---取得瞄準位置的偏移位置	
		Vector2 a = new Vector2(0.0f,0.0f);

		IsRecoil = true;			// 瞄準
		// A shot fired while the previous hold time is still running also gets the pt.RandCircle x
		// amount and a y reduction; the first shot of a burst skips both.
		if(UpCnts!=0){
			a = pt.RandCircle(RecoilNum+AccuracyDeviationNum);
			DeviationAimPos.x += a.x;
			DeviationAimPos.y -= pt.Rand(Recoil_Range_Item,(Recoil_Range_Item+RecoilNum));
		}
		DeviationAimPos.x += pt.Rand(-AccuracyDeviationNum,AccuracyDeviationNum);
		
		// From the sixth shot on, x drifts by multiples of RecoilNum in the sense held by
		// TrajectoryToDirection, which is reset to zero on exactly the sixth shot.
		if((FireCnt+=1)>5){	
			if(FireCnt==6) TrajectoryToDirection  = 0;

			if(TrajectoryToDirection>0) 		DeviationAimPos.x += pt.Rand(RecoilNum*2,RecoilNum*6);
			else if(TrajectoryToDirection<0) 	DeviationAimPos.x -= pt.Rand(RecoilNum*2,RecoilNum*6);
			else                             	DeviationAimPos.x += pt.Rand(-RecoilNum*4,RecoilNum*6);
			
			DeviationAimPos.y += pt.Rand(-RecoilNum,RecoilNum);
			DeviationAimPos.y += pt.Rand(-AccuracyDeviationNum,0);
		}else{
			DeviationAimPos.y += pt.Rand(-AccuracyDeviationNum,0);
		}

		a.x = DeviationAimPos.x;
		a.y = DeviationAimPos.y;
		// 取得可移動目標範圍
		a = CheckRectRange(AttackRangeRect,a);
		DeviationAimPos.x = a.x;
		DeviationAimPos.y = a.y;

		// With RecoveryTime 0 the hold never starts, so the next shot skips the extra kick and
		// Update begins pulling back at once.
		UpCnts = RecoveryTime;

		return new Vector2(DeviationAimPos.x,DeviationAimPos.y);
	}

	/// <summary>
	/// Contains covers only x to x+width, which for the range from GetMaxAttackRange is the
	/// negative side. The edge tests compare against width and height instead, so a point between
	/// zero and width comes back unchanged. A point past an edge is set near that edge, within a
	/// fifth of the width.
	/// </summary>
	public Vector2 CheckRectRange(Rect range,Vector2 pos2) {
		Vector2 rst =  pos2;
		if(range.Contains(pos2)) return rst;
		float r2 = (range.width/5);
		if(pos2.x>=range.width){ 
			rst.x = range.width+pt.Rand(-r2,r2); 
			if(FireCnt>5 && TrajectoryToDirection>=0) TrajectoryToDirection  = -1;
		}else
		if(pos2.x<=range.x) {
			rst.x = range.x+pt.Rand(-r2,r2); 
			if(FireCnt>5 && TrajectoryToDirection<=0) TrajectoryToDirection =  1;
		}

		if(pos2.y>=range.height) rst.y = range.height+pt.Rand(-r2,r2);
		else if(pos2.y<=range.y) rst.y = range.y+pt.Rand(-r2,r2);
	
		
		return rst;
	}
	
	/// <summary>
	/// Builds bounds that CheckRectRange reads as x..width and y..height, with half side
	/// Recoil*Recoil_Range_Item+AccuracyDeviationNum*Accuracy_Range_Item. For example, Recoil 1 and
	/// AccuracyDeviationNum 1 give -3 and 3; with IsAWPGun they give -9 and 9.
	/// </summary>
	public Rect GetMaxAttackRange () {
		Rect rst = new Rect(0,0,0,0);
		rst.x = -( Recoil * Recoil_Range_Item + (AccuracyDeviationNum * Accuracy_Range_Item) );
		if(IsAWPGun) rst.x *= AWP_Range_Item;
		rst.width = -(rst.x);
		
		rst.y = rst.x;
		rst.height = -(rst.y);
		
		return rst;
	}
	
	

	public void Update(){
		
		if(IsRecoil){
			
			// Moves each axis toward zero by RecoveryUnit per second and clamps it so it never
			// crosses zero. For example, x at 0.1 with RecoveryUnit 3 and a 0.05 s frame would
			// reach -0.05, so it is set to 0.
			if(UpCnts==0){
				
				// X
				if(DeviationAimPos.x>0){					
					DeviationAimPos.x -= (RecoveryUnit*Time.deltaTime);
					if(DeviationAimPos.x<0) DeviationAimPos.x = 0;
				}else if(DeviationAimPos.x<0){
					DeviationAimPos.x += (RecoveryUnit*Time.deltaTime);
					if(DeviationAimPos.x>0) DeviationAimPos.x = 0;
				}
				// Y
				if(DeviationAimPos.y>0){
					DeviationAimPos.y -= (RecoveryUnit*Time.deltaTime);
					if(DeviationAimPos.y<0) DeviationAimPos.y = 0;
				}else if(DeviationAimPos.y<0){
					DeviationAimPos.y += (RecoveryUnit*Time.deltaTime);
					if(DeviationAimPos.y>0) DeviationAimPos.y = 0;
				}
				
				//--- 回復到0之後，把值清為0
				if(DeviationAimPos.x==0 && DeviationAimPos.y==0) {
					// ResetData clears IsRecoil, so Update idles until the next shot.
					ResetData();	
					UpCnts = 0;
					FireCnt = 0;
					TrajectoryToDirection = 0; 
				}
				
			}else{

				if(IsAWPGun) {
					UpCnts -= Time.deltaTime;
				}	
				else {
					UpCnts -= Time.deltaTime;
				}
				// The hold is over: the burst count and the drift direction restart, but the
				// offset is kept and recovers on the following frames.
				if(UpCnts<0) {
					UpCnts = 0;
					FireCnt = 0;
					TrajectoryToDirection = 0; 
				}
				
			}
		}
	}
}
