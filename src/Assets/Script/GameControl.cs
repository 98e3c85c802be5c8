/*
 * Runs one play session of a wave-based shooting level: it builds the level's waves from
 * LevelData, spawns and tracks enemies, and applies kills, damage and pickups to the shared
 * PlayerInfo. It also drives the pause, revive, tutorial and game-over screens. Start loads
 * campaign data through InitWaves, or the first survival sublevel through InitSurvivalNextWaves,
 * and then setNextWave creates the first wave's enemies inactive. On each Update, once a wave has
 * no live or pending enemies, the code moves to the next wave, loads the next survival sublevel,
 * or starts setGameOver; otherwise generateEnemy activates enemies as their spawn times pass.
 * Callers report back through killEnemy, eraseEnemy, applyDamage and hitItem, which update
 * counters and HUD text. Time.timeScale is shared state: pausing sets it to 0, slow motion lowers
 * it, and setGameOver, reset and OnDestroy put it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Holds all per-session state. Per-wave counters are reset in setNextWave, level tables are
/// rebuilt before InitWaves, and Awake only resets the PlayerInfo game data.
/// </summary>
public class GameControl : GameControlBase
{
	// level info display
	public GUIText gui_levelCount;	  // "Lv:X-X"
	public GUIText gui_waveCount; 	  // "W:x"
	public GUIText gui_leftCount; 	  // "En:XXX"
	public GUIText gui_totalShot; 	  // "TS:XXXXX"
	public GUIText gui_totalHit;  	  // "TH:XXXXX"
	public GUIText gui_headShot;	    // "HS:XXXX"
	public GUIText gui_hitRate;	  	  // "HR:XX%"
	public GUIText gui_playerKill;    //"000" kill count display
	public GUIText gui_waveLeft;      //"000" survival wave count left display
	public GUIText gui_playerDefent;  //"000" player defent display
	public GUIText gui_playerHP;	  //"000" player HP display
	/// <summary>
	/// Set in resetGUI from the parent of the matching text object and may stay null, so every use
	/// checks the bar before calling it.
	/// </summary>
	private BloodBar barPlayerHPScript;
	private BloodBar barPlayerDefentScript;
	private BloodBar barPlayerKillScript;

	public TextMesh gui_hitMoney; // text effect for money
	public TextMesh gui_hitScore; // text effect for score
	public MeshFilter gui_hitTexture; // texture effect for specail item
	public MeshFilter gui_hitTexture_icon; // texture effect for money

	/// <summary>
	/// Texture names passed to Resources.Load in non-en_US builds: index 0 for the head-shot popup,
	/// 1 for the Scope pickup and 2 for the SlowMotion pickup.
	/// </summary>
	private String[] hitTexture_Name = {"font_game01","font_game02","font_game03"};

	// texture icon effect
	protected Animated3DText animated3DText;

	// store handler
	public GameObject gameStoreObject;
	protected GameStoreHandler gameStoreHandler;

	// pause hnadler
	public GameObject gamePauseObject;
	protected GamePauseHandler gamePauseHandler;

	// result handler
	protected GameResultHandler gameResultHandler;

	// menu buttons handler
	public GUITexture[] menuTextures;
	/// <summary>
	/// Built in Start with one button per menuTextures entry at the same index; Update polls each
	/// one every unpaused frame and opens the pause menu on a click.
	/// </summary>
	protected Paladin.GUI.CustomButton[] menuButtons;

	// enemy object points
	protected static int ENEMY_POINT_A;
	/// <summary>
	/// Static initializers run in textual order and ENEMY_POINT_A keeps its default 0, so B, C and
	/// D become 1, 2 and 3 and ENEMY_POINT_COUNT becomes 4.
	/// </summary>
	protected static int ENEMY_POINT_B = ENEMY_POINT_A+1;
	protected static int ENEMY_POINT_C = ENEMY_POINT_B+1;
	protected static int ENEMY_POINT_D = ENEMY_POINT_C+1;
	protected static int ENEMY_POINT_COUNT = ENEMY_POINT_D+1;
	public GameObject[] Enemy_Points;
	/// <summary>
	/// Enemies of the current wave, created inactive by setNextWave and indexed in spawn order; the
	/// slots at or above currentEnemyIndex are not yet active.
	/// </summary>
	protected GameObject[] EnemyObject;
	protected GameObject[] deadEnemyObject;

	// enemy extra modes
	protected bool isBigHeadMode;
	/// <summary>
	/// The mode durations below are compared with counters that Update advances in unscaled
	/// seconds, so slow motion does not stretch them. doRevive overwrites godModeTime.
	/// </summary>
	protected float BigHeadTime = LevelData.BIG_HEAD_TIME;
	protected float BigHeadTimeCnt;
	protected bool isSlowMotionMode;
	protected float slowMotionTime = LevelData.SLOW_MOTION_TIME;
	protected float slowMotionTimeCnt;
	protected bool isGodMode;
	protected float godModeTime = LevelData.I_AM_GOD_TIME;
	protected float godModeTimeCnt;

	// waves enemys
	protected int[] current_level_data;
	/// <summary>
	/// Maps an enemy ID to the six level-data values that follow that ID. By use: 0 is the count
	/// added to the level total, 1 is the per-wave cap checked in chectWaveLimit (0 means no cap),
	/// 2 is HP, 3 is weapon damage, 4 is score and 5 is money.
	/// </summary>
	protected Hashtable current_level_enemys = new Hashtable();// enemyID [eType,count,hp,damage,score,money]
	/// <summary>
	/// Maps each wave index (0-based) to an Array of the enemy IDs placed in that wave, filled by
	/// InitWaves and setEnemy.
	/// </summary>
	protected Hashtable current_level_waves_id = new Hashtable();// waveID[] => enemyID
	/// <summary>
	/// Maps each wave index to a Hashtable from spawn order j to an Array [spawn time, enemy ID,
	/// way-point ID]; the spawn times rise with j.
	/// </summary>
	protected Hashtable current_level_waves_data = new Hashtable();// waveID{} [interval,enemyID,enemy_pointID]
	/// <summary>
	/// 0 before the first wave. setNextWave increments it before use, so during play it is 1-based
	/// and the wave tables are read at currentWaveIndex-1.
	/// </summary>
	protected int currentWaveIndex;
	protected int currentEnemyIndex;
	/// <summary>
	/// Live enemies of the current wave: generateEnemy raises it, and killEnemy and eraseEnemy
	/// lower it.
	/// </summary>
	protected int currentEnemyCount;
	/// <summary>
	/// Enemies of the current wave still waiting to be activated. Update treats the wave as
	/// finished only when both this count and currentEnemyCount are at or below zero.
	/// </summary>
	protected int generateEnemyCount;
	/// <summary>
	/// Enemies placed in the whole level that are not yet killed or escaped. Each removal lowers
	/// it, and the campaign kill counter and bar show it.
	/// </summary>
	protected int generateTotalEnemyCount;
	protected float generateEnemyPeriod = 3;
	/// <summary>
	/// Seconds since setNextWave reset it, compared against the next enemy's absolute spawn time
	/// rather than the gap since the previous spawn.
	/// </summary>
	protected float generateEnemyTime;
	protected int LeftEnemyCount;
	/// <summary>
	/// True when the latest removal was an escape through eraseEnemy; checkWaveInterval then skips
	/// the wait before the next wave, and a kill clears it.
	/// </summary>
	protected bool isLastErase;
	/// <summary>
	/// Pause in scaled seconds between waves, accumulated by checkWaveInterval.
	/// </summary>
	protected float waveIntervalTime = 2;
	protected float waveIntervalPass;

	/// <summary>
	/// These statics are positions in current_level_data, not limits: code reads
	/// current_level_data[EnemyModleLimit], current_level_data[EnemyWaveUnitLimit] and so on.
	/// </summary>
	protected static int EnemyModleLimit = 1; // 在同一個Wave裡enemyModel的最大容量
	protected static int EnemyWaveUnitLimit = 2; // 在同一個Wave裡最多裝幾個敵人
	protected static int EnemyTimeLimit = 3; // 同一個Wave裡，各敵人出現的時間欄位，最長不應超過 EnemyTimeLimit sec
	protected static int EnemyTypeCount = 4; // 一個關卡裡總共出現幾種敵人
	/// <summary>
	/// Has no initializer, so it is position 0: the wave count is the first entry of each
	/// level-data array.
	/// </summary>
	protected static int EnemyWaveCount; // 一個關卡最多可包含幾個Wave
	/// <summary>
	/// Each enemy type takes seven entries starting here. For example, the second type (i = 1) has
	/// its ID at 5+7 = 12 and its count at 13, followed by the per-wave cap, HP, damage, score and
	/// money at 14 to 18.
	/// </summary>
	protected static int EnemyIDStart = 5; // 因為一種敵人有7個欄位資料，所以可以用 i*7,i*7+1, i*7+2...來讀取第i種敵人的7個欄位資料

	// waves models manager
	protected Hashtable enemyModel = new Hashtable();
	/// <summary>
	/// Per wave, an int array with one slot per entry of LevelData.Enemy_Model_Prefab; a slot holds
	/// 1 once that model is used in the wave, and getModelCount counts those slots.
	/// </summary>
	protected Hashtable usedModel = new Hashtable();//waveID[]=>多少種模型

	// poistion object
	public float EnemyToPlayerOffset = 1.0f;

	// enemy core
	protected EnemyWayPoint enemyWayPoint;
	protected EnemyAI_Base enemyAI;

	// input control
	protected InputControl inputControl;

	// effect level
	private Effect_Level effectLevel = Effect_Level.Null;

	// survival
	private int survival_subLevelIndex;
	/// <summary>
	/// Number of waves played from each non-final survival sublevel; InitSurvivalNextWaves starts
	/// each such sublevel this many waves before its end.
	/// </summary>
	private int survival_subLevel_wave_count = 1;
	/// <summary>
	/// Survival waves in the whole run; survival_wave_leftcount goes down by one each time
	/// setNextWave starts a wave, and the difference is the number of waves reached.
	/// </summary>
	private int survival_wave_totalcount;
	private int survival_wave_leftcount;

	// gameover
	protected float gameOverTimePeriod = 3.5f;
	protected int gameOverFrameCount;
	protected float gameOverTimePass;
	protected bool isGameOver;
	public enum GAME_RESULT{LEVEL_FAIL,LEVEL_CLEAR};
	protected GAME_RESULT gameResult;
    	[HideInInspector]
	public String[] gameResultText = new String[]{"LEVEL FAILED", "LEVLE CLEAR"};

	// player info
	protected PlayerInfo playerInfo;

	// sub level object
	public Transform showStageLevelDummy;//Transform dummy only	
	/// <summary>
	/// Indices used by the code: 0 campaign ready, 1 survival ready, 2 fail, 3 clear, 4 first-level
	/// help, 5 all levels cleared.
	/// </summary>
	public GameObject[] showStageLevelObject; // START, READY, CLEAR, FAIL
	/// <summary>
	/// At most one exists at a time, because AddShowStageLevelObject destroys the previous one.
	/// Once Unity destroys it, it compares equal to null, which Update and setPause wait on.
	/// </summary>
	private GameObject myShowStageLevelObject; // 自身ShowStage
	private bool isShowStageWord; // 能否停止砲台轉動,同時隱藏脦準線控制介面
	private bool isShowAllPass; // 是否顯示通關訊息, 只顯示一次

	// level select
	public int mainLevelSelectIndex;
	
	// teaching
	public GameObject gameTeachingObject;
	protected GameTeachingHandler gameTeachingHander;
	private float teachingEnemyTimeCnt;
	private float teachingTimeCnt;

	// connection
	public ConnectionPage connectionPageScript;

	//revive
	private float askReviveTime = 5;
	/// <summary>
	/// An absolute deadline in Time.realtimeSinceStartup seconds, so it keeps running while
	/// timeScale is 0 during the revive prompt.
	/// </summary>
	private float askReviveTimeCnt;
	private REVIVE_STATE reviveState;
	/// <summary>
	/// While true, Update does not let the revive prompt time out, so a purchase in progress is not
	/// cut off.
	/// </summary>
	private bool isWaitRevivalIAP;
	public GameReviveHandler gameReviveHandler;
	public enum REVIVE_STATE{REVIVE_READY,REVIVE_ASK,REVIVE_SUCCESSFUL,REVIVE_FAIL};

	/// <summary>
	/// Runs with survival_subLevelIndex still 0, so the total is MAX_SUBLEVEL sublevels times one
	/// wave each plus every wave of the final sublevel. For example, MAX_SUBLEVEL 5 and 10 final
	/// waves give 15.
	/// </summary>
	public GameControl(){
		survival_wave_totalcount = (ConstInstance.MAX_SUBLEVEL - survival_subLevelIndex)*survival_subLevel_wave_count + LevelData.getLevelData(ConstInstance.MAX_SUBLEVEL)[EnemyWaveCount];
		survival_wave_leftcount = survival_wave_totalcount;
	}

	/// <summary>
	/// Resets the shared PlayerInfo game data before any Start, so counters from an earlier session
	/// do not carry over.
	/// </summary>
	public override void  Awake (){
		useGUILayout = false;
		
		playerInfo = ConstInstance.getPlayerInfo();
		playerInfo.resetGameInfo();

		if(Debug.isDebugBuild) Debug.Log(" GameControl Awake");
    	}
    	
    	/// <summary>
    	/// Order matters: handlers and input are looked up first, the level tables are built,
    	/// setNextWave needs those tables, and resetGUI reads the counts that setNextWave and
    	/// InitWaves produced.
    	/// </summary>
    	public override void Start(){// OnLevelWasLoaded 之後，且variable都設定好後
    		base.Start();

    		if(Debug.isDebugBuild) Debug.Log("GameControl Start()");

    		// 配置記憶體
    		preAllocation();    		

		// inputControl
		inputControl = GetComponent(typeof (InputControl)) as InputControl;
		if(gameTeachingObject) gameTeachingHander = gameTeachingObject.GetComponent(typeof (GameTeachingHandler)) as GameTeachingHandler;

		// show store
		gameStoreHandler = gameStoreObject.GetComponent(typeof (GameStoreHandler)) as GameStoreHandler;
		// When the offer-banner flag is off, each panel is shown and then hidden within the same
		// call; when the flag is on, it is only hidden. The result and revive panels below follow
		// the same pattern.
		if (!ConstInstance.useDianJinOfferBanner) gameStoreHandler.showGameStore(true);
		gameStoreHandler.showGameStore(false);

		// show pause
		gamePauseHandler = gamePauseObject.GetComponent(typeof (GamePauseHandler)) as GamePauseHandler;
		if (!ConstInstance.useDianJinOfferBanner) gamePauseHandler.showGamePause(true);
		gamePauseHandler.showGamePause(false);

		// show result
		GameObject obj = GameObject.FindWithTag("Tag_GameResult");
		// If no object has the tag, gameResultHandler stays null and the calls to it just below
		// fail.
		if(obj) gameResultHandler = obj.GetComponent(typeof (GameResultHandler)) as GameResultHandler;
		else if(Debug.isDebugBuild) Debug.LogError("找不到 GameResultObject 物件");

		if (!ConstInstance.useDianJinOfferBanner) gameResultHandler.showGameResult(true);
		gameResultHandler.showGameResult(false);

		if (!ConstInstance.useDianJinOfferBanner) gameReviveHandler.gameObject.SetActive(true);
		gameReviveHandler.gameObject.SetActive(false);

		// escape menu buttons
		menuButtons = new Paladin.GUI.CustomButton [menuTextures.Length];		
		for(var i = 0; i < menuTextures.Length; i++){
			menuButtons[i] = new Paladin.GUI.CustomButton(menuTextures[i]);
		}

		// stage level object
		if(ConstInstance.gameMode == GameMode.Campaign && ConstInstance.mainLevelSelectIndex[0] == 0 && ConstInstance.subLevelSelectIndex == 0 && playerInfo.showHelpCnt > 0){
			AddShowStageLevelObject(4);// show help
			playerInfo.updateShowHelpCnt(); // update 連續介面說明
		}else if(ConstInstance.gameMode == GameMode.Campaign){
			AddShowStageLevelObject(0);// CAMPAIN_READY
		}else{
			AddShowStageLevelObject(1);// SURVIVAL_READY
		}

		// set the level
		if(ConstInstance.gameMode == GameMode.Campaign){
			// 取得關卡資訊
			current_level_data = LevelData.getLevelData();
			if(Debug.isDebugBuild) Debug.Log(" GameControl Start() current_level_data = "+current_level_data);
			
			current_level_enemys = new Hashtable();
			current_level_waves_id = new Hashtable();
			current_level_waves_data = new Hashtable();

			// Holds the pre-created enemies of one wave, so the number of enemies in any wave must
			// not exceed the level's wave-unit-limit entry, or setNextWave writes past the end.
			EnemyObject = new GameObject[current_level_data[EnemyWaveUnitLimit]];

			// 依照關卡資料，設置waves
			InitWaves();
		}else{ // Survival
			InitSurvivalNextWaves();
		}

		// 開始第一個wave
		setNextWave();

		// 設置GUI
		resetGUI();

		// 設置特效效果
		resetEffect();

		// Flurry : User Play Times
    		if(ConstInstance.useFlurry){
    			// The item table is indexed by equipment slot: 0 and 1 are the weapons and 3 is
    			// armor, where -1 means none is equipped.
    			Dictionary<String, String> map = new Dictionary<String, String> ();
    			map.Add("Level", ConstInstance.getCurrentLevelString());
    			map.Add("MasterWeapon", LevelData.ItemFullData[0][ConstInstance.playerInfo.EquipmentIndex[0]][LevelData.ITEM_ITEM_NAME]);
    			map.Add("SecondaryWeapon", LevelData.ItemFullData[1][ConstInstance.playerInfo.EquipmentIndex[1]][LevelData.ITEM_ITEM_NAME]);
    			map.Add("Armor", (ConstInstance.playerInfo.EquipmentIndex[3] == -1) ? "None" : LevelData.ItemFullData[3][ConstInstance.playerInfo.EquipmentIndex[3]][LevelData.ITEM_ITEM_NAME]);
    			FlurryAndroid.logEvent("PlayGame", map);
    		}
    	}
    	
	/// <summary>
	/// The revive prompt is handled first because the game is paused then and the rest of Update is
	/// skipped while isPause is true.
	/// </summary>
	public override void Update(){
		if(reviveState == REVIVE_STATE.REVIVE_ASK){
			// Fails the revive once the real-time deadline passes, unless a purchase is pending;
			// it hides the prompt, unpauses and starts the fail sequence.
			if(!isWaitRevivalIAP && askReviveTimeCnt < Time.realtimeSinceStartup){
				reviveState = REVIVE_STATE.REVIVE_FAIL;				
				gameReviveHandler.showReviveConfirm(false,0);
        			setPause (false);
				StartCoroutine(setGameOver(true));
			}
		}else if(!isPause){
			if(isGameOver){
	    			// Waits gameOverTimePeriod real seconds and for the fail or clear object to be
	    			// gone. It returns every frame meanwhile, so no spawning or input runs after
	    			// game over.
	    			if(Time.realtimeSinceStartup > gameOverTimePass+gameOverTimePeriod && myShowStageLevelObject == null){
	    				// 關卡提示畫面的時侯，不要顯示遊戲結果
	    				if(ConstInstance.gameMode == GameMode.Campaign && !isShowAllPass && 
	    				ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode] == ConstInstance.MAX_LEVEL -1 &&
	    				ConstInstance.subLevelSelectIndex == ConstInstance.MAX_SUBLEVEL -1 &&
	    				gameResult == GAME_RESULT.LEVEL_CLEAR
	    				){// 已完成所有通關
	    					// Shown once, only for a cleared final campaign sublevel of the last
	    					// main level; after that object is destroyed, a later frame falls
	    					// through to the result panel because isShowAllPass is now true.
	    					isShowAllPass = true;
	    					AddShowStageLevelObject(5);// ALL_PASS
	    				}else{
	    					// Pausing sets timeScale to 0, so the result panel appears over a
	    					// frozen scene.
	    					setPause (true);
	    					gameResultHandler.showGameResult(true);
			    			gameResultHandler.checkUnlockPopUp();
			    			gameResultHandler.checkRatingPopUp();
			    			AnimatedCameraMask.SetBlackMask(false);
	    				}
	    			}
	    			return;
	    		}
	    		
	    		// 驗證在大頭模式
	    		if(isBigHeadMode){
	    			// Dividing by timeScale turns scaled frame time into real time; at timeScale
	    			// 0.5, a 0.01 s delta adds 0.02 s. The same holds for the two timers below.
	    			BigHeadTimeCnt += Time.deltaTime/Time.timeScale;
	    			if(BigHeadTimeCnt >= BigHeadTime) isBigHeadMode = false;
	    		}
	    		
	    		// 驗證在慢動作模式
	    		if(isSlowMotionMode){
	    			slowMotionTimeCnt +=Time.deltaTime/Time.timeScale;
	    			if(slowMotionTimeCnt >= slowMotionTime){
	    				isSlowMotionMode = false;
	    				Time.timeScale = 1;
	    			}
	    		}

	    		// 驗證無敵模式
	    		if(isGodMode){
	    			godModeTimeCnt += Time.deltaTime/Time.timeScale;
	    			if(godModeTimeCnt >= godModeTime) isGodMode = false;
	    		}

	    		// Escape
			if(Paladin.Util.Utility.onExit_check()){ showPauseMenu(true); return; }

			// Menu Option		
			for(var i = 0; i < menuTextures.Length; i++){ // menu option	
				// A button opens the menu only when it is both focused and clicked in this frame,
				// and Update returns so nothing else runs on that frame.
				if(	Paladin.Util.Utility.onButtonFocused_check(menuButtons[i],Paladin.Util.ConstParameter.COLOR_NORMAL,Paladin.Util.ConstParameter.COLOR_FOCUSED) 
					&& Paladin.Util.Utility.onButtonClicked_check(menuButtons[i],Paladin.Util.ConstParameter.COLOR_FOCUSED,Paladin.Util.ConstParameter.COLOR_CLICKED)){										
					showPauseMenu(true);
					return;
				}
			}
			
			// Runs before spawning every unpaused frame, which lets the tutorial stop enemies as
			// soon as they appear.
			TeachingUpdate();
		
	        	// generate Enemy
	        	if(currentEnemyCount <= 0 && generateEnemyCount <=0){
	        		// currentWaveIndex counts waves already started, so this is true while at
	        		// least one wave of the loaded data is unplayed.
	        		if(currentWaveIndex < current_level_data[EnemyWaveCount]){
					if(checkWaveInterval()){
				        	// go to next wave
					    	setNextWave();
					}
	        		}else if(ConstInstance.gameMode == GameMode.Survival && survival_subLevelIndex <= ConstInstance.MAX_SUBLEVEL){
	        			InitSurvivalNextWaves();	        		
	        		}else{ // level completed
	        			// setGameOver sets isGameOver before its first yield, so later frames
	        			// return early and this coroutine is not started again.
	        			StartCoroutine(setGameOver(false)); // animate & result
				}
	        	}else{
					// While a stage word is on screen, no enemy spawns; once that object is gone,
					// aiming resumes and, unless the tutorial is finished (19), the tutorial is
					// set to step 1.
					if(!isShowStageWord) generateEnemy(); else if(myShowStageLevelObject == null){
						isShowStageWord = false;
						inputControl.ResumeAim();
						if(teachingStep != 19) teachingStep = 1;
					}
				}	        	
        }
        
	}

	// 主產生時機
	public override void InitWaves(){ // 所有wave的預處理設定
		// 取得特殊道具產生Wave 的時機最小值
		int start_wave_itemdrop = Mathf.CeilToInt(current_level_data[EnemyWaveCount]*LevelData.START_WAVE_ITEMDROP/100);
		// 取得BOSS產生Wave時的時機最小值
		int start_wave_boss = Mathf.CeilToInt(current_level_data[EnemyWaveCount]*LevelData.START_WAVE_BOSS/100);
	
		// InitWaves turns the level data into per-wave enemy lists, spawn times and spawn points.
		// The two thresholds are the first waves allowed to hold drop and boss enemies; for
		// example, 10 waves at 30 percent give wave 3.
		if(Debug.isDebugBuild) Debug.Log(">>start_wave_itemdrop = "+start_wave_itemdrop+",start_wave_boss="+start_wave_boss);
		
		// 初始化waveID的wave_enemys hashtable
		Array wave_enemys = null;

		int i = 0;
		// Every wave gets an empty list first, so setEnemy can add to any wave. Hashtable.Add
		// throws on an existing key, which is why callers must replace these tables before calling
		// InitWaves again.
		for(i = 0;i < current_level_data[EnemyWaveCount]; i++){	
			current_level_waves_id.Add(i,new Array());
		}
		
		// 從關卡中，取得各種enemy的資訊並存檔
		int enemyCount = 0;
		int[] enemy_data = null;
		GameObject model = null;
		GameObject EnemyModel = GameObject.Find("EnemyModel");
		
		// Reads each enemy type's seven-entry block, keeps its values by ID and sums the enemy
		// count for the whole level.
		for(i = 0;i < current_level_data[EnemyTypeCount]; i++){
			enemyCount += current_level_data[EnemyIDStart+i*7+1]; //只保留每種敵人的出現數
			
			current_level_enemys.Add(current_level_data[EnemyIDStart+i*7], 
				new int[]{
					current_level_data[EnemyIDStart+i*7+1],
					current_level_data[EnemyIDStart+i*7+2],
					current_level_data[EnemyIDStart+i*7+3],
					current_level_data[EnemyIDStart+i*7+4],
					current_level_data[EnemyIDStart+i*7+5],
					current_level_data[EnemyIDStart+i*7+6]
				}
			);
			
			// 依照模型格式，新建空模型在Scene中
			enemy_data = LevelData.getEnemyData(current_level_data[EnemyIDStart+i*7]);
			// One template per model ID, kept for the whole scene; preGenerateEnemy clones these
			// templates, so they stay inactive under the EnemyModel object.
			if(!enemyModel.Contains(enemy_data[LevelData.ENEMY_DATA_MODEL_ID])){
				model = (GameObject) Instantiate(Resources.Load("Prefab/ENEMY_TYPE_"+LevelData.Enemy_Model_Prefab[enemy_data[LevelData.ENEMY_DATA_MODEL_ID]]));
				model.name = "ENEMY_TYPE_"+LevelData.Enemy_Model_Prefab[enemy_data[LevelData.ENEMY_DATA_MODEL_ID]];
				//設成骨架model底下
				model.transform.parent = EnemyModel.transform;
				model.SetActiveRecursively(false);
				enemyModel.Add(enemy_data[LevelData.ENEMY_DATA_MODEL_ID],model);	
          		}
		}
		
		// 預處理模型
		for(i = 0; i < current_level_data[EnemyWaveCount]; i++){
			// Needs a fresh usedModel, because Add throws when a wave key already exists from an
			// earlier call.
			usedModel.Add(i,new int[LevelData.Enemy_Model_Prefab.Length]);
		}

		// Expands the type counts into one entry per enemy; for example, type 7 with count 2 and
		// type 9 with count 1 give [7,7,9] before the shuffle.
		var enemys = new int[enemyCount];
		
		// 置換成散開的陣列存放
		var tmpPointer = 0; // 敵人指針

		for(i = 0;i < current_level_data[EnemyTypeCount]; i++){
			for(var j = 0; j < current_level_data[EnemyIDStart+i*7+1]; j++){
				enemys[tmpPointer] = current_level_data[EnemyIDStart+i*7];
				tmpPointer++;
			}			
		}
		
		if(Debug.isDebugBuild) Debug.Log(">>Wave EnemyCount = "+enemys.Length);
		// Each wave is meant to get at least one enemy from the first pass, which needs at least
		// as many enemies as waves.
		if(Debug.isDebugBuild && enemys.Length < current_level_data[EnemyWaveCount]) Debug.LogError("EnemyCount must large than WaveCount");
		if(Debug.isDebugBuild && current_level_data[EnemyModleLimit] < 1) Debug.LogError("EnemyModleLimit must large than 1");
		
		// 將敵人陣列重組
		enemys = Paladin.Util.Utility.Shuffle(enemys);
		
		// 將存檔的enemy ID放在各Wave的current_level_waves_id裡面
		for(i = 0; i < current_level_data[EnemyWaveCount]; i++){	
			// The first pass gives wave i the shuffled enemy at index i, without weight or model
			// checks.
			if(i < enemys.Length){// 陣列的前面先填入WaveID數目，可以確定每個Wave都有敵人
	       			wave_enemys = (Array) current_level_waves_id[i];
	       			
	       			// 敵人單位類型  存入模型 存入陣列
				if(	ConstInstance.gameMode != GameMode.Survival || survival_subLevelIndex != ConstInstance.MAX_SUBLEVEL ){
					enemy_data = LevelData.getEnemyData(enemys[i]);
					
					if(Debug.isDebugBuild) Debug.Log(">>UNIT_TYPE = "+enemy_data[LevelData.ENEMY_DATA_UNIT_TYPE]);
					
					// A drop or boss enemy landing in a wave that is too early is swapped with a
					// legal enemy from the unassigned part of the array. The swapped-in enemy is
					// not checked again.
					if( enemy_data[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_ITEMDROP && i < start_wave_itemdrop){
						enemys = resetSpecialItem(enemys, i, current_level_data[EnemyWaveCount]);					
					}else if( enemy_data[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_BOSS && i <  start_wave_boss){
						enemys = resetSpecialItem(enemys, i, current_level_data[EnemyWaveCount]);					
					}
				}
				// Marks the placed enemy's model as used in that wave, so checkModelLimit counts
				// it.
				wave_enemys.Add(enemys[i]);
				
				((int[])usedModel[i])[LevelData.getEnemyData(enemys[i])[LevelData.ENEMY_DATA_MODEL_ID]] = 1;
			}
		}

		// 設置剩餘的敵人安置在Wave裡
		for(i=current_level_data[EnemyWaveCount]; i < enemyCount; i++){
			// The rest are spread over random waves by setEnemy; an enemy that fits no wave is
			// dropped, which the warning below reports.
			setEnemy(enemys[i]);
		}
			
		
		// Counts only the enemies actually placed, so dropped ones never block level completion.
		generateTotalEnemyCount = 0;
		// 將Wave設定並檢查各種條件是否以滿足			
		foreach(int waveID in current_level_waves_id.Keys){
			if(Debug.isDebugBuild) Debug.Log("[ Wave ID "+waveID+" ] = "+current_level_waves_id[waveID]+", used models = "+this.getModelCount(waveID));
			wave_enemys = (Array)current_level_waves_id[waveID];
			
			generateTotalEnemyCount += wave_enemys.length;
		}
		
		if(Debug.isDebugBuild && generateTotalEnemyCount < enemys.Length) 
			Debug.LogWarning("LeveData set (" + enemys.Length + ")enemys, but current assign only (" + generateTotalEnemyCount + ")");
		
		updateTotalLeft();	
		
		// 置換成 index -> { paramID, paramID ... }
		Hashtable wave_data = null;	
		// For each wave: draws one random spawn time per enemy, picks a way point for each, and
		// stores the result as the wave's data table.
		for(i=0;i<current_level_data[EnemyWaveCount];i++){
			Array interval = new Array();
		
			wave_enemys = (Array) current_level_waves_id[i];
			int j;
			for(j = 0; j < wave_enemys.length; j++){
				// Each time lies between 0 and the level's time-limit entry. Sorting them pairs
				// the smallest time with spawn order 0, and generateEnemy relies on this because
				// it releases enemies strictly in index order.
				interval.Add(Random.Range(0f, (float)current_level_data[EnemyTimeLimit]));
			}
			
			//排序時機		
			interval.Sort();
			
			Array enemy_point = new Array();
			var enemyPointHash = new Hashtable();
			
			for(j = 0; j < wave_enemys.length; j++){ // 選出可容納enemyID的enemy_point
				// EnemyWayPoint.enemyIDHashtable lists the way-point IDs that this enemy ID may
				// use; shuffling them randomizes which free one is taken.
				Array ABCD = (Array) EnemyWayPoint.enemyIDHashtable[wave_enemys[j]]; // 該EnemyID可移動的路線
				int[] ABCDArr = new int[ABCD.length];
				for(var n = 0; n < ABCDArr.Length; n++) ABCDArr[n] = (int) ABCD[n];
				ABCDArr = Paladin.Util.Utility.Shuffle(ABCDArr); // 可使用的敵人陣營
				
				int k;
				for(k = 0; k < ABCDArr.Length; k++){ // 陣營內選擇敵人位置
					
					// Claims the first way point not yet used in this wave, so that enemies of one
					// wave start apart.
					if(!enemyPointHash.Contains(ABCDArr[k])){ // 在同一個Wave，敵人不能與他人共用位置
						enemyPointHash.Add(ABCDArr[k],1);
						enemy_point.Add(ABCDArr[k]);
						break;
					}
				}
				// When every allowed point is already taken, the enemy shares the first point of
				// its shuffled list.
				if(k==ABCDArr.Length){ // 沒有找到可用的敵人位置
					enemy_point.Add(ABCDArr[0]);
					if(Debug.isDebugBuild) Debug.LogWarning(i + "-" + j+"-> Error!!! Can not find any empty Point, Set to 1st Point ");

				}

			}
			
			if(Debug.isDebugBuild) Debug.Log(i+"->enemy_point = "+enemy_point);
			
			wave_data = new Hashtable();
			for(j = 0; j < wave_enemys.length;j++){ // 把Wave的資訊輸出為 key -> { paramID, paramID, paramID}
				Array tmp_enemy_data = new Array();
				tmp_enemy_data.Add(interval[j]); // paramID = 0;
				tmp_enemy_data.Add(wave_enemys[j]); // paramID = 1;
				tmp_enemy_data.Add(enemy_point[j]); // paramID = 2;
				wave_data.Add(j,tmp_enemy_data);
					
				if(Debug.isDebugBuild) Debug.Log(j+"->enemy_data = "+tmp_enemy_data);
			}
			
			// Wave indices here are 0-based, matching the currentWaveIndex-1 lookups in
			// setNextWave, preGenerateEnemy and generateEnemy.
			current_level_waves_data.Add(i,wave_data); // 每個Wave， wave_data = [0:intervel,1:enemyID,2:enemy_poitn_id]
		}
		
		// 確認存檔正確
		if(Debug.isDebugBuild) foreach(int waveID in current_level_waves_data.Keys){
			wave_data = (Hashtable) current_level_waves_data[waveID];
			foreach(int index in wave_data.Keys){
				Debug.Log("[ Wave "+waveID+"-"+index+" ] = "+wave_data[index]);
			}		
		}
	}

	// 若是survival，則每個wave結束後產生新的wave
	public override void InitSurvivalNextWaves(){
		// survival_subLevelIndex selects the sublevel data and is incremented at the end, so
		// successive calls walk through the sublevels in order.
		current_level_data = LevelData.getLevelData(survival_subLevelIndex); // 取得subLevelIndex的資料
		if(Debug.isDebugBuild) Debug.Log(" GameControl setSurvivalNextWave() survival_subLevelIndex = "+survival_subLevelIndex);
		
		current_level_enemys = new Hashtable();
		current_level_waves_id = new Hashtable();
		current_level_waves_data = new Hashtable();

		// Sized per sublevel, because each sublevel may set a different unit limit.
		EnemyObject = new GameObject[current_level_data[EnemyWaveUnitLimit]];
		
		// The enemy tables above and usedModel must all be new before InitWaves, which adds wave
		// keys with Hashtable.Add. The enemyModel templates are kept and reused.
		usedModel = new Hashtable(); // 每次都要清空

		InitWaves();
		
		// The final sublevel plays from its first wave; any other sublevel starts one wave before
		// its end, so with 6 waves the index becomes 5 and setNextWave then plays only wave index
		// 5.
		if(survival_subLevelIndex == ConstInstance.MAX_SUBLEVEL) currentWaveIndex = 0;
		else currentWaveIndex = current_level_data[EnemyWaveCount] - survival_subLevel_wave_count;
		survival_subLevelIndex++;
        } 
        
        // 從隨機Wave裡，找出可容納該EnemyID的位置安置，若找不到則丟棄
	public override void setEnemy(int enemyID,int enemyCount){
		for(int i = 0; i < enemyCount; i++){
				setEnemy(enemyID);
		}

	}
	
	// 從隨機Wave裡，找出可容納該EnemyID的位置安置，若找不到則丟棄
	public override void setEnemy(int enemyID){
		// Create a array
		var waveArr = new int[current_level_data[EnemyWaveCount]];
		
		// Builds the list 0..waveCount-1 and shuffles it, so each enemy tries the waves in a new
		// random order.
		int i;
		for(i = 0; i < current_level_data[EnemyWaveCount]; i++)
			waveArr[i] = i;
		
		// Shuffle the array
		waveArr = Paladin.Util.Utility.Shuffle(waveArr);
		Array enemys = null;
		
		for(i = 0; i < current_level_data[EnemyWaveCount] ; i++){
			// The model check runs only after the wave check passes, because checkModelLimit marks
			// the model as used; in the other order, a wave could be marked for an enemy it never
			// receives.
			if(	this.chectWaveLimit(waveArr[i],enemyID) && this.checkModelLimit(waveArr[i],enemyID)){ 
				// 1.檢查是否容納得下     2. 檢查是否超過模型上限
				enemys = (Array) current_level_waves_id[waveArr[i]];
				enemys.Add(enemyID);
				break;
			}
		}
		if(Debug.isDebugBuild) if (i == current_level_data[EnemyWaveCount]) Debug.LogWarning("EnemyID "+enemyID+" can not set to any Wave");
	}

	/// <summary>
	/// Decides whether the wave can take one more enemy of this ID, by timing, total weight and the
	/// per-type cap.
	/// </summary>
	public override bool chectWaveLimit(int waveID, int newEnemyID){
		bool result;
		int[] data;
		
       		data = LevelData.getEnemyData(newEnemyID);
       		
		// 讀取該敵人的單位屬性 - 先看目標wave要不要無視、接受它，沒問題才處理以下程式
		if(	ConstInstance.gameMode != GameMode.Survival || survival_subLevelIndex != ConstInstance.MAX_SUBLEVEL ){
			if( data[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_ITEMDROP) {
				var start_wave_itemdrop = Mathf.CeilToInt(current_level_data[EnemyWaveCount]*LevelData.START_WAVE_ITEMDROP/100);
				if(waveID < start_wave_itemdrop) return false; // 還沒到達道具drop的時機
			} else if( data[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_BOSS){
				var start_wave_boss = Mathf.CeilToInt(current_level_data[EnemyWaveCount]*LevelData.START_WAVE_BOSS/100);
				if(waveID < start_wave_boss) return false; // 還沒到達BOSS的時機
			}
		}
		
		// Sums the weights of all enemies already in the wave. For example, with a unit limit of
		// 4, existing weights 1 and 2 leave room for a weight-1 enemy (total 4) but not a weight-2
		// one.
		var totalCost = 0; //試算出來要消耗的wave容量
		var arg_enemys =  (Array) current_level_waves_id[waveID]; // 取得該wave現有的enemy id
		var currentEnemyCount = 0;// 敵人數量檢查，算該Wave裡出現數量
		var enemyData = (int[]) current_level_enemys[newEnemyID];
		foreach(int enemyID in arg_enemys){ // 取得wave[waveID]裡的各種敵人
			int[] waveEnemyData = LevelData.getEnemyData(enemyID);
			totalCost += waveEnemyData[LevelData.ENEMY_DATA_WEIGHT];// 算出花費的容量					
			if(enemyID == newEnemyID) currentEnemyCount++;
		}
		
		// 1. 單位容量檢查 test the enemy unit limit
		result = (totalCost+data[LevelData.ENEMY_DATA_WEIGHT]) <= current_level_data[EnemyWaveUnitLimit];
		
		// 2. 敵人數量檢查 test the enemy count limit
		if(result){
			// Entry 1 of the stored level values is the per-wave cap for this ID: 0 means no cap,
			// otherwise the wave must hold fewer of this ID than the cap.
			result = (enemyData[1] == 0); //不檢查enemyCount
			if (!result) result = (currentEnemyCount < enemyData[1]);
		}
		
		return result;
	}

	/// <summary>
	/// Accepts a model already used in the wave. Otherwise it refuses when the wave already has as
	/// many distinct models as the level allows, or else marks the new model and accepts.
	/// </summary>
	public override bool checkModelLimit(int waveID, int newEnemyID){
		bool result;
		int[] data;
		
		data = LevelData.getEnemyData(newEnemyID);
		
		// 3. 模型檢查和種類(數量)檢查
		if(((int[])usedModel[waveID])[data[LevelData.ENEMY_DATA_MODEL_ID]] == 1){
			result = true;
		}else if(getModelCount(waveID) >=current_level_data[EnemyModleLimit]){
			if(Debug.isDebugBuild) Debug.Log("checkModelLimit: Wave "+waveID+" has up to ModelLimit = "+current_level_data[EnemyModleLimit]);
			result = false;
		}else{
			((int[])usedModel[waveID])[data[LevelData.ENEMY_DATA_MODEL_ID]] = 1;
			result = true;
		}
		
		return result;
	}

	/// <summary>
	/// Counts how many distinct models are flagged as used in the wave.
	/// </summary>
	public override int getModelCount(int waveID){
		var count = 0;
		int[] modelArr = (int[]) usedModel[waveID];
		
		for(int i = 0;i < modelArr.Length; i++){
			if(modelArr[i] == 1) count++;
		}
		return count;
	}

	/// <summary>
	/// Searches from index start for an enemy legal at wave swapIdx and swaps it into that slot.
	/// Callers pass the wave count, which is the first index the one-per-wave pass does not use.
	/// </summary>
	public override int[] resetSpecialItem(int[] enemyArray, int swapIdx, int start){	
		var start_wave_itemdrop = Mathf.CeilToInt(current_level_data[EnemyWaveCount]*LevelData.START_WAVE_ITEMDROP/100);
		var start_wave_boss = Mathf.CeilToInt(current_level_data[EnemyWaveCount]*LevelData.START_WAVE_BOSS/100);
		int[] data = null;
		int j;
		int x;
		
		for(j = start; j < enemyArray.Length; j++){
			data = LevelData.getEnemyData(enemyArray[j]);
			
			// 如果抓到了非"道具"的合法ID
			if(	data[LevelData.ENEMY_DATA_UNIT_TYPE] != LevelData.ENEMY_UNIT_ITEMDROP || swapIdx >= start_wave_itemdrop){
				
				// A candidate is legal when it is neither a drop nor a boss, or when swapIdx has
				// reached the matching threshold.
				if(	data[LevelData.ENEMY_DATA_UNIT_TYPE] != LevelData.ENEMY_UNIT_BOSS || swapIdx >= start_wave_boss){
					//交換目標變數
					x =  enemyArray[swapIdx];
					enemyArray[swapIdx] = enemyArray[j];
					enemyArray[j] = x;
	
					break; 
				}
			}
		}
		
		// If no legal candidate exists, the array is returned unchanged and the early drop or boss
		// enemy stays in place.
		if(j == enemyArray.Length && Debug.isDebugBuild) Debug.LogWarning("resetSpecialItem: Can not find a legal ID");
		return enemyArray;
	}

	/// <summary>
	/// Waits between waves, except right after an escape, when the next wave starts at once.
	/// </summary>
	public override bool checkWaveInterval(){ // 檢查時機
		if(isLastErase){// 最後一個Wave剩下的敵人，如果被清光，馬上產生最後一個Wave，不必等待
			return true;
		}else if(waveIntervalPass > waveIntervalTime){
			return true;
		}else{
			// Uses scaled time, so slow motion lengthens the pause between waves.
			waveIntervalPass += Time.deltaTime;
			return false;
		}
	}

	
	/// <summary>
	/// Starts the next wave: resets the per-wave counters, sets the enemy counts, updates the HUD
	/// and pre-creates every enemy of the wave.
	/// </summary>
	public override void setNextWave(){ // 當wave結束後叫用
		// 每設置一個wave，剩餘的wave數也減一
		survival_wave_leftcount--;
		if(ConstInstance.gameMode == GameMode.Survival) updateTotalLeft();
		
		currentEnemyCount = 0;
		// Advanced before the lookup, so the first call reads wave index 0.
		currentWaveIndex++;
		currentEnemyIndex = 0; // 當前EnemyID
		generateEnemyTime = 0; // 距離上次出現的時間
		isLastErase = false;
		waveIntervalPass = 0;
		
		// An empty wave gives generateEnemyCount 0, so Update treats that wave as done on the next
		// check.
		var wave_enemys = ((Array) current_level_waves_id[currentWaveIndex-1]); // 抓當前wave可用的enemy選擇性
		generateEnemyCount = wave_enemys.length;
		
		if(Debug.isDebugBuild) Debug.Log(wave_enemys+", generateEnemyCount = "+generateEnemyCount);
		
		LeftEnemyCount = generateEnemyCount;
		if(gui_leftCount) gui_leftCount.text = "En:"+LeftEnemyCount;
		if(gui_waveCount) gui_waveCount.text = "W:"+currentWaveIndex;
		
		// 預先生成敵人
		for(int i = 0 ; i < generateEnemyCount; i++)
			EnemyObject[i] = preGenerateEnemy(i);
	}
	
	// 生成EnemyObject
	public override GameObject preGenerateEnemy(int index){
		
		// 取得敵人
		var wave_data = ((Hashtable) current_level_waves_data[currentWaveIndex-1]);

		// get current enemy data : [waveInterval, enemyID, enemyWayPointID] from wave_data
		var enemy_data = ((Array) wave_data[index]);
		// 取得enemyID					
		int enemyID = (int) enemy_data[1];
		// Builds one inactive enemy from the template of its model, with an AI component added by
		// its type name and the level's HP and damage.
		int[] data = LevelData.getEnemyData(enemyID);

		if(Debug.isDebugBuild) Debug.Log("preGenerateEnemy index = "+index);
		
		// do not repeat new it, waves models manager 
		var modelID = data[LevelData.ENEMY_DATA_MODEL_ID];
		
		GameObject obj;
		// Clones the shared template instead of loading the prefab again, so each model is loaded
		// once per scene.
		obj = (GameObject) Instantiate((Object) enemyModel[modelID]);
		
		// set AI 附加代碼在物件下的AiControl物件
		var aiCode = data[LevelData.ENEMY_DATA_AI_TYPE];
		// Writes the shared enemyAI field, which updateKill and setPause also overwrite, so its
		// value only holds until the next call.
		enemyAI = obj.AddComponent(LevelData.Enemy_AI_Type_Name[aiCode]) as EnemyAI_Base;
		enemyAI.isflashable = (data[LevelData.ENEMY_DATA_FLASHED_ENABLED] == 1);
		enemyAI.flashedTimeMin = data[LevelData.ENEMY_DATA_FLASHED_TIME_MIN];
		enemyAI.flashedTimeReduction = data[LevelData.ENEMY_DATA_FLASHED_TIME_REDUCTION];
		if(Debug.isDebugBuild) Debug.Log("preGenerateEnemy isflashable = "+enemyAI.isflashable+",flashedTimeMin = "+enemyAI.flashedTimeMin+",flashedTimeReduction = "+enemyAI.flashedTimeReduction);

		enemyAI.enemyID = enemyID;
		enemyAI.setAIData();
		// Uses the way point chosen for this spawn slot in InitWaves.
		enemyAI.enemyWayPointID = (int) enemy_data[2];

		// get enemy data from dictionary<enemyID, [enemyCount,hp,damage,score,money]>
		var dicData = (int[]) current_level_enemys[enemyID];
		
		// set HP & weaponDemage
		EnemyDoing AIDoing = (obj.GetComponent(typeof (EnemyDoing)) as EnemyDoing);
		// HP and damage come from the level's values for this ID, so the same enemy type can
		// differ between levels.
		AIDoing.SetHP(dicData[2]);
		AIDoing.SetWeaponDamage(dicData[3]);
		
		// Stays inactive until generateEnemy reaches its spawn time.
		obj.SetActiveRecursively(false);

		return obj;
	}
	
	/// <summary>
	/// Activates at most one enemy per call: the next one in spawn order, once the wave time passes
	/// its spawn time.
	/// </summary>
	public override void generateEnemy(){
		if(generateEnemyCount > 0){
			generateEnemyTime += Time.deltaTime;
		
			// get current wave data from level_waves_data
				var wave_data = ((Hashtable) current_level_waves_data[currentWaveIndex-1]);

			// get current enemy data : [waveInterval, enemyID, enemyWayPointID] from wave_data
				var enemy_data = ((Array) wave_data[currentEnemyIndex]);
			// get interval time for generate
				float intervelVal = (float) enemy_data[0];
			
		       	// Because the spawn times are sorted, a later enemy never appears before an
		       	// earlier one, even if several times have passed within one frame.
		       	if(generateEnemyTime > intervelVal){
				// The live count is clamped to zero before the new enemy is added.
				if(currentEnemyCount < 0) currentEnemyCount = 0;
				EnemyObject[currentEnemyIndex].SetActiveRecursively(true);
				
				// 新產生的敵人要增加bighead mode功能
				if(isBigHeadMode){
					// Enemies spawned during big-head mode get only the time left; for example,
					// with 10 s and 4 s used, they get 6 s.
					EnemyExtraDoing extraCode = (EnemyExtraDoing) EnemyObject[currentEnemyIndex].GetComponent(typeof(EnemyExtraDoing));
					extraCode.SetBigHeadMode(BigHeadTime - BigHeadTimeCnt);
				}
				
				generateEnemyCount--;
				currentEnemyCount++;
				currentEnemyIndex++;
				
				if(Debug.isDebugBuild) Debug.Log("generateEnemy generateEnemyCount = "+generateEnemyCount);
			}
		}

	}

	// 被殺，獲得得分
	public override void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot){ killEnemy(gameObject,updateKill,isGunShot,false,false,false); }
	/// <summary>
	/// The shorter overloads pass false for each omitted flag.
	/// </summary>
	public override void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot){ killEnemy(gameObject,updateKill,isGunShot,isHeadShot,false,false); }
	public override void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed){ killEnemy(gameObject,updateKill,isGunShot,isHeadShot,isFlashed,false); }
	/// <summary>
	/// Records a kill: lowers the live count, adds score and stats through updateKill and lowers
	/// the left counters.
	/// </summary>
	public override void killEnemy(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL){
		if(Debug.isDebugBuild) Debug.Log(gameObject.name+" be killed!"); 
		
		// Together with generateEnemyCount, this count decides when Update ends the wave.
		currentEnemyCount--;
		
		this.updateKill(gameObject,updateKill,isGunShot,isHeadShot,isFlashed,isMGL);

		updateLeft();
		// After a kill, the next wave waits the normal interval.
		isLastErase = false;
	}
	
	// 走了
	public override void eraseEnemy(GameObject gameObject){
		if(Debug.isDebugBuild) Debug.Log(gameObject.name+" run away!!"); 
		// An escape lowers the same counters as a kill but gives no score or kill statistics.
		currentEnemyCount--;
		updateLeft();
		// Lets checkWaveInterval start the next wave without waiting.
		isLastErase = true;
	}
	
	/// <summary>
	/// Updates kill counters, adds score and money, and spawns drops and popup text at the enemy's
	/// position.
	/// </summary>
	public override void updateKill(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL){
		int weaponMode;

		// The kill and weapon counters change only when updateKill is true, but score and money
		// below are added on every call.
		if(updateKill){ // MGL會呼叫兩次
			playerInfo.updateKill();
			// Weapon counters: a gun kill counts in the current weapon mode's slot; a launcher
			// kill counts in slot 0; any other kill counts in slot 2, and flashed gun or launcher
			// kills also add to slot 2 and to the flash combo.
			if(isGunShot){ // 和武器有關
				weaponMode = inputControl.getWeaponMode();
				playerInfo.weaponKills[weaponMode]++;
				if(isHeadShot) ConstInstance.updateHeadShotKill();
				if(isFlashed) {
					playerInfo.currentFlashedKillCombo++;
					playerInfo.weaponKills[2]++;
					if(Debug.isDebugBuild) Debug.Log("currentFlashedKillCombo = "+playerInfo.currentFlashedKillCombo);
				}
			}else if(isMGL){
				if(isFlashed) {
					playerInfo.currentFlashedKillCombo++;
					playerInfo.weaponKills[2]++;
					if(Debug.isDebugBuild) Debug.Log("currentFlashedKillCombo = "+playerInfo.currentFlashedKillCombo);
				}
				playerInfo.weaponKills[0]++;
			}else{
				playerInfo.weaponKills[2]++;
			}
		}
		
		// 取得class內的AI辨識類型
		enemyAI = (gameObject.GetComponent(typeof (EnemyAI_Base)) as EnemyAI_Base);
		// Reads the ID from the enemy's AI component, so this object must carry the component that
		// preGenerateEnemy added.
		int[] enemy_data = (int[]) current_level_enemys[enemyAI.enemyID];
		
		// 取得該enemyID的分數
		int[] enemyData = LevelData.getEnemyData(enemyAI.enemyID);
		
		// 如果是道具刪除道具
		if(enemyData[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_ITEMDROP){
			// A drop-type enemy always leaves a random supply item.
			generateItem(gameObject);
		}else if(enemyData[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_ARMY
			|| enemyData[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_FLY
			|| enemyData[LevelData.ENEMY_DATA_UNIT_TYPE] == LevelData.ENEMY_UNIT_BOSS){
			
			// Army, flying and boss enemies leave a money item when the roll is below 8; the
			// threshold is 8 for both bosses and non-bosses, and the item carries the enemy's
			// money value.
			if(RandomHelper.Rand(0,100) < (enemyData[LevelData.ENEMY_DATA_UNIT_TYPE] != LevelData.ENEMY_UNIT_BOSS ? 8 : 8)) generateMoneyItem(gameObject, enemy_data[5]);
		}
		
		// 累加分數
		playerInfo.killScore += enemy_data[4];
		// Score and money are added for every kill, including zero or negative values.
		playerInfo.killMoney += enemy_data[5];
		
		if(Debug.isDebugBuild) Debug.Log("generateEnemy killScore = "+enemy_data[4]+", killMoney = "+enemy_data[5]);
		
		// Score and money popups appear only when both values are negative; otherwise a head shot
		// gets its own popup.
		if(enemy_data[4] < 0 && enemy_data[5] < 0){
			TextMesh hitScore = (TextMesh) Instantiate(gui_hitScore);
			hitScore.active = true;
			hitScore.transform.position = gameObject.transform.position;
			hitScore.text = ""+enemy_data[4];
			hitScore.renderer.material.color = Color.red;
			
			TextMesh hitMoney = (TextMesh) Instantiate(gui_hitMoney);
			hitMoney.active = true;
			hitMoney.transform.position = gameObject.transform.position;
			hitMoney.text = ""+enemy_data[5];
			hitMoney.renderer.material.color = new Color(1,0.5f,0);

			MeshFilter hitMoneyTexture = (MeshFilter) Instantiate(gui_hitTexture_icon);
			hitMoneyTexture.active = true;
			hitMoneyTexture.transform.position = gameObject.transform.position - new Vector3(-0.1f, 0.185f, 0);
		}else if(isHeadShot){
			// en_US builds show a text label, and other builds show texture 0 from
			// hitTexture_Name.
			if(ConstInstance.buildLocal == Local.en_US){
				TextMesh headshotEN = (TextMesh) Instantiate(gui_hitScore);
				headshotEN.active = true;
				headshotEN.transform.position = gameObject.transform.position;
				headshotEN.text = "Head Shot";
				headshotEN.renderer.material.color = Color.red;

			}else{
				MeshFilter hitTexture = (MeshFilter) Instantiate(gui_hitTexture);
				hitTexture.active = true;
				hitTexture.transform.position = gameObject.transform.position;
				hitTexture.renderer.material.mainTexture = (Texture2D)Resources.Load(hitTexture_Name[0], typeof(Texture2D));
			}
		}

	}
	
	// 生成一個隨機道具在gameObject的位置
	public override void generateItem(GameObject gameObject){
		// 取得目前的裝備資訊
		bool[] checkSupply = playerInfo.checkSupplyInfo();
		
		// The supply pick is weighted: medic (3) and cash (4) always count, and items 0 to 2 count
		// only when checkSupplyInfo allows them.
		var totalWeight = LevelData.DropItemWeight[(int)ConstInstance.gameMode][3]+LevelData.DropItemWeight[(int)ConstInstance.gameMode][4]; //加上medic和cash的重量

		// For example, weights [10,5,5,20,10] with supplies [true,false,true] give a total of 45:
		// ten 0s, five 2s, twenty 3s and ten 4s. Random.Range with int bounds excludes the
		// maximum, so any slot can be drawn.
		for(int i = 0; i < 3; i++) if(checkSupply[i]) totalWeight += LevelData.DropItemWeight[(int)ConstInstance.gameMode][i];
		
		// 根據每項裝備的重量，建立一個array
		var drop = new int[totalWeight];

		var pointer = 0;
		for(int i = 0; i < 5; i++){
			if(i < 3 && checkSupply[i] == false) continue;
			for(int j = 0; j < LevelData.DropItemWeight[(int)ConstInstance.gameMode][i]; j++){					
				drop[pointer] = i;
				pointer++;
			}
		}
		
		// 隨機挑選drop array中的一個值,代替原來idx的位置
		var idx = drop[Random.Range(0,totalWeight)];
	
		// 新建一個道具
		GameObject obj = (GameObject) Instantiate(Resources.Load("Prefab/Item/Item_"+LevelData.Drop_Item_Prefab[idx]));
		// The drop appears one unit above the dead enemy.
		obj.name = "Item_"+LevelData.Drop_Item_Prefab[idx];
		obj.transform.position = gameObject.transform.position + Vector3.up;
		
		// 取得模型GameObject
		ItemHandler itemCore = null;
		// A prefab with its own renderer takes the handler at its root; otherwise the first child
		// with a rigidbody takes it and is pushed up and forward. hitItem destroys the parent in
		// that nested case.
		if(obj.renderer != null) itemCore = obj.AddComponent(typeof (ItemHandler)) as ItemHandler;
		 else{
			Transform[] transforms = obj.GetComponentsInChildren<Transform>();
			foreach(Transform transform in transforms){
				if(transform.rigidbody != null && transform.gameObject != obj) {
					itemCore = transform.gameObject.AddComponent(typeof (ItemHandler)) as ItemHandler;
					itemCore.itemType = (DropItem)idx;
					transform.rigidbody.AddForce(Vector3.up*150+Vector3.forward*50);
					break;
				}
			}
		}
		// Set again after the loop, so the root handler also gets its type.
		itemCore.itemType = (DropItem)idx;
		
	}
	
	/// <summary>
	/// Like generateItem but only from drop slots 7 and 8, with no supply filter, and the item
	/// remembers the enemy's money value.
	/// </summary>
	public override void generateMoneyItem(GameObject gameObject, int money){//產生狀態吸錢道具
		var totalWeight = LevelData.DropItemWeight[(int)ConstInstance.gameMode][7]+LevelData.DropItemWeight[(int)ConstInstance.gameMode][8];
		
		// Returns when both weights are 0, since there would be nothing to draw from.
		if(totalWeight == 0) return;
		
		// 根據每項裝備的重量，建立一個array		
		var drop = new int[totalWeight];

		var pointer = 0;
		var i = 0;
		// Fills the draw array with 7s and 8s in proportion to their weights.
		for( i = 7; i < 9; i++){
			for(int j = 0; j < LevelData.DropItemWeight[(int)ConstInstance.gameMode][i]; j++){					
				drop[pointer] = i;
				pointer++;
			}
		}
		
		// 隨機挑選drop array中的一個值,代替原來idx的位置
		var idx = drop[Random.Range(0,totalWeight)];
	
		// 新建一個道具
		GameObject obj = (GameObject) Instantiate(Resources.Load("Prefab/Item/Item_"+LevelData.Drop_Item_Prefab[idx]));
		obj.name = "Item_"+LevelData.Drop_Item_Prefab[idx];
		obj.transform.position = gameObject.transform.position + Vector3.up;
		
		// 取得模型GameObject
		ItemHandler itemCore = null;
		// Without a root renderer, the handler goes on the first child that has a collider; no
		// force is applied here.
		if(obj.renderer != null) itemCore = obj.AddComponent (typeof (ItemHandler)) as ItemHandler;
		 else{
			Transform[] transforms = obj.GetComponentsInChildren<Transform>();
			foreach(Transform transform in transforms){
				if(transform.collider != null &&
					transform.gameObject != obj) {
	       			itemCore = transform.gameObject.AddComponent (typeof (ItemHandler)) as ItemHandler;
					break;
	        			}
			}
		}
		
		// hitItem later receives this money value to work out the Cash and Gold rewards.
		itemCore.itemType = (DropItem)idx;
		itemCore.SetMoney(money);
		
	}
	

	// 道具得道處理
	public override void hitItem(DropItem _itemType, GameObject gameObject, int money){
		// Applies a picked-up item. With a null gameObject no popup is made, so only the Helmet
		// and WalkieTalkie cases, which never touch a popup, work without one.
		if(_itemType == DropItem.NONE) return;
		
		MeshFilter hitTexture = null;
		TextMesh hitScore = null;
		
		// 道具效果文字生成
		if(gameObject){
			// Scope and SlowMotion show a texture popup in non-en_US builds; every other case, in
			// any build, uses the text popup that the cases below fill in.
			if((_itemType == DropItem.Scope || _itemType == DropItem.SlowMotion) && ConstInstance.buildLocal != Local.en_US){ //SP道具圖示
					hitTexture = (MeshFilter) Instantiate(gui_hitTexture);
					hitTexture.active = true;
					animated3DText = (Animated3DText) hitTexture.GetComponent(typeof(Animated3DText));
					animated3DText.targetTransform = gameObject.transform;
					animated3DText.posShift = new Vector3(0,0.5f,0);
			}else{
					hitScore = (TextMesh) Instantiate(gui_hitScore);
					hitScore.active = true;
					animated3DText = (Animated3DText) hitScore.GetComponent(typeof(Animated3DText));
					animated3DText.targetTransform = gameObject.transform;
					animated3DText.posShift = new Vector3(0,0.5f,0);
			}
		}
		
		
		switch(_itemType){
			case DropItem.Medic:
				// Heals 40 percent of the maximum; for example, a maximum of 100 heals 40.
				hitScore.text = "+"+Mathf.RoundToInt(PlayerInfo.MAX_HP*40/100);
				hitScore.renderer.material.color = Color.red;
				playerInfo.updateHP(PlayerInfo.MAX_HP*40/100);
				gui_playerHP.text = String.Format("{0:000}",playerInfo.hp);
				if(barPlayerHPScript) barPlayerHPScript.setBarWidth(playerInfo.hp);
				break;
			case DropItem.Ammo:
				hitScore.text = "+"+LevelData.ItemFullData[0][playerInfo.EquipmentIndex[0]][LevelData.ITEM_SUBITEM_SUPPLY];
				hitScore.renderer.material.color = new Color(1,0.5f,0);
				playerInfo.addSupplyBullet(0);
				inputControl.updateBulletText(0);	
				break;
			case DropItem.Grenade:
				hitScore.text = "+"+LevelData.ItemFullData[2][playerInfo.EquipmentIndex[2]][LevelData.ITEM_SUBITEM_SUPPLY];
				hitScore.renderer.material.color = new Color(1,0.5f,0);
				playerInfo.addSupplyBullet(2);
				inputControl.updateBulletText(2);
				break;
			case DropItem.Scope:			
				if(ConstInstance.buildLocal == Local.en_US){ //如果是美國語言版本
					hitScore.text = "BIG HEAD"; //生成吃道具後字樣
					hitScore.renderer.material.color = Color.blue;
				}else{
					hitTexture.renderer.material.mainTexture = (Texture2D)Resources.Load(hitTexture_Name[1], typeof(Texture2D));
				}
				isBigHeadMode = true;
				BigHeadTimeCnt = 0;
								
				// 現有的敵人也要設置BIG HEAD
				EnemyExtraDoing extraCode = null;
				// Big-head mode also reaches enemies already spawned in this wave, that is, the
				// slots below currentEnemyIndex; enemies spawned later get it in generateEnemy.
				for(var i = 0; i < currentEnemyIndex; i++){
					if(EnemyObject[i]){
						extraCode = (EnemyExtraDoing) EnemyObject[i].GetComponent(typeof(EnemyExtraDoing));
						if(extraCode) extraCode.SetBigHeadMode(BigHeadTime);
					}
				}
				break;
			case DropItem.SlowMotion:
				if(ConstInstance.buildLocal == Local.en_US){ //如果是美國語言版本
					hitScore.text = "SLOW MOTION";  //生成吃道具後字樣
					hitScore.renderer.material.color = Color.blue;
				}else{
					hitTexture.renderer.material.mainTexture = (Texture2D)Resources.Load(hitTexture_Name[2], typeof(Texture2D));
				}
				isSlowMotionMode = true;
				slowMotionTimeCnt = 0;

				// Slow motion runs until Update's real-time counter reaches slowMotionTime, which
				// sets timeScale back to 1.
				Time.timeScale = LevelData.SLOW_MOTION_NUMBER;
				break;
			case DropItem.Cash:
				// Cash pays twice the stored money and Gold three times; with money 15, that is 30
				// and 45.
				hitScore.text = ""+(money*2);
				hitScore.renderer.material.color = new Color(1,0.5f,0);
				
				// hit money icon
				MeshFilter hitMoneyTexture = (MeshFilter) Instantiate(gui_hitTexture_icon);
				hitMoneyTexture.active = true;
				Animated3DText animated3DText1 = (Animated3DText) hitMoneyTexture.GetComponent(typeof(Animated3DText));
				animated3DText1.targetTransform = gameObject.transform;
				animated3DText1.posShift.y = 0.315f;
				animated3DText1.aniOffset.y = 0.75f;

				// Counted into killMoney, the same total the kill rewards use.
				playerInfo.killMoney += money*2;
				break;
			case DropItem.Gold:
				hitScore.text = ""+(money*3);
				hitScore.renderer.material.color = new Color(1,0.5f,0);
								
				// hit money icon
				MeshFilter hitMoneyTexture1 = (MeshFilter) Instantiate(gui_hitTexture_icon);
				hitMoneyTexture1.active = true;
				Animated3DText animated3DText2 = (Animated3DText) hitMoneyTexture1.GetComponent(typeof(Animated3DText));
				animated3DText2.targetTransform = gameObject.transform;
				animated3DText2.posShift.y = 0.315f;
				animated3DText2.aniOffset.y = 0.75f;
				
				playerInfo.killMoney += money*3;
				break;
			case DropItem.Helmet:
				// 給予短暫的無敵時間
				isGodMode = true;
				// Restarts the invulnerability timer, which applyDamage checks through isGodMode.
				godModeTimeCnt = 0;
				break;
				
			case DropItem.WalkieTalkie:	// bomb !!
				// original bomb
				Object cloneBombEffect = Instantiate(Resources.Load(LevelData.BigBomb_Prefab));					
				// add velocity to specail effect
				GameObject bombEffectGameObejct = cloneBombEffect as GameObject;
				// Placed relative to this controller's transform, above and behind it, and thrown
				// downward by the velocity set on its rigidbody.
				bombEffectGameObejct.transform.position = transform.position + new Vector3(-2.94f,10.0f,-15.0f);
				bombEffectGameObejct.rigidbody.velocity = new Vector3(3.0f,-10.0f,0.0f);		
				break;
		}
		
		// Only real pickups count toward hitItemCount; the internal calls from doRevive pass null.
		if(gameObject){
			playerInfo.hitItemCount++;
			
			// When the handler sits on a child, the parent is destroyed, so the whole prefab goes
			// after the 0.1 s delay.
			if(gameObject.transform.parent != null)
				Destroy(gameObject.transform.parent.gameObject,0.1f);
			else
				Destroy(gameObject,0.1f);
		}
	}
	
	// 更新存活的敵人數量
	public override void updateLeft(){
		// LeftEnemyCount is per wave, while generateTotalEnemyCount covers the whole level.
		LeftEnemyCount--;
		if(gui_leftCount) gui_leftCount.text = "En:"+LeftEnemyCount; // Left count
		// The level-wide count drives the campaign counter and bar refreshed next.
		generateTotalEnemyCount--;
		if(ConstInstance.gameMode == GameMode.Campaign) updateTotalLeft();
	}
	
	/// <summary>
	/// Campaign shows enemies left in the level. Survival shows waves reached; for example, 15
	/// total with 12 left shows "003".
	/// </summary>
	public override void updateTotalLeft(){
		if(ConstInstance.gameMode == GameMode.Campaign){
			gui_playerKill.text = String.Format("{0:000}",generateTotalEnemyCount);
			if(barPlayerKillScript) barPlayerKillScript.setBarWidth(generateTotalEnemyCount);
		}else{
			gui_waveLeft.text = String.Format("{0:000}",survival_wave_totalcount - survival_wave_leftcount);
		}
	}
	
	// 玩家受到傷害
	public override void applyDamage(float damage){
		// No damage applies after game over, in the undead debug mode or during god mode.
		if(isGameOver || ConstInstance.unDeadMode || isGodMode) return;

		// A false return from PlayerInfo.applyDamage is handled as death: either a revive offer or
		// the fail sequence.
		if(!playerInfo.applyDamage(damage)){ // 添加存活機制
			// Any enabled purchase flag, or enough game money for the revive cost, allows the
			// revive prompt.
			if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP || gameReviveHandler.checkReviveCost()){ // ＩＡＰ或遊戲錢夠					
				isWaitRevivalIAP = false;
				reviveState = REVIVE_STATE.REVIVE_ASK;
				// The prompt lasts askReviveTime real seconds, which Update checks even while
				// paused.
				askReviveTimeCnt = Time.realtimeSinceStartup+askReviveTime;
				gameReviveHandler.showReviveConfirm(true,askReviveTime);
				// Fills the slow-motion timer so the mode ends on the first unpaused Update after
				// a revive.
				slowMotionTimeCnt = slowMotionTime;
				setPause (true);			
			}else{
				StartCoroutine(setGameOver(true));
			}
			
		}

		// HUD values and bars refresh on every hit that is not ignored, including the fatal one.
		AnimatedCameraMask.animate();
		gui_playerHP.text = String.Format("{0:000}",playerInfo.hp);
		gui_playerDefent.text = String.Format("{0:000}",playerInfo.defent);
		if(barPlayerHPScript) barPlayerHPScript.setBarWidth(playerInfo.hp);
		if(barPlayerDefentScript) barPlayerDefentScript.setBarWidth(playerInfo.defent);
	}
	
	// 玩家射擊
	public override void updateShot(){
		playerInfo.updateShot();
		if(gui_totalShot) gui_totalShot.text = "TS:"+playerInfo.totalShotCount;
		// The guard avoids division by zero; for example, 7 hits in 20 shots give 700/20 = 35,
		// shown as "HR:35%".
		if(gui_hitRate) gui_hitRate.text = "HR:"+(playerInfo.totalShotCount <= 0 ? 0 : Mathf.RoundToInt((playerInfo.hitCount*100)/playerInfo.totalShotCount))+"%";
	}
	
	// 玩家擊中目標
	public override void updateHit(bool isHit){
		// A miss changes only PlayerInfo; the HUD is refreshed only on a hit.
		playerInfo.updateHit(isHit);
		if(isHit){
			if(gui_totalHit) gui_totalHit.text = "TH:"+playerInfo.hitCount;
			if(gui_hitRate) gui_hitRate.text = "HR:"+(playerInfo.totalShotCount <= 0 ? 0 : Mathf.RoundToInt((playerInfo.hitCount*100)/playerInfo.totalShotCount))+"%";
		}
	}

	// 玩家爆頭
	public override void updateheadShot(){
		// Counts the head shot in PlayerInfo and refreshes its HUD line.
		playerInfo.updateheadShot();
		if(gui_headShot) gui_headShot.text = "HS:"+playerInfo.headShotCount;
	}
	
	// 進入遊戲結束流程
	public new IEnumerator setGameOver(bool isDead){ // 當玩家死亡 || 當玩家打破level
		// Restores normal speed at once, so the fail or clear delays below run at full speed.
		if(isSlowMotionMode) Time.timeScale = 1.0f;
		
		// Set before the first yield, so Update stops spawning and input on this frame.
		isGameOver = true;
		gameOverTimePass = Time.realtimeSinceStartup;
		gameOverFrameCount = 0;
		
		gameResult = ((isDead) ? GAME_RESULT.LEVEL_FAIL : GAME_RESULT.LEVEL_CLEAR) ;
		
		// lock the key			
		inputControl.lockKey(true);
		
		// animated to dead or success label & music
		yield return new WaitForSeconds((isDead) ? 0.5f : 1.5f); // show loading result
		// The wait above uses scaled time: 0.5 s for a fail and 1.5 s for a clear.
		AnimatedCameraMask.SetBlackMask(true); // show black mask
		// LEVEL_FAIL is 0 and LEVEL_CLEAR is 1, so this shows stage object 2 for a fail and 3 for
		// a clear.
		AddShowStageLevelObject(2+Convert.ToInt32(gameResult)); // FAIL, CLEAR

		// complete
		var result = playerInfo.getResult();
		// In survival, the first result value becomes waves reached, minus the wave in progress on
		// death; with 15 total and 10 left, a death gives 4.
		if(ConstInstance.gameMode == GameMode.Survival) result[0] = survival_wave_totalcount - survival_wave_leftcount - (isDead ? 1 : 0);
		
		// The Korean build adds the third result value to a running total and sends it to the
		// connection page.
		if(ConstInstance.buildLocal == Local.ko_KR){
			ConstInstance.userKillNumber += result[2];
			if(connectionPageScript) connectionPageScript.setKillPointConnectStat(ConstInstance.userKillNumber);
		}
		
		gameResultHandler.updateResults(result,isDead);
	}
	
	// 配置記憶體
	public override void preAllocation(){
		// Pre-allocate memory to reduce GC hitches
		object[] objhold = new object[1024];
		// Allocates 1024 arrays of 1024 bytes each, about 1 MB in all.
		for (int i = 0 ; i < 1024 ; i++) {
			objhold[i] = new byte[1024]; // 配置空間給 byte
		}
		// Drops the only reference, so all the arrays become garbage at once.
		objhold = null; // release the space
	}
	
	// 暫停和恢復遊戲
	public override void Pause(){ isPause = true; }
	
	/// <summary>
	/// Only clears the flag; setPause also handles input, enemies and time scale.
	/// </summary>
	public override void Resume(){ isPause = false; }
	
	// Pause and Resume the enemy, 控制遊戲暫停
	public override void setPause(bool pause){
		// Pausing stops this controller and the input control and forces a garbage collection
		// while play is frozen.
		if(pause){ //設置遊戲到暫停狀態
			Pause(); // 暫停GameControl
			inputControl.Pause(); // 暫停InputControl
			System.GC.Collect();

		}else{ // 取消遊戲的暫停狀態
		
			Resume(); // 恢復GameControl
			// Input stays paused while a stage object is shown, because Update resumes aiming only
			// after that object is gone.
			if(myShowStageLevelObject == null) inputControl.Resume(); // 恢復InputControl
			
			preAllocation(); // 恢復記憶體的分配
		}
		
		// 開始暫停敵人的移動
		GameObject[] enemysInScene = GameObject.FindGameObjectsWithTag("Tag_Enemy");
		// Only enemies tagged Tag_Enemy that carry an AI component are paused or resumed.
		for(int i =0;i < enemysInScene.Length;i++){
			if(enemysInScene[i]){ 
				enemyAI = (enemysInScene[i].GetComponent(typeof (EnemyAI_Base)) as EnemyAI_Base);
				if(enemyAI != null){
					if(pause) enemyAI.Pause();
					else enemyAI.Resume();
				}
			}
		}
		
		// Paused gives 0; unpaused gives the slow-motion value while that mode is on, or 1.
		Time.timeScale = !pause ? !isSlowMotionMode ? 1 : LevelData.SLOW_MOTION_NUMBER : 0;
	}

	// 設置GUI圖面 update HUD GUI
	public override void resetGUI(){ 
		// Level and sublevel indices are 0-based, so they are shown plus one; for example, 0 and 2
		// show "Lv:1-3".
		if(gui_levelCount) gui_levelCount.text = "Lv:"+(ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]+1)+"-"+(ConstInstance.subLevelSelectIndex+1);
		if(gui_waveCount) gui_waveCount.text = "W:"+currentWaveIndex;
		if(gui_leftCount) gui_leftCount.text = "En:"+LeftEnemyCount;
		if(gui_totalShot) gui_totalShot.text = "TS:"+playerInfo.totalShotCount;
		if(gui_totalHit) gui_totalHit.text = "TH:"+playerInfo.hitCount;
		// Same rate formula as updateShot and updateHit, but rounded with Mathf.Round.
		if(gui_hitRate) gui_hitRate.text =  "HR:"+(playerInfo.totalShotCount <= 0 ? 0 : Mathf.Round((playerInfo.hitCount*100)/playerInfo.totalShotCount))+"%";
		if(gui_headShot) gui_headShot.text = "HS:"+playerInfo.headShotCount;		
		
		// Only one HUD group is active: the kill counter in campaign or the wave counter in
		// survival.
		gui_playerKill.transform.parent.gameObject.SetActiveRecursively(ConstInstance.gameMode == GameMode.Campaign);
		gui_waveLeft.transform.parent.gameObject.SetActiveRecursively(ConstInstance.gameMode != GameMode.Campaign);

		updateTotalLeft();
		
		gui_playerHP.text = String.Format("{0:000}",playerInfo.hp);
		gui_playerDefent.text = String.Format("{0:000}",playerInfo.defent);
		// Each bar is looked up under the parent of its text object and set up with its current
		// value and maximum.
		barPlayerHPScript = gui_playerHP.transform.parent.GetComponentInChildren<BloodBar>();
		if(barPlayerHPScript) barPlayerHPScript.init(playerInfo.hp,PlayerInfo.MAX_HP);
		barPlayerDefentScript = gui_playerDefent.transform.parent.GetComponentInChildren<BloodBar>();
		// The defense maximum is parsed from the armor item's limit field, or 0 when no armor is
		// equipped (-1).
		float maxDefent = (playerInfo.EquipmentIndex[3] == -1 ? 0 : UnityScript.Lang.UnityBuiltins.parseInt(LevelData.ItemFullData[3][playerInfo.EquipmentIndex[3]][LevelData.ITEM_SUBITEM_LIMIT]));
		if(barPlayerDefentScript) barPlayerDefentScript.init(playerInfo.defent,maxDefent);
		if(ConstInstance.gameMode == GameMode.Campaign){
			barPlayerKillScript = gui_playerKill.transform.parent.GetComponentInChildren<BloodBar>();
			// The campaign kill bar starts full at the level's placed enemy count and shrinks
			// through updateTotalLeft.
			if(barPlayerKillScript) barPlayerKillScript.init(generateTotalEnemyCount,generateTotalEnemyCount);
		}
		
		// The popup objects serve only as templates for Instantiate, so the originals are hidden.
		gui_hitMoney.gameObject.active = false;
		gui_hitScore.gameObject.active = false;
		gui_hitTexture_icon.gameObject.active = false;
		// Only non-en_US builds hide the hit-texture template.
		if(ConstInstance.buildLocal != Local.en_US) gui_hitTexture.gameObject.active = false;

	}
	
	// 設置特效效果
	public override void resetEffect(){ 
		if(Debug.isDebugBuild) Debug.Log("resetEffect() = "+ConstInstance.getEffectLevel());
		
		// effectLevel starts as Effect_Level.Null, so the pools are set up on the first call
		// unless the setting is itself Null, and again only when it changes later.
		if(effectLevel != ConstInstance.getEffectLevel()){
			effectLevel = ConstInstance.getEffectLevel();
			// Each quality level sets the size of the explosion, object, bullet-hole, shell and
			// audio pools.
			if(ConstInstance.getEffectLevel() == Effect_Level.High){ // 高品質
				BombEffectAmountManager.Init(5); // 爆炸同時發生的數量
				ObjectAmountManager.Init(5); // 物體的初始化數量
				EffectAmountManager.Init(5); //彈孔同時發生的數量
				ShellAmountManager.Init(40); //彈殼飛行特效的最大值
				AudioAmountManager.Init(8); //音效同時發生的數量			
			}else if(ConstInstance.getEffectLevel() == Effect_Level.Normal){ // 中品質
				BombEffectAmountManager.Init(3);
				ObjectAmountManager.Init(3);
				EffectAmountManager.Init(3);
				ShellAmountManager.Init(20);
				AudioAmountManager.Init(4);			
			}else{ // 低品質
				BombEffectAmountManager.Init(2);
				ObjectAmountManager.Init(2);
				EffectAmountManager.Init(2);
				ShellAmountManager.Init(5);				
				AudioAmountManager.Init(1);			
				// The low setting also turns off the wood, metal, concrete, blood and bullet-mark
				// impact effects on the WeaponsManager of this object.
				WeaponsManager wm = GetComponent("WeaponsManager") as WeaponsManager;
				wm.SetOpenWoodEffect(false);
				wm.SetOpenMetalEffect(false);
				wm.SetOpenConcreteEffect(false);
				wm.SetOpenBloodEffect(false);
				wm.SetOpenBulletMarkEffect(false);
			}
		}

		// Runs even when the quality is unchanged, so closing the pause menu reapplies the control
		// mode.
		inputControl.setControlMode();
	}

	// 是此場景，再重新被呼叫時，清除先前的暫存
	public override void reset(){ Time.timeScale = 1; }

	// Esc to use pause menu
	public override void showPauseMenu(bool isShowMenu){
		// Step 19 means the tutorial is finished, so the pause menu opens or closes normally;
		// closing it reapplies effect and control settings.
		if(teachingStep == 19){
			if(isShowMenu)
				inputControl.PlayOtherSound(0);
			setPause (isShowMenu);
			gamePauseHandler.showGamePause(isShowMenu); // show tab board
			if(!isShowMenu) resetEffect(); // 重設特效
			
		}else{ // 教學中按下的話，結束教學
			// During the tutorial, this key ends the tutorial and reloads the level.
			inputControl.PlayOtherSound(1);
			TeachingComplete();
		}

	}

	/// <summary>
	/// Clears the static way-point and flight-path data and restores normal time, so a reloaded
	/// scene does not keep this session's state or a paused time scale.
	/// </summary>
	public override void OnDestroy() {
		if(Debug.isDebugBuild) Debug.Log(name+"-> OnDestroy");
		
		EnemyWayPoint.clear();
		EnemyFlyPath.clear();
		reset();
	}

	// 給inputControl看敵人和Camera距離
	public override float GetEnemyToPlayerOffset(){ return EnemyToPlayerOffset; }

	/// <summary>
	/// Shows the campaign ready object (0) without the black mask.
	/// </summary>
	public override void ShowStageLevelObject(){
		AnimatedCameraMask.SetBlackMask(false);
		AddShowStageLevelObject(0);
	}
	
	/// <summary>
	/// Update notices the removal on the next frame and resumes aiming.
	/// </summary>
	public override void DestroyShowStageLevelObject(){
		if(myShowStageLevelObject != null) Destroy(myShowStageLevelObject);
	}
	
	/// <summary>
	/// Replaces the current stage object, pauses aiming and blocks spawning until the new object is
	/// gone.
	/// </summary>
	public override void AddShowStageLevelObject(int idx){ // 加入前先刪除原本的stage字串
		// An index outside the array is only reported in debug builds, and nothing is shown.
		if(idx >= showStageLevelObject.Length){
			if(Debug.isDebugBuild) Debug.LogError(" *GameControl - AddShowStageLevelObject - idx("+idx+") >= showStageLevelObject.Length("+showStageLevelObject.Length+")");
		}else if(showStageLevelObject[idx] != null){ // 檢查是否有該物件
			if(myShowStageLevelObject != null)	Destroy(myShowStageLevelObject);
			// While teachingStep is 0, a request for index 0 shows object 1 instead, without the
			// level numbers.
			if(teachingStep == 0 && idx == 0){
				myShowStageLevelObject = Instantiate(showStageLevelObject[1], showStageLevelDummy.position,showStageLevelDummy.rotation) as GameObject;
				myShowStageLevelObject.SetActiveRecursively(false);
				myShowStageLevelObject.active = true;
			}else{
				myShowStageLevelObject = Instantiate(showStageLevelObject[idx], showStageLevelDummy.position,showStageLevelDummy.rotation) as GameObject;
				// A ready object starts with every child inactive and only its root active; the
				// campaign one also gets the 1-based level and sublevel numbers.
				if(idx == (ConstInstance.gameMode == GameMode.Campaign ? 0 : 1)){ // 顯示Ready
					myShowStageLevelObject.SetActiveRecursively(false);
					myShowStageLevelObject.active = true;
					
					if(ConstInstance.gameMode == GameMode.Campaign){ // 若是Campaign
						ShowStageEvent showStageEvent = (ShowStageEvent) myShowStageLevelObject.GetComponent("ShowStageEvent");
						if(showStageEvent != null) showStageEvent.SetLevel(ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]+1, ConstInstance.subLevelSelectIndex+1);
					}
				
				}
			}
		
		
			// Aiming is paused for any stage object, not only ready objects.
			inputControl.PauseAim(); // 彈道旋轉角度暫停
			isShowStageWord = true;
		}else if(Debug.isDebugBuild) Debug.LogError(" *GameControl - Start - showStageLevelObject is Empty !");
		
	}

	/// <summary>
	/// Runs the tutorial steps: each handled step here has an odd number and moves the step one up,
	/// to an even value that this method leaves as it is.
	/// </summary>
	public override void TeachingUpdate(){ // 教學加入的動作
		// Nothing runs once the tutorial is finished (19) or when the scene has no tutorial
		// handler.
		if(teachingStep != 19){
			if(gameTeachingHander != null){
				//START
				if(teachingStep == 1){ // 1:START
					// Step 1 advances after just over 0.1 s of scaled time.
					teachingTimeCnt += Time.deltaTime;
					if(teachingTimeCnt > 0.1f){
						teachingStep++;
						gameTeachingHander.SetStepBGNext();
						teachingTimeCnt = 0;
					}
				}else if(teachingStep == 3){  // aiming
					// Step 3 advances at once and shows the aiming hint.
					teachingStep++;
					gameTeachingHander.SetStepBGNext();
					gameTeachingHander.EnableAimTexture(true);
				}else if(teachingStep== 5){ // 紅框框住敵人
					
					// teaching specail
					if(EnemyObject[0]){
						EnemyAI_Base obj = (EnemyObject[0].GetComponent(typeof (EnemyAI_Base)) as EnemyAI_Base);
						// Step 5 waits until the first enemy's Stop() call reports true for a
						// total of more than 2 s.
						if(obj.Stop()){
							teachingTimeCnt += Time.deltaTime; // 教學中的小計時器
							if(teachingTimeCnt > 2){
								teachingTimeCnt = 0;
								teachingStep++;
								gameTeachingHander.EnableAimTexture(false);
								
								// fire
								gameTeachingHander.EnableFireTexture(true); // 設置fire文字訊息
	
								// 紅框框住敵人
								Vector3 enemyPos = Vector3.zero;
								// Marks the enemy whose x position is closest to 0 in absolute
								// value, starting from the first one.
								if( EnemyObject.Length > 0) enemyPos = EnemyObject[0].transform.position;
								for(int j = 0; j < EnemyObject.Length; j++){
									if(EnemyObject[j]){
										if(Mathf.Abs(enemyPos.x) > Mathf.Abs(EnemyObject[j].transform.position.x)) enemyPos = EnemyObject[j].transform.position;
										Debug.Log("j : "+j+" , pos:"+enemyPos+" ,  transform: "+EnemyObject[j].transform.position);
									}
								}
								gameTeachingHander.EnableEnemyTexture(true,enemyPos);	

							}
						}
					}
					
				}else if(teachingStep == 7){
					// Step 7 hides the fire and enemy hints after 2 s.
					teachingTimeCnt += Time.deltaTime;
					if(teachingTimeCnt > 2){
						teachingTimeCnt = 0;
						teachingStep++;
						gameTeachingHander.EnableFireTexture(false);
						gameTeachingHander.EnableEnemyTexture(false,Vector3.zero);
		
						gameTeachingHander.SetStepBGNext();
					}
					
				}else if(teachingStep == 9){ // reloading
					teachingStep++;
					gameTeachingHander.SetStepBGNext();
					gameTeachingHander.EnableReloadTexture(true);
				}else if(teachingStep == 11){// reloaded
					teachingTimeCnt += Time.deltaTime; // 教學中的小計時器
					if(teachingTimeCnt > 2){
						teachingStep++;
						teachingTimeCnt = 0;
						gameTeachingHander.EnableReloadTexture(false);
						gameTeachingHander.EnableSwitchWTexture(true);
			
					}

				}else if(teachingStep == 13){// switch
					teachingStep++;
					gameTeachingHander.EnableSwitchWTexture(false);
					gameTeachingHander.EnableGrenadeTexture(true);
					
				}else if(teachingStep == 15){ // grenade
					teachingTimeCnt += Time.deltaTime; // 教學中的小計時器
					if(teachingTimeCnt > 3){
						teachingTimeCnt = 0;
						teachingStep++;
						
						gameTeachingHander.EnableGrenadeTexture(false);
		
						gameTeachingHander.SetStepBGNext();
					}
				}else if(teachingStep == 17){ // clear the teaching text & leave it
					teachingStep++;
					gameTeachingHander.SetStepBGNext();
					
					// 最後離開教學腳本
					TeachingComplete();
				}
				
				// 每過 0.5 sec 停止所有敵人
				teachingEnemyTimeCnt += Time.deltaTime;
				// About every half second, every enemy spawned so far is stopped, so none moves on
				// during the tutorial.
				if(teachingEnemyTimeCnt > 0.5f){
					teachingEnemyTimeCnt = 0;
					EnemyAI_Base enemyAI = null;
					// Only slots below currentEnemyIndex are active; the rest have not spawned
					// yet.
					for(int i = 0; i < currentEnemyIndex; i++){
						if(EnemyObject[i]){
							// 教學模式停止所有敵人
							enemyAI = (EnemyObject[i].GetComponent(typeof (EnemyAI_Base)) as EnemyAI_Base);
							if(enemyAI) enemyAI.Stop();
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Marks the tutorial as finished, clears the help counter, saves both records to file and
	/// reloads the current main level.
	/// </summary>
	public override void TeachingComplete(){
		teachingStep = 19;
		playerInfo.showHelpCnt = 0;
		ConstInstance.storeData(StoreDataType.PlayerInfo,true);
		
		ConstInstance.hasTeaching = 1;
		ConstInstance.storeData(StoreDataType.Teaching,true);
		
		ConstInstance.writeFile();
		
		// Reloads with a 0.5 s fade, which also discards all state of this session.
		LevelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]],0.5f);
	}
	
	public override void doRevive(bool useMoney){
		gameReviveHandler.showReviveConfirm(false,0);
		if(useMoney){ // 若使用遊戏錢購買，則扣除該值且寫檔
			// Only a money revive deducts the cost and saves; a purchase revive skips this.
			ConstInstance.updatePlayerMoney(-gameReviveHandler.getReviveCost());
			ConstInstance.writeFile();
		}
		
		reviveState = REVIVE_STATE.REVIVE_READY;
		
		// The same effects as a bomb pickup and a helmet pickup, called with null, so no popup
		// appears and hitItemCount does not change.
		hitItem(DropItem.WalkieTalkie,null,0); // bomb!!
		hitItem(DropItem.Helmet,null,0); // armor
		// Lowers god-mode time to 3 s for this revive and for any later Helmet pickup in this
		// session, since nothing restores the earlier value.
		godModeTime = 3; // for few sec

		// setting for bullet number and GUI texture
		playerInfo.doReviveUpdateBullet();
		inputControl.updateBulletText(0);
		inputControl.updateBulletText(1);
		inputControl.updateBulletText(2);			

		// setting for player status
		playerInfo.hp = PlayerInfo.MAX_HP;

		// setting for hud
		gui_playerHP.text = String.Format("{0:000}",playerInfo.hp);
		gui_playerDefent.text = String.Format("{0:000}",playerInfo.defent);
		if(barPlayerHPScript) barPlayerHPScript.setBarWidth(playerInfo.hp);
		if(barPlayerDefentScript) barPlayerDefentScript.setBarWidth(playerInfo.defent);

		// Unpausing also resumes enemies and restores the time scale.
		setPause (false);
	}

	/// <summary>
	/// Stops the revive timeout in Update while a purchase is in progress.
	/// </summary>
	public override void doReviveIAP(){ 
		isWaitRevivalIAP = true;
	}

	/// <summary>
	/// Update's revive branch runs only in REVIVE_ASK, so this ends the timeout check but neither
	/// ends the game nor unpauses.
	/// </summary>
	public override void cancelRevive(){ reviveState = REVIVE_STATE.REVIVE_FAIL; }

	public override void Main(){}
}
