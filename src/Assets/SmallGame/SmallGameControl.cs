/*
 * Controls a wave-based shooting level. NextWave arms the conveyor's troop points with the counts
 * in WaveNumbers, and enemy callbacks keep the counts of enemies still to spawn, alive, killed and
 * exited, mirrored into GUI texts. Update runs waves only while no stage word object is on screen,
 * and sends exit and menu input to the pause menu. After game over it waits three real-time
 * seconds, then pauses and shows the result. setPause freezes this controller, input, tagged
 * enemies and Time.timeScale together, and effect pool sizes follow the effect level.
 */
using UnityEngine;

using Paladin.Util;
using Paladin.GUI;

using System;

[Serializable]
public class SmallGameControl:GameControlBase
{
	[Serializable]
	public enum GAME_RESULT
	{
		LEVEL_FAIL = 0,
		LEVEL_CLEAR = 1
	}
	
	//GUIText Object
	public GUIText gui_leftCount;
	public GUIText gui_totalShot;
	public GUIText gui_totalHit;
	public GUIText gui_headShot;
	public GUIText gui_hitRate;
	public GUIText gui_currentEnemyCount;
	public GUIText gui_Wave;
	public GUIText gui_ShootDown;
	public GUIText gui_playerHP;
	
	//Pause GameObject and Script
	public GameObject gamePauseObject;
	private SmallGamePauseHandler gamePauseHandler;
	
	//Result GameObject and Script
	public GameObject gameResultObject;
	private SmallGameResultHandler gameResultHandler;
	
	//Texture
	public GUITexture[] menuTextures;
	
	//Buttons
	private CustomButton[] menuButtons;
	
	
	/// <summary>
	/// Enemies spawned and still in play; subLeftEnemyCount raises it, killEnemy and eraseEnemy
	/// lower it.
	/// </summary>
	private int currentEnemyCount;
	/// <summary>
	/// Enemies of the current wave not yet spawned; NextWave only advances once this is zero.
	/// </summary>
	private int LeftEnemyCount;
	private int killEnemyCount;
	/// <summary>
	/// Enemies that got away; reaching exitCount ends the game.
	/// </summary>
	private int enemyExitCount;
	
	public int[] WaveNumbers;
	/// <summary>
	/// Index of the next entry in WaveNumbers, while realWaveNumCnt keeps counting after the last
	/// entry is reused.
	/// </summary>
	private int WaveNumCnt;
	
	[HideInInspector]
	public int realWaveNumCnt;
	
	
	public GameObject ConveyorObject;
	
	public float EnemyToPlayerOffset = 1f;
	
	private InputControl inputControl;
	
	private Effect_Level effectLevel = Effect_Level.Null;
	
	/// <summary>
	/// Real-time seconds between setGameOver and the result screen.
	/// </summary>
	private float gameOverTimePeriod = 3f;
	private int gameOverFrameCount;
	private float gameOverTimePass;
	private bool isGameOver;
	
	//0: Failure, 1: Clear
	private GAME_RESULT gameResult;
	
	[HideInInspector]
	public string[] gameResultText = new string[] { "LEVEL FAILED", "LEVLE CLEAR" };
	  
	
	private PlayerInfo playerInfo;
	
	//scenario, level
	public Transform showStageLevelDummy;
	public GameObject[] showStageLevelObject;
	private GameObject myShowStageLevelObject;
	private bool isShowStageWord;
	
	public int exitCount = 10;
	
	public float waitNextWaveTime = 3f;
	
	private float waitNextWaveTimeCnt;
	
	
	/// <summary>
	/// Replaces any shown stage word object with a new copy of showStageLevelObject[idx] at the
	/// dummy's pose and pauses aiming. Update resumes aim once the copy reads as null, which Unity
	/// reports for destroyed objects.
	/// </summary>
	public override void  AddShowStageLevelObject(int idx)
	{
		if(idx >= showStageLevelObject.Length)
		{
			if(Debug.isDebugBuild)
				Debug.LogError(" *GameControl - AddShowStageLevelObject - idx(" + idx + ") >= showStageLevelObject.Length(" + showStageLevelObject.Length + ")");
			
			return ;
		}
		
		if(showStageLevelObject[idx] != null)
		{
			if(myShowStageLevelObject != null)
				GameObject.Destroy(myShowStageLevelObject);
			
			myShowStageLevelObject = GameObject.Instantiate(showStageLevelObject[idx], this.showStageLevelDummy.position, this.showStageLevelDummy.rotation) as GameObject;
			
			// Entry 0 starts with all children inactive and only its root active.
			if(idx == 0)
			{
				myShowStageLevelObject.SetActiveRecursively(false);
				myShowStageLevelObject.active = true;
			}
			
			inputControl.PauseAim();
			isShowStageWord = true;
		}
		else if(Debug.isDebugBuild)
			Debug.LogError(" *SmallGameControl - Start - showStageLevelObject is Empty !");
	}
	
	
	public override void  Awake()
	{
		useGUILayout = false;
		playerInfo = ConstInstance.getPlayerInfo();
		playerInfo.resetGameInfo();
		
		if (Debug.isDebugBuild)
			Debug.Log(" SmallGameControl Awake");
	}
	
	public override void  Start()
	{
		base.Start();
		
		if(Debug.isDebugBuild)
			Debug.Log("SmallGameControl Start()");
		
		preAllocation();
		
		inputControl = (InputControl)this.gameObject.GetComponent(typeof(InputControl));
		
		
		//Pause GameObject and Script
		gamePauseHandler = (SmallGamePauseHandler)gamePauseObject.GetComponent(typeof(SmallGamePauseHandler));
		// Called with true then false so the pause menu ends hidden; the result screen below
		// follows the same order.
		gamePauseHandler.showGamePause(true);
		gamePauseHandler.showGamePause(false);
		
		
		//Result GameObject and Script
		gameResultHandler = (SmallGameResultHandler)gameResultObject.GetComponent(typeof(SmallGameResultHandler));
		gameResultHandler.showGameResult(true);
		gameResultHandler.showGameResult(false);
		
		
		//Buttons
		menuButtons = new CustomButton[menuTextures.Length];
		for(int i = 0; i < menuTextures.Length; ++i)
		{
			menuButtons[i] = new CustomButton(this.menuTextures[i]);
		}
		
		// Runs after inputControl is found, since resetEffect calls inputControl.setControlMode
		// and AddShowStageLevelObject calls inputControl.PauseAim.
		resetGUI();
		resetEffect();
		
		AddShowStageLevelObject(0);
	}
	
	public override void  Update()
	{
		if(isPause)
		{
			return ;
		}
		
		// Waves only start or advance while no stage word object is shown, and this check also
		// runs during game over.
		if(this.myShowStageLevelObject == null)
			NextWave();
		
		if(isGameOver)
		{
			// realtimeSinceStartup keeps running when timeScale is 0, so the delay is in real
			// seconds; e.g. game over at 100.0 shows results once it passes 103.0.
			if(Time.realtimeSinceStartup > this.gameOverTimePass + this.gameOverTimePeriod)
			{
				this.setPause(true);
				this.gameResultHandler.showGameResult(true);
				this.gameResultHandler.checkUnlockPopUp();
				
				AnimatedCameraMask.SetBlackMask(false);
			}
		}
		else
		{
			if(Utility.onExit_check())
			{
				showPauseMenu(true);
				return ;
			}
		
			//check to click menu
			for(int i = 0; i < menuTextures.Length; ++i)
			{
				if(Utility.onButtonFocused_check(menuButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) && 
					Utility.onButtonClicked_check(menuButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				{
					showPauseMenu(true);
					return ;
				}
			}
			
			if(!isShowStageWord)
				return;
				
			if(this.myShowStageLevelObject == null)
			{
				isShowStageWord = false;
				inputControl.ResumeAim();
			}
		}
	}
	
	
	// GameControlProtocol
	public override void  NextWave()
	{
		// Example with WaveNumbers {5, 8}: the first call sets LeftEnemyCount 5, WaveNumCnt 1 and
		// wave 001. Once those 5 have spawned, none remain in play and waitNextWaveTime seconds
		// have passed, it sets 8 and wave 002.
		if(WaveNumCnt < WaveNumbers.Length)
		{
			if(LeftEnemyCount == 0)
			{
				//conveyor states
				int i = 0;
				TroopsPointBase[] troops = ConveyorObject.GetComponentsInChildren<TroopsPointBase>();
				for(int ii = troops.Length; i < ii; ++i)
				{
					troops[i].SetStopState();
				}
				
				//wait 3 seconds
				if(WaveNumCnt > 0)
				{
					// From the second wave on, the gap timer only accumulates once no spawned
					// enemy remains in play.
					if(currentEnemyCount > 0)
						return ;
					
					waitNextWaveTimeCnt += Time.deltaTime;
					if(waitNextWaveTimeCnt < waitNextWaveTime)
						return ;
				}
				
				LeftEnemyCount = WaveNumbers[WaveNumCnt];
				
				//change conveyor state
				int j = 0;
				TroopsPointBase[] troops2 = ConveyorObject.GetComponentsInChildren<TroopsPointBase>();
				for(int jj = troops2.Length; j < jj; ++j)
				{
					troops2[j].SetWave(WaveNumCnt);
					troops2[j].SetPlayState();
				}
				
				waitNextWaveTimeCnt = 0;
				
				WaveNumCnt++;
				updateWave();
			}
		}
		else
		{
			if(LeftEnemyCount == 0)
			{
				// Past the last entry, the last wave's count is reused with no wait and no troop
				// state change.
				LeftEnemyCount = WaveNumbers[WaveNumbers.Length - 1];
				updateWave();
			}
		}
	}
	
	
	public override void  killEnemy(GameObject gameObject)
	{
		if(Debug.isDebugBuild)
			Debug.Log(gameObject.name + " be killed!");
		
		currentEnemyCount--;
		if(this.gui_currentEnemyCount)
		{
			this.gui_currentEnemyCount.text = "CEn:" + currentEnemyCount;
		}
		
		updateKill();
	}
	
	public override void  eraseEnemy(GameObject gameObject)
	{
		// Escaped enemies leave play like kills do, but count toward exitCount instead of kills.
		currentEnemyCount--;
		if(this.gui_currentEnemyCount)
		{
			this.gui_currentEnemyCount.text = "CEn:" + currentEnemyCount;
		}
		
		enemyExitCount++;
		// Shows exits left over the limit, e.g. exitCount 10 with 3 exits gives 7/10.
		gui_playerHP.text = string.Format("{0:0}" + "/" + "{1:0}", this.exitCount - this.enemyExitCount, this.exitCount);
		
		
		// isGameOver stops further exits from calling setGameOver again; passing false records
		// LEVEL_CLEAR.
		if(!isGameOver && enemyExitCount >= this.exitCount)
		{
			setGameOver(false);
		}
	}
	
	public override void  updateKill()
	{		
		killEnemyCount++;
		playerInfo.updateKill();
		this.gui_ShootDown.text = string.Format("{0:000}", playerInfo.kill);
	}
	
	public override void  updateWave()
	{
		realWaveNumCnt++;
		this.gui_Wave.text = string.Format("{0:000}", realWaveNumCnt);
	}
	
	public override void  subLeftEnemyCount(int cnt)
	{
		// cnt enemies join play, but the count still to spawn drops by one per call.
		currentEnemyCount += cnt;
		LeftEnemyCount--;
		if(this.gui_leftCount)
		{
			this.gui_leftCount.text = "En:" + LeftEnemyCount;
		}
		if(this.gui_currentEnemyCount)
		{
			this.gui_currentEnemyCount.text = "CEn:" + currentEnemyCount;
		}
	}
	
	public override int GetLeftEnemyCount()
	{
		return LeftEnemyCount;
	}
	
	public override void  updateShot()
	{	
		playerInfo.updateShot();
		if(this.gui_totalShot)
			this.gui_totalShot.text = "TS:" + playerInfo.totalShotCount;
		// Percent of shots that hit, 0 before any shot so nothing divides by zero; e.g. 3 hits of
		// 4 shots shows 75%.
		if(this.gui_hitRate)
			this.gui_hitRate.text = "HR:" + (playerInfo.totalShotCount <= 0 ? 0 : Mathf.RoundToInt(playerInfo.hitCount * 100 / playerInfo.totalShotCount)) + "%";
	}
	
	public override void  updateHit(bool isHit)
	{
		playerInfo.updateHit(isHit);
		
		if(this.gui_totalHit)
			this.gui_totalHit.text = "TH:" + playerInfo.hitCount;
		if(this.gui_hitRate)
			this.gui_hitRate.text = "HR:" + (playerInfo.totalShotCount <= 0 ? 0 : Mathf.RoundToInt(playerInfo.hitCount * 100 / playerInfo.totalShotCount)) + "%";
	}
	
	/// <summary>
	/// Starts the delay Update checks, stores LEVEL_FAIL when isDead and LEVEL_CLEAR otherwise, and
	/// locks input keys.
	/// </summary>
	public override void  setGameOver(bool isDead)
	{
		isGameOver = true;
		
		this.gameOverTimePass = Time.realtimeSinceStartup;
		this.gameOverFrameCount = 0;
		
		gameResultHandler.updateResults(playerInfo.getResult(), isDead);
		gameResult = isDead ? GAME_RESULT.LEVEL_FAIL : GAME_RESULT.LEVEL_CLEAR;
		
		inputControl.lockKey(true);
		
		AnimatedCameraMask.SetBlackMask(true);
		
		// While this stage word object exists, Update keeps waves from advancing.
		AddShowStageLevelObject(1);
	}
	
	/// <summary>
	/// Fills 1024 blocks of 1024 bytes, about 1 MB, and drops every reference so the whole set
	/// becomes garbage. Runs on Start and on each resume, after setPause(true) has forced a
	/// collection.
	/// </summary>
	public override void  preAllocation()
	{
		int blockCount = 1024;
		int blockSize = 1024;
		object[] temp = new object[blockCount];
		for(int i = 0; i < blockCount; ++i)
		{
			temp[i] = new byte[blockSize];
		}
		temp = null;
	}
	
	public override void  Pause()
	{
		isPause = true;
	}
	public override void  Resume()
	{
		isPause = false;
	}
	
	public override void  setPause(bool pause)
	{
		if(pause)
		{
			Pause();
			inputControl.Pause();
			System.GC.Collect();
		}
		else
		{
			Resume();
			inputControl.Resume();
			preAllocation();
		}
		
		// Every object tagged Tag_Enemy that has an EnemyAI_Base is paused or resumed to match.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Tag_Enemy");
		EnemyAI_Base enemyAI = null;
		for(int ii = 0; ii < enemies.Length; ++ii)
		{
			if(enemies[ii])
			{
				enemyAI = (EnemyAI_Base)enemies[ii].GetComponent(typeof(EnemyAI_Base));
				if(enemyAI != null)
				{
					if(pause)
						enemyAI.Pause();
					else
						enemyAI.Resume();
				}
			}
		}
		
		// timeScale 0 also makes deltaTime 0, freezing physics and timers in every script while
		// paused.
		Time.timeScale = pause ? 0 : 1;
	}
	
	public override void  resetGUI()
	{
		if(this.gui_leftCount)
			this.gui_leftCount.text = "En:" + LeftEnemyCount;
			
		if(this.gui_totalShot)
			this.gui_totalShot.text = "TS:" + playerInfo.totalShotCount;
			
		if(this.gui_totalHit)
			this.gui_totalHit.text = "TH:" + playerInfo.hitCount;
			
		if(this.gui_hitRate)
			this.gui_hitRate.text = "HR:" + (playerInfo.totalShotCount <= 0 ? 0 : Mathf.Round(playerInfo.hitCount * 100 / playerInfo.totalShotCount)) + "%";
			
		// gui_headShot shows the exit count, and only resetGUI writes it.
		if(this.gui_headShot)
			this.gui_headShot.text = "Exit:" + enemyExitCount;
			
		if(this.gui_currentEnemyCount)
			this.gui_currentEnemyCount.text = "CEn:" + currentEnemyCount;
		
		this.gui_Wave.text = string.Format("{0:000}", realWaveNumCnt);
		this.gui_playerHP.text = string.Format("{0:0}" + "/" + "{1:0}", this.exitCount - this.enemyExitCount, this.exitCount);
		this.gui_ShootDown.text = string.Format("{0:000}", playerInfo.kill);
	}
	
	//effect control
	public override void  resetEffect()
	{
		if(Debug.isDebugBuild)
			Debug.Log("resetEffect() = " + ConstInstance.getEffectLevel());
		
		// Pools are only rebuilt when the level differs from the last one seen; effectLevel starts
		// as Null.
		if(this.effectLevel != ConstInstance.getEffectLevel())
		{
			this.effectLevel = ConstInstance.getEffectLevel();
			
			if(ConstInstance.getEffectLevel() == Effect_Level.High)
			{
				//set All
				BombEffectAmountManager.Init(5);
				EffectAmountManager.Init(5);
				AudioAmountManager.Init(8);
			}
			else if(ConstInstance.getEffectLevel() == Effect_Level.Normal)
			{
				BombEffectAmountManager.Init(3);
				EffectAmountManager.Init(3);
				AudioAmountManager.Init(4);
			}
			else
			{
				// Any other level uses the smallest pools and turns off the impact, blood and
				// bullet mark effects on the WeaponsManager.
				BombEffectAmountManager.Init(2);
				EffectAmountManager.Init(2);
				AudioAmountManager.Init(2);
				
				WeaponsManager wManager = (WeaponsManager)gameObject.GetComponent("WeaponsManager");
				wManager.SetOpenWoodEffect(false);
				wManager.SetOpenMetalEffect(false);
				wManager.SetOpenConcreteEffect(false);
				wManager.SetOpenBloodEffect(false);
				
				wManager.SetOpenBulletMarkEffect(false);
			}
		}
		
		inputControl.setControlMode();
	}
	
	public  override void  reset()
	{
		Time.timeScale = 1;
	}
	
	public override void  showPauseMenu(bool isShowMenu)
	{
		if(isShowMenu)
			inputControl.PlayOtherSound(0);
		
		setPause(isShowMenu);
		gamePauseHandler.showGamePause(isShowMenu);
		
		// Closing the menu checks the effect level again, so a change takes effect on resume.
		if(!isShowMenu)
		{
			resetEffect();
		}
	}
	
	public override void  OnDestroy()
	{
		if(Debug.isDebugBuild)
			Debug.Log(name + "-> OnDestroy");
		
		// clear EnemyWayPoint
		EnemyWayPoint.clear();
		EnemyFlyPath.clear();
		
		// timeScale is global, so resetting it keeps a scene left while paused from staying
		// frozen.
		reset();
	}
	
	public override float GetEnemyToPlayerOffset()
	{
		return EnemyToPlayerOffset;
	}
	
	
}
