/*
 * Runs one wave-based level: Start sums the spawn counts of every TroopsPointBase under
 * ConveyorObject into WaveNumbers, and Update polls NextWave each unpaused frame while no stage
 * overlay exists. Enemy callbacks (subLeftEnemyCount, killEnemy, eraseEnemy) move the shared
 * counters LeftEnemyCount and currentEnemyCount, which decide when the next wave may start, and
 * refresh the GUI texts. Reaching exitCount erased enemies calls setGameOver, which starts a
 * real-time delay after which Update pauses the game and shows the result handler. setPause
 * freezes time, player input and every enemy tagged Tag_Enemy. Scene gravity is swapped in Awake
 * and restored in OnDestroy.
 */
using UnityEngine;
using Paladin;
using Paladin.Util;

[System.Serializable]
public class SmallGameControl2 : GameControlBase {

	public GUIText gui_leftCount;
	public GUIText gui_totalShot;
	public GUIText gui_totalHit;
	public GUIText gui_headShot;
	public GUIText gui_hitRate;
	
	public GUIText gui_currentEnemyCount;
	public GUIText gui_Wave;
	
	public GUIText gui_ShootDown;
	public GUIText gui_playerHP;
	
	/// <summary>
	/// Template for the floating "+bonus" text; it is kept inactive and cloned by updateBonus.
	/// </summary>
	public TextMesh gui_hitScore;
	public int bonusUnit = 100;
	public int bonusScore;
	
	public GameObject gamePauseObject;
	private SmallGamePauseHandler2 gamePauseHandler;
	
	public GameObject gameResultObject;
	private SmallGameResultHandler2 gameResultHandler;
	
	[System.Serializable]
	public enum GAME_RESULT {LEVEL_FAIL, LEVEL_CLEAR}
	
	public GUITexture[] menuTextures;
	private Paladin.GUI.CustomButton[] menuButtons;
	
	/// <summary>
	/// Enemies alive in the scene: subLeftEnemyCount raises it by cnt, and each kill or erase
	/// lowers it by one. After the first wave, NextWave waits until it is zero or below.
	/// </summary>
	private int currentEnemyCount;
	
	/// <summary>
	/// Enemies of the current wave still to be spawned, set from WaveNumbers when a wave starts.
	/// NextWave only proceeds when it is exactly 0.
	/// </summary>
	private int LeftEnemyCount;
	private int killEnemyCount;
	private int enemyExitCount;
	
	/// <summary>
	/// Index i holds the total spawn count of wave i summed over all troop points, filled in Start.
	/// </summary>
	[HideInInspector]
	public int[] WaveNumbers;
	
	/// <summary>
	/// Index of the next wave to start; once it reaches WaveNumbers.Length, the last wave is
	/// replayed.
	/// </summary>
	private int WaveNumCnt;
	/// <summary>
	/// Displayed wave number, which keeps counting while the last wave repeats.
	/// </summary>
	[HideInInspector]
	public int realWaveNumCnt;
	
	public GameObject ConveyorObject;
	
	/// <summary>
	/// Returned unchanged by GetEnemyToPlayerOffset.
	/// </summary>
	public float EnemyToPlayerOffset = 1f;
	
	private InputControl inputControl;
	/// <summary>
	/// Starts at (Effect_Level)(-1) so the first resetEffect call applies pool sizes unless the
	/// configured level also casts to -1.
	/// </summary>
	private Effect_Level effectLevel = (Effect_Level)(-1);
	
	/// <summary>
	/// Seconds, on the real-time clock, between setGameOver and the result screen.
	/// </summary>
	private float gameOverTimePeriod = 3.0f;		//--- effect time
	private int gameOverFrameCount;
	private float gameOverTimePass;
	
	private bool isGameOver;
	private GAME_RESULT gameResult;
	[HideInInspector]
	public string[] gameResultText = new string[2]{"LEVEL FAILED", "LEVLE CLEAR"};
	
	//--- player info
	private PlayerInfo playerInfo;
	
	//--- ShowStageLevel
	public Transform showStageLevelDummy;
	/// <summary>
	/// Index 0 is the intro overlay shown by Start and index 1 the end overlay shown by
	/// setGameOver.
	/// </summary>
	public GameObject[] showStageLevelObject;
	private GameObject myShowStageLevelObject;
	private bool isShowStageWord;
	
	//--- other
	public int exitCount = 10;
	public float waitNextWaveTime = 3.0f;
	private float waitNextWaveTimeCnt;
	
	/// <summary>
	/// Applied to Physics.gravity for this scene only.
	/// </summary>
	public Vector3 setGravity = new Vector3(0,-3,0);
	private Vector3 saveGravity;
	
	/// <summary>
	/// Replaces any current overlay and pauses aiming. While the overlay exists Update does not
	/// call NextWave, and once something else destroys it Update resumes aiming.
	/// </summary>
	public override void AddShowStageLevelObject(int idx) {
		if( idx >= showStageLevelObject.Length ) {
			if(Debug.isDebugBuild) Debug.LogError(" *GameControl - AddShowStageLevelObject - idx("+idx+") >= showStageLevelObject.Length("+showStageLevelObject.Length+")");
			return;
		}
		
		if( showStageLevelObject[idx] != null ) {
			if( myShowStageLevelObject != null ) Destroy(myShowStageLevelObject);
			myShowStageLevelObject = Instantiate(showStageLevelObject[idx], showStageLevelDummy.position, showStageLevelDummy.rotation) as GameObject;
			
			//--- if is show stage object, must set disable other object
			if( idx == 0 ) {
				// Deactivates the whole hierarchy, then reactivates only the root, so the children
				// stay off.
				myShowStageLevelObject.SetActiveRecursively(false);
				myShowStageLevelObject.SetActive(true);
			}
			
			inputControl.PauseAim();
			isShowStageWord = true;
		}
		else if(Debug.isDebugBuild) Debug.LogError(" *SmallGameControl - Start - showStageLevelObject is Empty !");
	}
	
	public override void Awake () {
		useGUILayout = false;
		
		//--- player info
		playerInfo = ConstInstance.getPlayerInfo();
		playerInfo.resetGameInfo();
		
		//--- effect Manager
		BombEffectAmountManager.Init(3);
		ObjectAmountManager.Init(3);
		BulletMarkManager.Init(20);
		EffectAmountManager.Init(3);
		ShellAmountManager.Init(20);
		
		//--- hitScore
		gui_hitScore.gameObject.SetActive(false);
		
		// Saved before overwriting because Physics.gravity is global, and OnDestroy puts it back.
		saveGravity = Physics.gravity;
		Physics.gravity = setGravity;
		
		if(Debug.isDebugBuild) Debug.Log( " SmallGameControl Awake" );
	}
	
	public override void Start () {
		base.Start();
		
		if(Debug.isDebugBuild) Debug.Log( "SmallGameControl Start()" );
		
		preAllocation();
		
		inputControl = GetComponent( typeof(InputControl) ) as InputControl;
		gamePauseHandler = gamePauseObject.GetComponent(typeof(SmallGamePauseHandler2)) as SmallGamePauseHandler2;
		
		// Shown and hidden once so each handler runs both paths and starts hidden.
		gamePauseHandler.showGamePause(true);
		gamePauseHandler.showGamePause(false);
		
		gameResultHandler = gameResultObject.GetComponent(typeof(SmallGameResultHandler2)) as SmallGameResultHandler2;
		
		gameResultHandler.showGameResult(true);
		gameResultHandler.showGameResult(false);
		
		//--- GUI
		menuButtons = new Paladin.GUI.CustomButton[menuTextures.Length];
		for(int i=0; i<menuTextures.Length; i++) menuButtons[i] = new Paladin.GUI.CustomButton( menuTextures[i] );
		
		//-- GUIText
		resetGUI();
		
		//-- Effect
		resetEffect();
		
		//-- ShowStageLevel
		AddShowStageLevelObject( 0 );
		
		//-- plus WaveNumber
		int WaveNumber;
		
		// Example from an empty array: point A with waves {3,4} and point B with {1,1,5} resize it
		// to length 3 and give {4,5,5}. Array.Resize keeps existing values and zero-fills the new
		// slots.
		foreach( TroopsPointBase point in ConveyorObject.GetComponentsInChildren<TroopsPointBase>() ) {
			WaveNumber = point.GetWaveNumber();
			if(WaveNumber > WaveNumbers.Length) System.Array.Resize(ref WaveNumbers, WaveNumber);
			
			for(int i=0; i<WaveNumber; i++) {
				WaveNumbers[i] += point.GetWaveObjectNumber(i);
			}
		}
	}
	
	public override void Update () {
		if( isPause ) return;
		
		if( myShowStageLevelObject == null) NextWave();
		
		if( isGameOver ) {
			//--- game over (time pass 3'0")
			if( Time.realtimeSinceStartup > ( gameOverTimePass + gameOverTimePeriod ) ) {
				// setPause sets isPause, so the early return above keeps this block from
				// repeating.
				setPause( true );
				
				gameResultHandler.showGameResult(true);
				gameResultHandler.checkUnlockPopUp();
				
				AnimatedCameraMask.SetBlackMask(false);
			}
		} else {
			// The exit key and any clicked menu texture both open the pause menu.
			if(Utility.onExit_check()) {
				showPauseMenu(true);
			} else {
				for(int i=0; i<menuTextures.Length; i++) {
					if( Utility.onButtonFocused_check(menuButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
						if( Utility.onButtonClicked_check(menuButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED) ) {
							showPauseMenu(true);
							return;
						}					
					}
				}
				
				//--- ShowStageLevel (isShowStageWord true)
				if( !isShowStageWord ) return;
				else {
					// The overlay has been destroyed elsewhere, so aiming paused by
					// AddShowStageLevelObject is resumed.
					if(myShowStageLevelObject == null) {
						isShowStageWord = false;
						inputControl.ResumeAim();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A wave starts only when no enemies are left to spawn, every troop point reports
	/// GetCanNextWave after being stopped, and, past the first wave, no enemy is alive and
	/// waitNextWaveTime has accumulated. Every gate that fails returns, so the check is repeated on
	/// the next frame.
	/// </summary>
	public override void NextWave() {
		int count = 0;
		
		if(WaveNumCnt < WaveNumbers.Length) {
			
			if(LeftEnemyCount == 0) {
				int totalCnt = 0;
				foreach( TroopsPointBase point in ConveyorObject.GetComponentsInChildren<TroopsPointBase>() ) {
					totalCnt++;
					point.SetStopState();
					if(point.GetCanNextWave()) count++;
				}
				
				if( count < totalCnt ) {
					return;
				}
				
				// The first wave skips the alive check and the delay.
				if(WaveNumCnt > 0) {
					if(currentEnemyCount > 0) {
						return;
					}
					else {
						//--- 因同波漏怪情形，故加跳波設定
						waitNextWaveTimeCnt += Time.deltaTime;
						// Time accumulates only on frames where all other gates pass; with
						// waitNextWaveTime 3 at 60 fps, that is about 180 such frames.
						if(waitNextWaveTimeCnt >= waitNextWaveTime) {}
						else return;
					}
				}
				
				// All points are switched to the new wave index and set playing.
				LeftEnemyCount = WaveNumbers[WaveNumCnt];
				
				foreach( TroopsPointBase point in ConveyorObject.GetComponentsInChildren<TroopsPointBase>() ) {
					point.SetWave(WaveNumCnt);
					point.SetPlayState();
				}
				
				waitNextWaveTimeCnt = 0;
				WaveNumCnt++;
				updateWave();
			}
		}
		else {
			// With every wave used, the last wave is replayed each time the same gates pass. The
			// displayed counter still advances through updateWave, and at least one wave must
			// exist because index Length-1 is read.
			if(LeftEnemyCount == 0) {
				int totalCnt = 0;
				foreach( TroopsPointBase point in ConveyorObject.GetComponentsInChildren<TroopsPointBase>() ) {
					totalCnt++;
					point.SetStopState();
					if(point.GetCanNextWave()) count++;
				}
				
				if( count < totalCnt ) {
					return;
				}
				
				if(WaveNumCnt > 0) {
					if(currentEnemyCount > 0) {
						return;
					}
					else {
						waitNextWaveTimeCnt += Time.deltaTime;
						if(waitNextWaveTimeCnt >= waitNextWaveTime) {}
						else return;
					}
				}
				
				LeftEnemyCount = WaveNumbers[WaveNumbers.Length-1];
				
				foreach( TroopsPointBase point in ConveyorObject.GetComponentsInChildren<TroopsPointBase>() ) {
					point.SetWave(WaveNumbers.Length-1);
					point.SetPlayState();
				}
				
				waitNextWaveTimeCnt = 0;
				updateWave();
			}
		}
	}
	
	public override void killCurrentEnemy() {
		currentEnemyCount--;
		if( gui_currentEnemyCount ) gui_currentEnemyCount.text = "CEn:"+currentEnemyCount;
	}
	
	public override void killEnemy( GameObject gameObject ) {
		killCurrentEnemy();
		updateKill();
	}
	
	/// <summary>
	/// Counts an enemy that left without a kill. With exitCount 10 and 3 erases, the HP text reads
	/// "7/10", and the tenth erase calls setGameOver(false), which records LEVEL_CLEAR.
	/// </summary>
	public override void eraseEnemy( GameObject gameObject ) {
		killCurrentEnemy();
		
		enemyExitCount++;
		gui_playerHP.text = string.Format ("{0:0}"+"/"+"{1:0}", (exitCount-enemyExitCount), (exitCount));
		
		// The isGameOver guard makes only the first crossing end the level.
		if(!isGameOver && enemyExitCount >= exitCount ) setGameOver(false);
	}
	
	public override void updateKill() {
		killEnemyCount++;
		
		playerInfo.updateKill();
		
		gui_ShootDown.text = string.Format ("{0:000}", (playerInfo.kill));
	}
	
	public override void updateBonus( GameObject gameObject ) {
		// The clone is placed at the enemy's position, while the template stays inactive.
		TextMesh ts = (TextMesh)Instantiate( gui_hitScore );
		ts.gameObject.SetActive(true);
		ts.transform.position = gameObject.transform.position;
		ts.text = "+" + bonusUnit;
		ts.renderer.material.color = Color.yellow;
		
		bonusScore += bonusUnit;
	}
	
	public override void updateWave() {
		realWaveNumCnt++;
		gui_Wave.text = string.Format ("{0:000}", realWaveNumCnt);
	}
	
	//--- public function
	public override void subLeftEnemyCount( int cnt ) {
		// Adds cnt to the alive count but removes only one from the spawn count, so cnt 2 gives
		// current+2 and left-1.
		currentEnemyCount += cnt;
		LeftEnemyCount--;
		
		if( gui_leftCount ) gui_leftCount.text = "En:"+LeftEnemyCount;
		if( gui_currentEnemyCount ) gui_currentEnemyCount.text = "CEn:"+currentEnemyCount;
	}
	
	public override int GetLeftEnemyCount() { return LeftEnemyCount; }
	
	public override void updateShot() {
		playerInfo.updateShot();
		if( gui_totalShot ) gui_totalShot.text = "TS:"+playerInfo.totalShotCount;
		// The zero-shot guard keeps the rate at 0 before any shot is fired.
		if( gui_hitRate ) gui_hitRate.text = "HR:"+(playerInfo.totalShotCount <= 0 ? 0 : Mathf.RoundToInt((playerInfo.hitCount*100)/playerInfo.totalShotCount))+"%";
	}
	
	public override void updateHit( bool isHit ) {
		playerInfo.updateHit( isHit );
		if( gui_totalHit ) gui_totalHit.text = "TH:"+playerInfo.hitCount;
		if( gui_hitRate ) gui_hitRate.text = "HR:"+(playerInfo.totalShotCount <= 0 ? 0 : Mathf.RoundToInt((playerInfo.hitCount*100)/playerInfo.totalShotCount))+"%";
	}
	
	/// <summary>
	/// Locks keys, blacks out the screen and shows overlay 1, which also stops NextWave polling
	/// while it exists. The result screen follows from Update after gameOverTimePeriod.
	/// </summary>
	public override void setGameOver( bool isDead ) {
		isGameOver = true;
		
		gameOverTimePass = Time.realtimeSinceStartup;
		gameOverFrameCount = 0;
		
		gameResultHandler.updateResults(playerInfo.getResult(), isDead);
		gameResult = isDead ? GAME_RESULT.LEVEL_FAIL : GAME_RESULT.LEVEL_CLEAR;
		
		inputControl.lockKey(true);
		
		AnimatedCameraMask.SetBlackMask(true);
		AddShowStageLevelObject( 1 );
	}
	
	//--- pre allocate memory (Monso Editor Band new more then device support)
	public override void preAllocation() {
		object[] heavyJunk = new object[1024];
		for( int j=0; j<1024; j++ )
		   heavyJunk[j] = new byte[1024];
		heavyJunk = null;
	}
	
	//--- control function
	public override void Pause() { isPause = true; }
	public override void Resume() { isPause = false; }
	
	/// <summary>
	/// Pausing collects garbage and resuming preallocates. Both find enemies by tag on every call,
	/// and timeScale is set last.
	/// </summary>
	public override void setPause( bool pause ) {
		if( pause ) {
			Pause();
			
			//--- player Pause
			inputControl.Pause();
			
			//--- garbage collecotr
			System.GC.Collect();
		}
		else {
			Resume();
			
			//--- player Resume
			inputControl.Resume();
			
			//--- pre allocation
			preAllocation();
		}
		
		//--- enemy pause & Resume
		EnemyAI_Base temp = null;
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Tag_Enemy");
		for( int i=0; i<objs.Length; i++) {
			if( objs[i] ) {
				temp = objs[i].GetComponent( typeof(EnemyAI_Base) ) as EnemyAI_Base;
				if( temp != null ) {
					if( pause ) temp.Pause();
					else temp.Resume();
				}
			}
		}
		
		Time.timeScale = pause ? 0 : 1;
	}
	
	/// <summary>
	/// Rewrites every text from the current counters; gui_headShot shows the erased-enemy count.
	/// </summary>
	public override void resetGUI() {
		if( gui_leftCount ) gui_leftCount.text = "En:"+LeftEnemyCount;
		if( gui_totalShot ) gui_totalShot.text = "TS:"+playerInfo.totalShotCount;
		if( gui_totalHit ) gui_totalHit.text = "TH:"+playerInfo.hitCount;
		if( gui_hitRate ) gui_hitRate.text = "HR:"+(playerInfo.totalShotCount <= 0 ? 0 : Mathf.Round(playerInfo.hitCount*100/playerInfo.totalShotCount))+"%";
		if( gui_headShot ) gui_headShot.text = "Exit:"+enemyExitCount;
		if( gui_currentEnemyCount ) gui_currentEnemyCount.text = "CEn:"+currentEnemyCount;
		gui_Wave.text = string.Format ("{0:000}", realWaveNumCnt);
		gui_playerHP.text = string.Format ("{0:0}"+"/"+"{1:0}", (exitCount-enemyExitCount), (exitCount));
		gui_ShootDown.text = string.Format ("{0:000}", (playerInfo.kill));
	}
	
	/// <summary>
	/// Pools are re-sized only when the configured effect level changed. The lowest level also
	/// switches off the WeaponsManager hit effects, and inputControl must already be assigned
	/// before this runs.
	/// </summary>
	public override void resetEffect() {
		if(Debug.isDebugBuild) Debug.Log( "resetEffect() = " + ConstInstance.getEffectLevel() );
		
		if( effectLevel != ConstInstance.getEffectLevel() ) {
			effectLevel = ConstInstance.getEffectLevel();
			
			if( ConstInstance.getEffectLevel() == Effect_Level.High ) {
				BombEffectAmountManager.Init(5);
				BulletMarkManager.Init(20);
				EffectAmountManager.Init(5);
				AudioAmountManager.Init(8);
			}
			else if( ConstInstance.getEffectLevel() == Effect_Level.Normal ) {
				BombEffectAmountManager.Init(3);
				BulletMarkManager.Init(10);
				EffectAmountManager.Init(3);
				AudioAmountManager.Init(4);
			}
			else {
				BombEffectAmountManager.Init(2);
				BulletMarkManager.Init(5);
				EffectAmountManager.Init(2);
				AudioAmountManager.Init(2);
				WeaponsManager wp = (WeaponsManager)GetComponent("WeaponsManager");
				wp.SetOpenWoodEffect(false);
				wp.SetOpenMetalEffect(false);
				wp.SetOpenConcreteEffect(false);
				wp.SetOpenBloodEffect(false);
				wp.SetOpenBulletMarkEffect(false);
			}
		}
		// Runs on every call, even when the level is unchanged.
		inputControl.setControlMode();
	}
	
	public override void reset() { Time.timeScale = 1; }
	
	/// <summary>
	/// Closing the menu reapplies effect settings, since the options page opens from the pause
	/// menu.
	/// </summary>
	public override void showPauseMenu( bool isShowMenu ) {
		if( isShowMenu ) inputControl.PlayOtherSound( 0 );
		
		setPause( isShowMenu );
		gamePauseHandler.showGamePause( isShowMenu );
		
		if( !isShowMenu ) resetEffect();
	}
	
	/// <summary>
	/// Restores gravity, clears the static path data and resets timeScale to 1 so the next scene
	/// does not start frozen.
	/// </summary>
	public override void OnDestroy() {
		Physics.gravity = saveGravity;
		
		if(Debug.isDebugBuild) Debug.Log(name + "-> OnDestroy");
		
		EnemyWayPoint.clear();
		EnemyFlyPath.clear();
		reset();
	}
	
	//--- control EnemyPositionOffset
	public override float GetEnemyToPlayerOffset() { return EnemyToPlayerOffset; }
}
