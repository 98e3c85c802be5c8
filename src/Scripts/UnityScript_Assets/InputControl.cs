/*
 * Turns touches, mouse input and XperiaPlayInput keys and sticks into aiming and weapon actions
 * for two guns and a grenade slot. Awake scales thresholds and fetches playerInfo, then Start
 * loads per-weapon stats from WeaponsManager, applies the control mode and selects a weapon, so
 * Awake must run first. Each Update sends at most two touches to the fire button, the side buttons
 * or the aim panel, then reads the pad. doAttack spends ammo and casts rays through FireOneShot. A
 * button index in weaponMode (2 to 4) minus WEAPON_BUTTON_A gives the slot (0 to 2) used by every
 * per-weapon array and by playerInfo.
 */
using UnityEngine;
using System.Collections;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class InputControl : MonoBehaviour
{
	/// <summary>
	/// Aim panel for Touch mode: setControlMode sizes its pixelInset to the screen divided by
	/// sensitivityValue, and Update uses that rect as the hit area for the aim finger; after a
	/// short intro flash it is shown only while that finger strays outside it.
	/// </summary>
	public GUITexture gui;	//touch panel
	
	/// <summary>
	/// These indices are static and not readonly, so an assignment anywhere changes them for every
	/// instance; weapon data arrays are indexed by the button index minus WEAPON_BUTTON_A.
	/// </summary>
	[System.NonSerialized]
	public static int WEAPON_FIRE = 0;	//reserved array index for FIRE button
	[System.NonSerialized]
	public static int WEAPON_RELOAD = 1;	//reserved array index for RELOAD button
	[System.NonSerialized]
	public static int WEAPON_BUTTON_A = 2;	//reserved array index for weapon A
	[System.NonSerialized]
	public static int WEAPON_BUTTON_B = 3;	//reserved array index for weapon B
	[System.NonSerialized]
	public static int WEAPON_BUTTON_C = 4;	//reserved array index for grenade
	/// <summary>
	/// InitWeaponsData loops weaponTexture.Length - WEAPON_BUTTON_A times, so this array's length
	/// of 5 also fixes the number of weapon slots at 3.
	/// </summary>
	public GUITexture[] weaponTexture = new GUITexture[5];		//each button texture	//0~4: Fire , Reload , Weapon A, Weapon B , Grenade
	/// <summary>
	/// Indexed by slot (0 to 2), not by button index; updateBulletText writes slot 2 as a bare
	/// count and slots 0 and 1 as "count/total".
	/// </summary>
	public GUIText[] bulletText = new GUIText[3];		//each weapon's bullet text //0~2: Weapon A, Weapon B , Grenade
	/// <summary>
	/// Hidden in Awake and shown only while reloadBullet waits; its AnimatedTextureUV is run once
	/// for the reload duration.
	/// </summary>
	public GameObject reloadAnimation;	
	protected CustomButton[] weaponButton;

	/// <summary>
	/// Stays 0 until the first switch; setAimMode and setAimPosition(bool) read 0 as "no earlier
	/// cursor to copy from", and ThrowGrenadeToAttack restores weaponMode from it.
	/// </summary>
	protected int lastWeaponMode = 0;	//previous weapon mode as record
	/// <summary>
	/// 0 means not chosen yet: setWeaponMode then picks the first equipped slot with rounds in its
	/// magazine and stores its button index (2, 3 or 4).
	/// </summary>
	public int weaponMode = 0;		//current weapon mode
	
	//sub/grenade terms
	public bool canUseGrenade = true;	//the game mode can use grenades
	
	//different game mode only has one weapon methods.
	public bool canChangeWeapon = true;  //the game mode can change weapon

	//weapon tips
	public GUIText weaponTips;		//weapon tip of authorized language
	public GUITexture weaponTipsTexture;	//weapon tip of none alphabet language
	/// <summary>
	/// Line width passed to Utility.lineWrap when an en_US tip is shown.
	/// </summary>
	protected int chars_per_Line = 32;	//the text chars which need to be wrap of  each line
	protected bool isShowTips;		//whether display tip text
	/// <summary>
	/// Update hides a tip once tipsPasstime exceeds this many seconds; showWeaponTips restarts the
	/// count each time a tip is shown.
	/// </summary>
	protected float tipsShowTime = 2.0f;	//stop displaying text time
	protected float tipsPasstime = 0;	//process display time

	//weapon data
	protected int[] bulletMagazineCount = new int[3];
	/// <summary>
	/// Per-slot weapon stats (index 0 to 2), filled in InitWeaponsData from WeaponsManager columns
	/// 0 to 10 in field order; slots without equipment keep zeros.
	/// </summary>
	protected int[] bulletMagazineTotal = new int[3];
	protected int[] bulletShootMode = new int[3];
	protected float[] WeaponShootTime = new float[3];
	protected int[] WeaponAccuracyDeviation = new int[3];
	protected int[] WeaponRecoil = new int[3];
	protected float[] WeaponPower = new float[3];
	protected float[] WeaponPowerReduction = new float[3];
	protected float[] bulletReloadTime = new float[3];
	protected float[] WeaponRecoveryUnit = new float[3];
	protected float[] WeaponRecoveryTime = new float[3];
	protected int[] hitFlyPower = new int[3];
	/// <summary>
	/// Seconds since the slot last fired: Update adds deltaTime every frame and doAttack fires only
	/// once this exceeds WeaponShootTime, then sets it back to 0.
	/// </summary>
	protected float[] WeaponCoolTime = new float[3];
	/// <summary>
	/// Set by checkFireMode; when true Update fires every frame the fire finger is down, otherwise
	/// only on the frame the touch begins.
	/// </summary>
	protected bool isRepeatFire;
	/// <summary>
	/// Shared by reloadBullet and changeWeaponMode: a switch sets reloadInterrupt and waits for
	/// reloadBullet to clear isReloading before changing weapon.
	/// </summary>
	protected bool isReloading;
	protected bool reloadInterrupt;
	protected AnimatedTextureUV animatedTextureUV;
	protected bool isSniperMode;
	/// <summary>
	/// Set by the grenade overload of FireOneShot when a grenade's damage is at most
	/// LevelData.Grenade_Damage_Min; Update counts flashTime down by deltaTime, so the flash lasts
	/// a number of seconds equal to that damage value.
	/// </summary>
	protected bool isFlashed;
	protected float flashTime;
	protected float WEAPON_ALPHA_DISABLED = 0.125f;
	protected float WEAPON_ALPHA_NORMAL = 0.25f;
	protected float WEAPON_ALPHA_FOCUS = 0.375f;

	//control
	public Game_Control controlMode = Game_Control.Touch;
	/// <summary>
	/// Lerp ends for sensitivityValue; Awake overwrites the defaults from screen width, and
	/// setControlMode picks the point between them from sensitivityDegree.
	/// </summary>
	public float sensitivityMax_Touch = 4;
	public float sensitivityMin_Touch = 1.2f;
	public float sensitivityMax_Relative = 4;
	public float sensitivityMin_Relative = 1.2f;
	/// <summary>
	/// Divided by 10 to give the lerp factor; Mathf.Lerp clamps that factor to 0..1, so degrees
	/// above 10 act as 10.
	/// </summary>
	protected int sensitivityDegree = 5;
	/// <summary>
	/// Movement summed since the last aim update; cleared after each update and by ResetLeft.
	/// </summary>
	protected Vector2 AccumulativeMoveDistance;
	protected Vector2 lastPosition = Vector2.zero;
	protected Vector2 lastdetaPosition = Vector2.zero;
	/// <summary>
	/// Jitter thresholds in pixels, scaled by screen width in Awake and multiplied by the shake
	/// level before use.
	/// </summary>
	protected float MinmumTouchMoveDistance = 0.75f;
	protected float MinmumRelativeMoveDistance = 0.75f;
	/// <summary>
	/// Origin of the aim panel; subtracted from a touch before it is scaled to screen space.
	/// </summary>
	protected Vector2 TouchRect_Offset = new Vector2((float)0,(float)0);
	/// <summary>
	/// Touch mode: the panel measures screen size divided by this value and touches are multiplied
	/// by it, so the panel maps onto the full screen. With a value of 2 on a 960x640 screen the
	/// panel is 480x320, and a touch at (240,160) aims at (480,320).
	/// </summary>
	protected float sensitivityValue;
	/// <summary>
	/// Speed band for CalcPrecisionValue: displacement per PrecisionTimePeriod below the minimum
	/// gets full damping, above the maximum none. Both are scaled by screen width in Awake.
	/// </summary>
	protected float PrecisionMinmumDistance = 2f;
	protected float PrecisionMaxmumDistance = 10f;
	protected float PrecisionTimePeriod = 0.05f;
	/// <summary>
	/// Damping factor per shake level, indexed by ConstInstance.getShakeLevel(), so the level must
	/// stay within 0 to 3.
	/// </summary>
	protected float[] PrecisionEffectValue = new float[]{1f, 0.75f, 0.5f, 0.25f};
	/// <summary>
	/// When the aim finger leaves the panel, getTouchFixPostion moves the aim point to the panel
	/// edge; with fixFullDirection false only the top and right edges are tested.
	/// </summary>
	private bool fixTouchPostion = true;
	private bool fixFullDirection;
	private bool showTouchPanel = true;
	/// <summary>
	/// Intro flashing of the aim panel in Touch mode: Update toggles it every touchPanelFlashTime
	/// seconds until touchPanelTotalTime passes initShowTouchPanelTime, and setControlMode restarts
	/// it.
	/// </summary>
	private bool initShowTouchPanel = true;
	private float initShowTouchPanelTime = 3f;
	private float touchPanelFlashTime = 0.3f;
	private float touchPanelPassTime;
	private float touchPanelTotalTime;
	/// <summary>
	/// Ring buffer of the last five Relative-mode samples (real time and position);
	/// PrecisionCacheIndex points at the slot written next.
	/// </summary>
	protected int PrecisionCacheCount = 5;
	protected float[] PrecisionCacheTime = new float[5];
	protected Vector2[] PrecisionCachePosition = new Vector2[5];
	protected int PrecisionCacheIndex;

	//aim
	public GUITexture[] aimTexture = new GUITexture[3];
	/// <summary>
	/// aimTexture holds one aim cursor per slot, and aimCurser points at the active one (set in
	/// setAimMode); sniperTexture entries, filled in Start for shoot modes 2 and 4, replace the
	/// sniper cursor textures.
	/// </summary>
	public Texture2D[] sniperTexture = new Texture2D[2];
	protected GUITexture aimCurser;
	public Camera sniperCamera;
	public GUITexture sniperAimCurser;
	public GUITexture sniperAimCurser_In;
	public GameObject sniperDummy;
	/// <summary>
	/// Minigun cursor animation: four frames, where frame 0 is the cursor's own texture and the
	/// rest are loaded in Start.
	/// </summary>
	protected Texture2D[] aimM134Texture = new Texture2D[4];
	protected int aimM134TextureIdx;
	protected float aimM134TextureIdxCnt;
	protected int aimM134TextureKind;
	/// <summary>
	/// Spin-up thresholds on aimM134TimeCnt that choose aimM134TextureKind: at least 0.3 gives kind
	/// 3, at least 0.1 kind 2, above 0 kind 1, otherwise 0.
	/// </summary>
	protected float[] aimM134Time = new float[]{0f, 0.1f, 0.3f, 0.3f};
	protected float aimM134TimeCnt;
	/// <summary>
	/// Frame sequence per kind; 255 ends a sequence and sends the frame index back to 0.
	/// </summary>
	protected int[][] aimM134TextureList = new int[][]{new int[]{0, 255, 255}, new int[]{1, 255, 255}, new int[]{2, 3, 255}, new int[]{2, 3, 255}};
	/// <summary>
	/// Seconds each frame stays on screen for the matching kind.
	/// </summary>
	protected float[] aimM134TextureSpeed = new float[]{0f, 0.1f, 0.1f, 0.03f};
	/// <summary>
	/// Set by doAttack whenever slot A is firing; Update clears it every frame after reading it, so
	/// spin-up decays in any frame without a fire attempt.
	/// </summary>
	protected bool aimM134isFire;
	protected AdjustSniperCamera sniperCameraScript;
	protected AdjustGUIOnScreenScript sniperAimCurserScript;
	protected AdjustGUIOnScreenScript aimCurserScript;
	protected AdjustGUIOnScreenScript lastAimCurserScript;
	/// <summary>
	/// Holds a boxed float (the sniper dummy's screen depth); the (float) unboxing casts in Awake
	/// and setAimPosition require it to stay a float.
	/// </summary>
	protected object sniperDummy_Z;
	/// <summary>
	/// Finger claimed for aiming (left) and for the fire button (right); -1 means none.
	/// </summary>
	protected int lastLeftFingerId = -1;
	protected int lastRightFingerId = -1;
	protected Rect defaultRect;
	protected Vector2 guiTouchOffset;
	protected Vector2 guiCenter;
	protected ParticleEmitter hitParticles;
	protected bool isPause;
	protected bool islockKey;
	protected bool isFireAnimation;
	/// <summary>
	/// Fire kick: the normal cursor scales from fireAnimationScale back to 1 over
	/// fireAnimationPeriod seconds, while a sniper view is shifted up by a random amount up to
	/// SniperAnimationOffset and eased back.
	/// </summary>
	protected float fireAnimationPeriod = 0.2f;
	protected float fireAnimationDeltaTime;
	protected float fireAnimationScale = 1.2f;
	protected Vector2 fireAnimationShift;
	protected float SniperAnimationOffset = 10f;
	protected WeaponsManager myWM;
	[HideInInspector]
	public Vector2 ShellCasePosOffset;
	/// <summary>
	/// Distances along the aim ray, passed to Ray.GetPoint to place shell cases, thrown objects and
	/// the muzzle light.
	/// </summary>
	protected float ShellCaseZDepth = 1.5f;
	protected float GrenadeZDepth = 0.5f;
	protected float MGLGrenadeZDepth = 3f;
	protected float MGLGrenadeReviseY = -0.2f;
	[HideInInspector]
	public Vector2 fireLightPosOffset = new Vector2((float)0,(float)(-40));
	protected float fireLightZDepth = 1.5f;
	public LayerMask layerMask;
	/// <summary>
	/// Set per weapon by setWeaponMode and read by doAttack when it calls FireOneShot.
	/// </summary>
	protected float range;
	protected float force;
	protected float damage;
	protected Vector2 aimsave = Vector2.zero;
	protected AimHeart aimheartScript;
	protected GameControlBase gameControl;
	protected ItemHandler itemHandler;
	protected EnemyDoing enemyDoingScript;
	protected PlayerInfo playerInfo;
	protected XperiaPlayInput xplayInput;
	/// <summary>
	/// Key and stick sensitivity ends, overwritten in Awake and lerped in setControlMode. For the
	/// stick ratio the lerp runs from the _min field to the _max field, so with Awake's values a
	/// degree of 0 gives 14 and 10 gives 6.
	/// </summary>
	public float sensitivityMaxKey_max = 14;
	public float sensitivityMaxKey_min = 8;
	public float sensitivityMinKey_max = 1.2f;
	public float sensitivityMinKey_min = 0.8f;
	public float sensitivityMaxStick_max = 8;
	public float sensitivityMaxStick_min = 12;
	public float sensitivityMinStick_max = 20;
	public float sensitivityMinStick_min = 30;
	private AudioObjectResource playerFireSoundScript;
	private AudioSource fireAudioSource;
	private float teachingCnt;
	private float teachingMoveCnt;
	/// <summary>
	/// Parallel to weaponTipsTextureName: showWeaponTips uses the same TipsIndex (0 to 5) in one
	/// array or the other depending on locale, so both must keep the same length and order.
	/// </summary>
	private string[] weaponTipsString = new string[]{"Cannot change!!!\nYou just have current one weapon.", "Cannot change!!!\nAnother weapon's bullets have run out.", "Current weapon's bullet has run out! Auto change to sub-weapon.", "The grenade has run out!", "Cannot change weapon in this game mode.", "Cannot use grenades in this game mode!"};
	private string[] weaponTipsTextureName = new string[]{"font_game04", "font_game04", "font_game04", "font_game05", "font_game06", "font_game07"};

	/// <summary>
	/// Copies stats for each equipped slot from WeaponsManager; slots with EquipmentIndex -1 are
	/// skipped and keep zeros. It reads playerInfo, so Awake must have run. When weapons cannot be
	/// changed, shoot mode 2 is turned into 0, which setAimMode later reads as the normal,
	/// non-sniper cursor.
	/// </summary>
	public virtual void InitWeaponsData()
	{
		//Load from Manager
		myWM = (WeaponsManager)this.GetComponent("WeaponsManager");
		for (int i = 0; i < weaponTexture.Length - WEAPON_BUTTON_A; i++)
		{
			int idx = playerInfo.EquipmentIndex[i];
			if (idx != -1)
			{
				bulletMagazineCount[i] = (int)myWM.GetWeaponsData(i, idx, 0);
				bulletShootMode[i] = (int)myWM.GetWeaponsData(i, idx, 1);
				WeaponShootTime[i] = myWM.GetWeaponsData(i, idx, 2);
				WeaponAccuracyDeviation[i] = (int)myWM.GetWeaponsData(i, idx, 3);
				WeaponRecoil[i] = (int)myWM.GetWeaponsData(i, idx, 4);
				WeaponPower[i] = myWM.GetWeaponsData(i, idx, 5);
				WeaponPowerReduction[i] = myWM.GetWeaponsData(i, idx, 6);
				bulletReloadTime[i] = myWM.GetWeaponsData(i, idx, 7);
				WeaponRecoveryUnit[i] = myWM.GetWeaponsData(i, idx, 8);
				WeaponRecoveryTime[i] = myWM.GetWeaponsData(i, idx, 9);
				hitFlyPower[i] = (int)myWM.GetWeaponsData(i, idx, 10);
				if(!canChangeWeapon && bulletShootMode[i] == 2)
					bulletShootMode[i] = 0;
			}
		
		}
	}
	/// <summary>
	/// Indices 0 and 2 are the gunshots of slots A and B (see doAttack), and reloadBullet passes
	/// idx*2+1. Gunshots play on a child "MyFireSound" source made once and kept in
	/// fireAudioSource; other sounds use this object's own source, which is the one StopFireSound
	/// stops.
	/// </summary>
	public virtual void PlayFireSound(int idx)
	{
		if(playerFireSoundScript == null) return;

		// Any index without a clip in Clips is ignored, so a missing sound never stops firing.
		if(idx >= playerFireSoundScript.Clips.Length)
			return;

		// The inner if/else is complete, so the later "else if(audio)" pairs with this index test,
		// not with the fireAudioSource check.
		if(idx == 0 || idx ==2)
			if(fireAudioSource)
				playerFireSoundScript.PlaySound(fireAudioSource,idx);
			else
			{
				// Created on the first gunshot only; later shots reuse fireAudioSource. Parenting
				// at local zero keeps the source at the player's position.
				GameObject FireSoundGameObject = new GameObject("MyFireSound");
				fireAudioSource = (AudioSource)FireSoundGameObject.AddComponent(typeof(AudioSource));
				fireAudioSource.playOnAwake = false;
				fireAudioSource.priority = playerFireSoundScript.Priority;
				fireAudioSource.clip = playerFireSoundScript.Clips[idx];
				fireAudioSource.loop = false;
				fireAudioSource.volume = playerFireSoundScript.Volume;
				fireAudioSource.bypassEffects = true;
				
				FireSoundGameObject.transform.parent = transform;
				FireSoundGameObject.transform.localPosition = Vector3.zero;
				playerFireSoundScript.PlaySound(fireAudioSource,idx);
			}
		else if(audio)
			playerFireSoundScript.PlaySound(audio,idx);
		else
		{
			AudioSource tmpFireSoundApple = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			tmpFireSoundApple.playOnAwake = false;
			tmpFireSoundApple.priority = playerFireSoundScript.Priority;
			tmpFireSoundApple.clip = playerFireSoundScript.Clips[idx];
			tmpFireSoundApple.loop = false;
			tmpFireSoundApple.volume = playerFireSoundScript.Volume;
			tmpFireSoundApple.bypassEffects = true;
			playerFireSoundScript.PlaySound(audio,idx);
		}
		
	}

	/// <summary>
	/// Stops only this object's own AudioSource, which carries reload and other sounds; gunshots on
	/// the child source play on.
	/// </summary>
	public virtual void StopFireSound()
	{
		if(audio)
			audio.Stop();
	}

	/// <summary>
	/// OtherClips index; showWeaponTips plays index 3 when a tip appears. The length check against
	/// OtherClips runs only on the branch that adds an AudioSource.
	/// </summary>
	public virtual void PlayOtherSound(int idx)
	{
		if(playerFireSoundScript == null) return;

		if(audio != null)
			playerFireSoundScript.PlayOtherSound(audio,idx);
		else
		{
			if(idx >= playerFireSoundScript.OtherClips.Length)
				return;


			AudioSource tmpFireSoundApple = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			tmpFireSoundApple.playOnAwake = false;
			tmpFireSoundApple.priority = playerFireSoundScript.Priority;
			tmpFireSoundApple.clip = playerFireSoundScript.OtherClips[idx];
			tmpFireSoundApple.loop = false;
			tmpFireSoundApple.volume = playerFireSoundScript.Volume;
			tmpFireSoundApple.bypassEffects = true;
			
			playerFireSoundScript.PlayOtherSound(audio,idx);
		}
	}

	// Reset GUI and positions
	public virtual void Awake()
	{
		// Fixes screen-dependent settings before Start runs: sensitivity presets, pixel thresholds
		// scaled by ScreenParameter.getCurrentScaleX, the weapon button wrappers, the sniper dummy
		// position and playerInfo.
		if(Debug.isDebugBuild)
			Debug.Log("InputControl Awake() : Android set sensitivity");
		// Screens wider than 960 pixels get the larger touch and mouse maxima (5 instead of 3) and
		// faster key speeds.
		if(Screen.width > 960)
		{
			// touch
		    sensitivityMax_Touch = 5f;
		    sensitivityMin_Touch = 1.2f;
		
		    // mouse
		    sensitivityMax_Relative   = 5f;
		    sensitivityMin_Relative   = 1.2f;	
			// key speed
			sensitivityMaxKey_max = 18;
			sensitivityMaxKey_min = 10;
			sensitivityMinKey_max = 1.2f;
			sensitivityMinKey_min = 0.7f;
			// joypad speed
			sensitivityMaxStick_max = 6;
			sensitivityMaxStick_min = 14;
			sensitivityMinStick_max = 18;
			sensitivityMinStick_min = 26;
		}
		else
		{
			// touch
		    sensitivityMax_Touch = 3f;
		    sensitivityMin_Touch = 1.2f;
		
		    // mouse
		    sensitivityMax_Relative   = 3f;
		    sensitivityMin_Relative   = 1.2f;	
			// key speed
			sensitivityMaxKey_max = 16;
			sensitivityMaxKey_min = 8;
			sensitivityMinKey_max = 1.2f;
			sensitivityMinKey_min = 0.6f;
			// joypad speed
			sensitivityMaxStick_max = 6;
			sensitivityMaxStick_min = 14;
			sensitivityMinStick_max = 20;
			sensitivityMinStick_min = 28;
		}

		// modify move distance
		MinmumTouchMoveDistance    *= ScreenParameter.getCurrentScaleX();
		// Thresholds and precision distances are in pixels, so they are scaled by screen width to
		// behave alike at any resolution.
		MinmumRelativeMoveDistance *= ScreenParameter.getCurrentScaleX();
		// mofidy precision
		PrecisionMinmumDistance    *= ScreenParameter.getCurrentScaleX();
		PrecisionMaxmumDistance    *= ScreenParameter.getCurrentScaleX();
		// reset precision cache
		resetPrecisionCache();
		
		// One CustomButton per weaponTexture entry, built in the same order as the button indices.
		weaponButton = new CustomButton[weaponTexture.Length];
		for (int i = 0; i < weaponTexture.Length; i++)
			weaponButton[i] = new CustomButton(weaponTexture[i]);

		animatedTextureUV = (AnimatedTextureUV)reloadAnimation.GetComponent(typeof(AnimatedTextureUV));
		reloadAnimation.active = false;
		
		// The sniper view starts off. The dummy is moved to screen centre at its current depth,
		// and that depth is kept in sniperDummy_Z for later ScreenToWorldPoint calls in
		// setAimPosition.
		if(sniperCamera)
		{
			sniperCamera.enabled = false;
			sniperDummy_Z = Camera.main.WorldToScreenPoint(sniperDummy.transform.position).z;
			sniperDummy.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, (float)sniperDummy_Z));
			sniperCameraScript = (AdjustSniperCamera)sniperCamera.GetComponent(typeof(AdjustSniperCamera));
			sniperAimCurserScript = (AdjustGUIOnScreenScript)sniperAimCurser.GetComponent(typeof(AdjustGUIOnScreenScript));
			
			SniperAnimationOffset *= ScreenParameter.getCurrentScaleX();
		}
		
		// Start's InitWeaponsData and every ammo check read playerInfo, so it must be fetched
		// here, before Start.
		playerInfo = ConstInstance.getPlayerInfo();
		// 	offset
		TouchRect_Offset *= ScreenParameter.getCurrentScaleX();
		// Pixel offsets are scaled by the same screen factor as the thresholds above.
		ShellCasePosOffset *= ScreenParameter.getCurrentScaleX();
		fireLightPosOffset *= ScreenParameter.getCurrentScaleX();
		// 	show touch zone
		gui.color = Color.white;
	}

	public virtual void Start()
	{
		// Order matters: weapon stats must be loaded before setWeaponMode, because setAimMode
		// reads bulletShootMode. Aim textures must be assigned before the cursor is chosen, and
		// the M134 setup needs the aimCurser that setWeaponMode selects.
		if(Debug.isDebugBuild)
			Debug.Log("InputControl Start()");
		
		//Init
		xplayInput = (XperiaPlayInput)ConstInstance.GetXPlayInputObject();
		gameControl = (GameControlBase)this.GetComponent(typeof(GameControlBase));
		aimheartScript = (AimHeart)this.GetComponent(typeof(AimHeart));
		hitParticles = (ParticleEmitter)this.GetComponentInChildren(typeof(ParticleEmitter));
		// Particles start off so none show until something emits them.
		if (hitParticles) hitParticles.emit = false;
		
		InitWeaponsData();
		
		setControlMode();
		// Slots 0 and 1 in shoot mode 2 or 4 get a sniper texture instead of a normal cursor, and
		// the grenade slot (i = 2) always gets a normal one. The other branch indexes by
		// weaponMode - WEAPON_BUTTON_A, so it needs weaponMode to hold 2 to 4 already.
		if(canChangeWeapon){
			//Set aim
			for(int i = 0;i< aimTexture.Length;i++)
			{
					if(playerInfo.EquipmentIndex[i] != -1){
							if(i < 2)
								if(bulletShootMode[i] == 2 || bulletShootMode[i] == 4 )
								{
									sniperTexture[i] =	ConstInstance.getWeaponSniperAim(i);
									continue;
								}
							aimTexture[i].texture = ConstInstance.getWeaponNoramlAim(i);
					}
			}
		}else
			aimTexture[weaponMode - WEAPON_BUTTON_A].texture = ConstInstance.getWeaponNoramlAim(weaponMode - WEAPON_BUTTON_A);
		setWeaponMode();
		
		// Minigun setup: gives the cursor a fixed inset and pivot, reruns the adjuster's Awake so
		// they take effect, and collects the four animation frames; frames 1 to 3 are loaded by a
		// name built from LevelData plus the frame number.
		if( IsUseM134()){
			aimCurserScript = (AdjustGUIOnScreenScript)aimCurser.GetComponent(typeof(AdjustGUIOnScreenScript));
			aimCurser.guiTexture.pixelInset = new Rect(346,30,268,352);
			aimCurserScript.aligmentPivot   = new Vector2(134,328);
			aimCurserScript.Awake();
			for(int i =0 ; i < aimM134Texture.Length;i++)
			{
				if(i == 0)
					aimM134Texture[i] = (Texture2D)aimCurser.texture;
				else
					aimM134Texture[i] = (Texture2D)Resources.Load("GUI/Aim/" + LevelData.ItemFullData[0][15][LevelData.ITEM_AIM_TEXTURE] + "_" + i,typeof(Texture2D));
			}
		}
		// Hides any tip and resets the tip text or texture for the current locale.
		showWeaponTips(false,0);
		// Get Fire Sound
		playerFireSoundScript = this.GetComponent("AudioObjectResource") as AudioObjectResource;

		// en_US shows text tips; every other locale shows image tips from weaponTipsTextureName.
		weaponTips.enabled = ConstInstance.buildLocal == Local.en_US;
		weaponTipsTexture.enabled = ConstInstance.buildLocal == Local.en_US ? false : true;
		
	}
	
	//setControlMode
	public virtual void setControlMode()
	{
		// Reads the saved control mode and sensitivity from ConstInstance and applies them to the
		// aim panel and to the pad speeds. The key and stick settings are the same in both
		// branches.
		controlMode = ConstInstance.getControlMode();
		sensitivityDegree = ConstInstance.getControlSensitivity();

		
		if(Debug.isDebugBuild)
			Debug.Log("setControlMode controlMode = " + controlMode);
		if(Debug.isDebugBuild)
			Debug.Log("setControlMode sensitivityDegree = " + sensitivityDegree);
			
		if(controlMode == Game_Control.Touch)
		{
			// Example: a 1280-wide screen (Awake range 1.2 to 5) at degree 5 gives radio 0.5 and
			// sensitivityValue 3.1, so on 1280x720 the panel is about 413x232 pixels.
			float radio = sensitivityDegree / 10.0f;
			sensitivityValue = Mathf.Lerp(sensitivityMin_Touch, sensitivityMax_Touch, radio);
			gui.pixelInset = new Rect(TouchRect_Offset.x, TouchRect_Offset.y, Screen.width / sensitivityValue, Screen.height / sensitivityValue);
			
			if(xplayInput != null)
			{
				xplayInput.EndMoveSpeed = Mathf.Lerp(sensitivityMaxKey_min,sensitivityMaxKey_max,radio);
				xplayInput.MoveSpeed = Mathf.Lerp(sensitivityMinKey_min,sensitivityMinKey_max,radio);	
				xplayInput.StickVectorRatioX = Mathf.Lerp(sensitivityMaxStick_min,sensitivityMaxStick_max,radio);
				// Vertical stick ratio is always 1.5 times the horizontal one.
				xplayInput.StickVectorRatioY = xplayInput.StickVectorRatioX + xplayInput.StickVectorRatioX / 2;
				xplayInput.StickVectorRatioMini = Mathf.Lerp(sensitivityMinStick_min,sensitivityMinStick_max,radio);
				if(Debug.isDebugBuild)
					Debug.Log("setControlMode - xplayInput ");
			}
			// Restarts the intro flash of the aim panel whenever Touch mode is applied.
			initShowTouchPanel = true;
			touchPanelTotalTime = 0;
		}
		else
		{
			sensitivityValue = Mathf.Lerp(sensitivityMin_Relative, sensitivityMax_Relative, sensitivityDegree / 10.0f);
			// Relative mode aims by moving the cursor from anywhere on screen, so the panel is
			// collapsed to an empty rect.
			gui.pixelInset = new Rect(0,0,0,0);
			
			if(xplayInput != null)
			{
				float radio = sensitivityDegree / 10.0f;
				xplayInput.EndMoveSpeed = Mathf.Lerp(sensitivityMaxKey_min,sensitivityMaxKey_max,radio);
				xplayInput.MoveSpeed = Mathf.Lerp(sensitivityMinKey_min,sensitivityMinKey_max,radio);	
				xplayInput.StickVectorRatioX = Mathf.Lerp(sensitivityMaxStick_min,sensitivityMaxStick_max,radio);
				xplayInput.StickVectorRatioY = xplayInput.StickVectorRatioX + xplayInput.StickVectorRatioX / 2;
				xplayInput.StickVectorRatioMini = Mathf.Lerp(sensitivityMinStick_min,sensitivityMinStick_max,radio);
				if(Debug.isDebugBuild)
					Debug.Log("setControlMode - xplayInput ");
			}
		}
		
		if(Debug.isDebugBuild)
			Debug.Log("setControlMode sensitivityValue = " + sensitivityValue);
		if(Debug.isDebugBuild)
			Debug.Log("setControlMode gui.pixelInset = " + gui.pixelInset);
	}
	
	// 过两点的直线方程的一般式为： ( y1-y2 )x + (x2-x1)y + (x1y2-x2y1) = 0
	public virtual Vector2 GetIntersection(Vector2 a , Vector2 b , Vector2 c , Vector2 d)
	{
		// Intersects segments AB and CD. Vector2.zero is the "no crossing" result that
		// getTouchFixPostion tests for; it is returned when either segment is a single point, when
		// they are parallel, and when the lines meet outside either segment. The Debug messages
		// only log which case occurred.
		Vector2 CrossPoint = Vector2.zero;
		
		// Both segments have zero length; the return value is zero whatever the points are.
		if(Mathf.Abs(b.y-a.y) + Mathf.Abs(b.x-a.x) + Mathf.Abs(d.y-c.y) + Mathf.Abs(d.x-c.x) == 0)  
		{
			if((c.x - a.x) + (c.y - a.y) == 0)
			{	
				if(Debug.isDebugBuild) Debug.Log("ABCD是同一个点！");
			}
			else
			{
				if(Debug.isDebugBuild) Debug.Log("AB是一个点，CD是一个点，且AC不同！");
			}
			return CrossPoint;
		}
		// AB is a single point; the collinearity test only chooses the log message.
		if (Mathf.Abs(b.y-a.y) + Mathf.Abs(b.x-a.x) == 0) {
			if((a.x - d.x) * (c.y - d.y) - (a.y-d.y) * (c.x-d.x) == 0)
			{	
				if(Debug.isDebugBuild) Debug.Log("A、B是一个点，且在CD线段上！");
			}
			else
			{
	 			if(Debug.isDebugBuild) Debug.Log("A、B是一个点，且不在CD线段上！");
			}
			return CrossPoint;
		}
		if (Mathf.Abs(d.y-c.y) + Mathf.Abs(d.x-c.x) == 0)	
		{
			if((d.x - b.x) * (a.y - b.y) - (d.y-b.y) * (a.x-b.x) == 0)
			{	
				if(Debug.isDebugBuild) Debug.Log("C、D是一个点，且在AB线段上！");
			}
			else
			{
				if(Debug.isDebugBuild) Debug.Log("C、D是一个点，且不在AB线段上！");
			}
			return CrossPoint;
		}
		
		// A zero determinant means the lines are parallel or collinear, and the division below
		// would be by zero.
		if((b.y-a.y) * (c.x-d.x) - (b.x-a.x) * (c.y-d.y) == 0)
		{
			if(Debug.isDebugBuild) Debug.Log("线段平行，无交点！");
			return CrossPoint;
		}
		
		// Solves the two line equations from the header comment; the y denominator is the negative
		// of the x denominator, and both are nonzero after the check above. Example: A(0,2),
		// B(4,2), C(2,0), D(2,4) gives x = 32/16 = 2 and y = -32/-16 = 2.
		CrossPoint.x = ((b.x - a.x) * (c.x - d.x) * (c.y - a.y) 
			 						- c.x * (b.x - a.x) * (c.y - d.y)
			 						+ a.x * (b.y - a.y) * (c.x - d.x))
			 					/ ((b.y - a.y) * (c.x - d.x) 
			 						- (b.x - a.x) * (c.y - d.y));
		CrossPoint.y = ((b.y - a.y) * (c.y - d.y) * (c.x - a.x) 
									- c.y * (b.y - a.y) * (c.x - d.x)
									+ a.y * (b.x - a.x) * (c.y - d.y)) 
									/ ((b.x - a.x) * (c.y - d.y) 
									- (b.y - a.y) * (c.x - d.x));
		// Each product is at most zero only when the point lies between the two endpoints on that
		// axis, so all four together mean the point is on both segments, endpoints included.
		if(((CrossPoint.x - a.x) * (CrossPoint.x - b.x) <= 0)
			&& ((CrossPoint.x - c.x) * (CrossPoint.x - d.x) <= 0)
			&& ((CrossPoint.y - a.y) * (CrossPoint.y - b.y) <= 0)
			&& ((CrossPoint.y - c.y) * (CrossPoint.y - d.y) <= 0))
		{
			if(Debug.isDebugBuild) Debug.Log("线段相交于点("+CrossPoint.x+","+CrossPoint.y+")！");
		}
		else
		{
			if(Debug.isDebugBuild) Debug.Log("线段相交于虚交点("+CrossPoint.x+","+CrossPoint.y+")！");
			CrossPoint = Vector2.zero;
		}
		return(CrossPoint);
	}
	public virtual Vector2 getTouchFixPostion(Rect panel , Vector2 touchPos)
	{
		// Finds where the line from the panel centre to an outside touch crosses the panel border,
		// and moves the result 0.1 pixel inward so it lies inside the rect.
		Vector2 CenterPoint=new Vector2((panel.xMin+panel.xMax)/2,(panel.yMin+panel.yMax)/2);
		
		Vector2 FixEdgePosition;
		// Tests the yMax edge first, then the xMax edge. Example: panel (0,0,400,200), centre
		// (200,100), touch (600,100): the top test is parallel and returns zero, and the right
		// edge gives (400,100), returned as (399.9,100).
		Vector2 CrossPoint = GetIntersection(new Vector2(panel.xMin,panel.yMax),new Vector2(panel.xMax,panel.yMax),CenterPoint,touchPos);
		if(Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross UP = " + CrossPoint);
		if(CrossPoint != Vector2.zero)
			FixEdgePosition = new Vector2(CrossPoint.x , CrossPoint.y - 0.1f);
		else{
			CrossPoint = GetIntersection(new Vector2(panel.xMax,panel.yMin),new Vector2(panel.xMax,panel.yMax),CenterPoint,touchPos);
			if(Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross RIGHT = " + CrossPoint);
			if(CrossPoint != Vector2.zero)
				FixEdgePosition = new Vector2(CrossPoint.x - 0.1f , CrossPoint.y);
			else{
			 	// The yMin and xMin edges are tried only when fixFullDirection is set. Otherwise a
			 	// touch past those edges returns zero and Update leaves the aim where it was.
			 	if(fixFullDirection)
			 	{
					CrossPoint = GetIntersection(new Vector2(panel.xMin,panel.yMin),new Vector2(panel.xMax,panel.yMin),CenterPoint,touchPos);
					if(Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross DOWN = " + CrossPoint);
					if(CrossPoint != Vector2.zero)
						FixEdgePosition = new Vector2(CrossPoint.x , CrossPoint.y + 0.1f);
					else{
						CrossPoint = GetIntersection(new Vector2(panel.xMin,panel.yMin),new Vector2(panel.xMin,panel.yMax),CenterPoint,touchPos);
						if(Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross LEFT = " + CrossPoint);
						if(CrossPoint != Vector2.zero)
							FixEdgePosition = new Vector2(CrossPoint.x + 0.1f , CrossPoint.y);
						else
							FixEdgePosition = Vector2.zero;
					}
			 	}
			 	else
					FixEdgePosition = Vector2.zero;
			}
		}
		return(FixEdgePosition);
	}

	/// <summary>
	/// Slot index of the active weapon: 0 for A, 1 for B, 2 while the grenade is selected.
	/// </summary>
	public virtual int getWeaponMode()
	{
		return weaponMode - WEAPON_BUTTON_A; 
	}

	/// <summary>
	/// Applies weaponMode: chooses a slot if none is set, shows the matching gun button and ammo
	/// text, colours the grenade button by availability, and sets range, damage and force. For guns
	/// it also rebuilds the cursor and the AimHeart data.
	/// </summary>
	public virtual void setWeaponMode()
	{

		for (int i = WEAPON_BUTTON_A; i < weaponTexture.Length; i++)
		{
			// Only while weaponMode is 0: the first equipped slot with rounds in its magazine
			// wins, and because weaponMode is then nonzero, later slots cannot replace it.
			if(weaponMode == 0)
				if(playerInfo.EquipmentIndex[i - WEAPON_BUTTON_A] != -1)
					if(playerInfo.bulletCurrentCount[i - WEAPON_BUTTON_A] > 0) 
						weaponMode = i;
	
			switch (i)
			{
			case 2:
				// A gun's button stays visible while the grenade is selected if that gun was the
				// last one used, so the button does not disappear during a throw.
				weaponTexture[i].enabled = (weaponMode == WEAPON_BUTTON_A || (weaponMode == WEAPON_BUTTON_C && lastWeaponMode == WEAPON_BUTTON_A));
				bulletText[i - WEAPON_BUTTON_A].enabled = (weaponMode == WEAPON_BUTTON_A || (weaponMode == WEAPON_BUTTON_C && lastWeaponMode == WEAPON_BUTTON_A));
				break;
			case 3:
				weaponTexture[i].enabled = (weaponMode == WEAPON_BUTTON_B || (weaponMode == WEAPON_BUTTON_C && lastWeaponMode == WEAPON_BUTTON_B));
				bulletText[i - WEAPON_BUTTON_A].enabled = (weaponMode == WEAPON_BUTTON_B || (weaponMode == WEAPON_BUTTON_C && lastWeaponMode == WEAPON_BUTTON_B));
				break;
			case 4:
				weaponTexture[i].color = (canUseGrenade && playerInfo.EquipmentIndex[i - WEAPON_BUTTON_A] != -1) && (playerInfo.bulletCurrentCount[i - WEAPON_BUTTON_A] > 0) ? ConstParameter.COLOR_NORMAL : ConstParameter.COLOR_DISABLED;
				break;
			}
			// Unequipped slots keep whatever text they had.
			if(playerInfo.EquipmentIndex[i - WEAPON_BUTTON_A] != -1)
				updateBulletText(i - WEAPON_BUTTON_A);
		}
		switch (weaponMode)
		{
			//Weapon A
			case 2:
			range = 60;
			damage = WeaponPower[0];
			// Force grows linearly with damage between 200 and 500: damage 350 gives t = 0.5 and
			// force 350, and damage of 700 or more stays at 500 because Mathf.Lerp clamps t.
			force = Mathf.Lerp(200, 500, damage / 700.0f);	
			
			setAimMode();
			// The second argument is true for slot A and false for slot B; the cursor's half size
			// is passed as its centre.
			if(aimheartScript != null)
				aimheartScript.SetAimData(isSniperMode, true, WeaponRecoil[0], WeaponAccuracyDeviation[0], new Vector2(aimCurser.pixelInset.width / 2, aimCurser.pixelInset.height / 2), WeaponRecoveryUnit[0], WeaponRecoveryTime[0]);
			checkFireMode();
			break;
		//Weapon B
			case 3:
			range = 60;
			damage = WeaponPower[1];
			force = Mathf.Lerp(200, 500, damage / 700.0f);	
			
			setAimMode();
			if(aimheartScript != null)
				aimheartScript.SetAimData(isSniperMode, false, WeaponRecoil[1], WeaponAccuracyDeviation[1], new Vector2(aimCurser.pixelInset.width / 2, aimCurser.pixelInset.height / 2), WeaponRecoveryUnit[1], WeaponRecoveryTime[1]);
			checkFireMode();
			break;
		//Grenade
			case 4:
			// Grenade mode leaves the aim cursor and AimHeart unchanged, so the gun's cursor stays
			// in place during a throw.
			range = 60;
			force = 100;
			damage = WeaponPower[2];
			break;
		}
	}
	public virtual IEnumerator changeWeaponMode()
	{
		// Tip 4 when the game mode forbids switching, tip 0 when the other slot is empty, tip 1
		// when it has no rounds in magazine or reserve.
		if(!canChangeWeapon)
		{
			showWeaponTips(true,4);
			yield break;
		}
		

		// Toggles between A and B; from B or from the grenade slot it goes to A.
		int changeMode = (weaponMode == WEAPON_BUTTON_A) ? WEAPON_BUTTON_B : WEAPON_BUTTON_A;

		if(playerInfo.EquipmentIndex[changeMode - WEAPON_BUTTON_A] != -1){
			if((playerInfo.bulletCurrentCount[changeMode - WEAPON_BUTTON_A]) > 0 
				|| (playerInfo.bulletCurrentTotal[changeMode - WEAPON_BUTTON_A]) > 0 ){

				if(isReloading)
				{
					// Asks reloadBullet to stop, then polls every frame until it clears
					// isReloading, so a switch never lands in the middle of a reload.
					reloadInterrupt = true;
					while(isReloading)
						yield return new WaitForSeconds(Time.deltaTime);
					if(isReloading && Debug.isDebugBuild)
						Debug.Log("changeWeaponMode() reloadInterrupt");
			
				}
				// lastWeaponMode must be recorded before setWeaponMode, since setAimMode copies
				// the old cursor's position from it.
				lastWeaponMode = weaponMode;
				weaponMode = changeMode;
				setWeaponMode();
	
				if(Debug.isDebugBuild)
					Debug.Log("changeWeaponMode checkBullet()");
				// Starts a reload right away if the new weapon's magazine is empty.
				checkBullet();
			}
			else
				showWeaponTips(true,1);
		}
		else
			showWeaponTips(true,0);
	}

	/// <summary>
	/// Takes a slot index (0 to 2). The grenade slot shows only its count and also recolours the
	/// grenade button (index 4).
	/// </summary>
	public virtual void updateBulletText(int idx)
	{
		if(idx == 2)//Grenade
		{
			bulletText[idx].text = string.Empty + playerInfo.bulletCurrentCount[idx];
		
			weaponTexture[idx +WEAPON_BUTTON_A].color = (canUseGrenade && playerInfo.EquipmentIndex[idx] != -1) && (playerInfo.bulletCurrentCount[idx] > 0) ? ConstParameter.COLOR_NORMAL : ConstParameter.COLOR_DISABLED;
		}
		else //Weapons
		bulletText[idx].text = playerInfo.bulletCurrentCount[idx] + "/" +  playerInfo.bulletCurrentTotal[idx];
	}

	/// <summary>
	/// Shoot modes 1, 4 and 101 fire while held; every other mode fires once per touch.
	/// </summary>
	public virtual void checkFireMode()
	{
		isRepeatFire = (bulletShootMode[weaponMode - WEAPON_BUTTON_A] == 1 || bulletShootMode[weaponMode - WEAPON_BUTTON_A] == 4 || bulletShootMode[weaponMode - WEAPON_BUTTON_A] == 101);
	}

	/// <summary>
	/// The sound plays only when a tip turns on from hidden, so repeated calls while a tip is up
	/// stay silent. Each call with isShow true resets tipsPasstime, keeping the tip up for another
	/// tipsShowTime.
	/// </summary>
	public virtual void showWeaponTips(bool isShow , int TipsIndex)
	{
		if(!isShowTips && isShow == true)
			PlayOtherSound(3);
		isShowTips = isShow;
		if(isShowTips == true)
		{
			if(ConstInstance.buildLocal == Local.en_US)
				weaponTips.text = Utility.lineWrap(weaponTipsString[TipsIndex],chars_per_Line, true);
			else
			{
				weaponTipsTexture.enabled = true;
				weaponTipsTexture.texture = (Texture2D)Resources.Load(weaponTipsTextureName[TipsIndex],typeof(Texture2D));
			}
			tipsPasstime = 0;
		}
		else
		if(ConstInstance.buildLocal == Local.en_US)
			weaponTips.text = string.Empty;
		else
			weaponTipsTexture.enabled = false;
	}
	/// <summary>
	/// Releases the aim finger and clears movement and precision history so the next touch starts
	/// fresh; after the intro it also hides the panel.
	/// </summary>
	public virtual void ResetLeft()
	{
		lastLeftFingerId = -1;
		AccumulativeMoveDistance = Vector2.zero;
		lastPosition = Vector2.zero;
		lastdetaPosition = Vector2.zero;
		resetPrecisionCache();
		if(showTouchPanel && initShowTouchPanel == false)
			if(gui.enabled == true)
				gui.enabled = false;
	}
	
	/// <summary>
	/// Releases the fire finger and resets the fire button colour.
	/// </summary>
	public virtual void ResetRight()
	{
		lastRightFingerId = -1;
		weaponTexture[WEAPON_FIRE].color = ConstParameter.COLOR_NORMAL;
	}
	
	/// <summary>
	/// Positions are set to the screen size and times to 0, which makes all old samples look far
	/// away in time to CalcPrecisionValue.
	/// </summary>
	public virtual void resetPrecisionCache()
	{
		Vector2 _initVal = new Vector2(Screen.width, Screen.height);
		for(int i = 0 ; i < PrecisionCacheCount ; i++)
		{
			PrecisionCacheTime[i] = 0;
			PrecisionCachePosition[i] = _initVal;
		}
		PrecisionCacheIndex = 0;
	}
	
	public virtual void Update()
	{
		// Runs nothing while paused or key-locked. Otherwise, in order: the panel intro flash,
		// weapon cooldowns, the flash timer and tutorial timer, up to two touches, pad and editor
		// mouse input, then the minigun cursor, fire kick and tip timeout.
		bool isTrue = true;
		if(isPause || islockKey)
			return;
		
		// control area
		if(controlMode == Game_Control.Touch && showTouchPanel && initShowTouchPanel) {
			if(!islockKey)
				touchPanelPassTime += Time.deltaTime;
			// touchPanelTotalTime grows only at toggles, in steps of just over 0.3 s, so the panel
			// flashes for a little over three seconds.
			if(touchPanelTotalTime > initShowTouchPanelTime) {
				initShowTouchPanel = false;
				if(gui.enabled) 
					gui.enabled = false;
			}
			else if(touchPanelPassTime > touchPanelFlashTime) {
				touchPanelTotalTime += touchPanelPassTime;
				touchPanelPassTime = 0;
				gui.enabled = !gui.enabled;
			}
		}
		// cool down
		for (int i = 0; i < WeaponCoolTime.Length; i++)
			WeaponCoolTime[i] += Time.deltaTime;
		// flash
		if(isFlashed){
			// At the end of the flash the combo state in ConstInstance is refreshed once.
			flashTime -= Time.deltaTime;
			if(flashTime <= 0) {
				isFlashed=false;
				flashTime = 0;
				ConstInstance.refreshFlashedComboKill();
			}
		}
		//Check down event
		if(gameControl.teachingStep != 19)
			if(gameControl.teachingStep == 2 || gameControl.teachingStep == 8 || gameControl.teachingStep == 16)
				teachingCnt += Time.deltaTime;

		//Touch
		int touchCount = Input.touchCount;
		// With no touches both fingers are released, so a lifted finger always clears its state
		// even if no Ended phase was seen.
		if(touchCount == 0)
		{
			ResetLeft();
			ResetRight();
		}
		else
		{
			// A new first touch can advance timed tutorial steps through TeachingTouchToNextStep.
			if(gameControl.teachingStep != 19)
				if(Input.GetTouch(0).phase == TouchPhase.Began)
					TeachingTouchToNextStep();
			// try more muti touch detect
			for (int i = 0; i < touchCount ; i++)
			{
				// Only the first two touches are used: one for firing and one for aiming or
				// buttons.
				if(i > 1)// left + right
				{
					break;
				}
				Touch touch = Input.GetTouch(i);
				// A finger becomes the fire finger only by starting inside the fire button;
				// dragging in later does not count.
				if(lastRightFingerId == -1)// right finger
				{
				// pixelInset relative to parent's position (0,0) 
				if(weaponTexture[WEAPON_FIRE].pixelInset.Contains(touch.position) && touch.phase == TouchPhase.Began)
				{
					lastRightFingerId = touch.fingerId;
					weaponTexture[WEAPON_FIRE].color = ConstParameter.COLOR_FOCUSED;
				}
				}
				// The fire finger is never used for aiming or other buttons. In hold mode
				// FireToAttack runs every frame and doAttack's cooldown sets the actual rate.
				if(lastRightFingerId == touch.fingerId)
				{
					if(isRepeatFire || (!isRepeatFire && touch.phase == TouchPhase.Began))
						FireToAttack();
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						ResetRight();
				
				}
				else
				{
					// Buttons react only to a finger that is neither the aim nor the fire finger,
					// so aiming cannot press them; a button hit sets isContinue and skips aiming
					// for that touch.
					bool isContinue = false;
				// pixelInset relative to parent's position (0,0) 
				if(lastLeftFingerId != touch.fingerId && lastRightFingerId != touch.fingerId)
				 {
				 
				if(weaponTexture[WEAPON_RELOAD].pixelInset.Contains(touch.position))
				{
					if(touch.phase == TouchPhase.Began)
						ReloadToBullet();
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						weaponTexture[WEAPON_RELOAD].color = ConstParameter.COLOR_NORMAL;
					else
						weaponTexture[WEAPON_RELOAD].color = ConstParameter.COLOR_FOCUSED;
					isContinue = true;
				}
				// Inner else: grenades are allowed but none are equipped or left (tip 3). Outer
				// else: the game mode forbids them (tip 5).
				if(weaponTexture[WEAPON_BUTTON_C].pixelInset.Contains(touch.position))
				{
					if(canUseGrenade)
					if(playerInfo.EquipmentIndex[WEAPON_BUTTON_C - WEAPON_BUTTON_A] != -1 && playerInfo.bulletCurrentCount[WEAPON_BUTTON_C - WEAPON_BUTTON_A] > 0)
					{
						if(touch.phase == TouchPhase.Began)
							ThrowGrenadeToAttack();
						if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							weaponTexture[WEAPON_BUTTON_C].color = ConstParameter.COLOR_NORMAL;
						else
							weaponTexture[WEAPON_BUTTON_C].color = ConstParameter.COLOR_FOCUSED;
					}
					else
					{
						showWeaponTips(true,3);
						weaponTexture[WEAPON_BUTTON_C].color = ConstParameter.COLOR_DISABLED;
					}
					else
						showWeaponTips(true,5);
					
					isContinue = true;
				}
				// weaponTexture[weaponMode] is the visible gun button; touching it starts a switch
				// to the other gun.
				if(weaponTexture[weaponMode].pixelInset.Contains(touch.position))
				{
					if(touch.phase == TouchPhase.Began)
						SwitchWeaponToChange();
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						weaponTexture[weaponMode].color = ConstParameter.COLOR_NORMAL;
					else
						weaponTexture[weaponMode].color = ConstParameter.COLOR_FOCUSED;
					
					isContinue = true;
				}
				
				}
				if(isContinue)
					continue;
					
				// pixelInset relative to parent's position (0,0) 
				if(gameControl.teachingStep != 19)
				if(gameControl.teachingStep == 4)
					if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended)
					{
						teachingMoveCnt += Mathf.Abs(Vector2.Distance(lastPosition,touch.position));
						if(teachingMoveCnt > 300)
							gameControl.teachingStep++;
					}
				if(controlMode == Game_Control.Touch)
				{			
				// The aim finger is claimed only by a touch that begins inside the panel.
				if(lastLeftFingerId == -1)
					if(gui.pixelInset.Contains(touch.position) && touch.phase == TouchPhase.Began)
						lastLeftFingerId = touch.fingerId;
				if(lastLeftFingerId == touch.fingerId)
				{
					if(gui.pixelInset.Contains(touch.position)) //精确区域
						if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
						 	lastPosition = touch.position;
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
					{
					if(gui.pixelInset.Contains(touch.position)) //精确区域
					{
						if(showTouchPanel && initShowTouchPanel == false)
							if(gui.enabled == true)
								gui.enabled = false;
						
						
						// With a shake level above 0 the aim moves only on the first frame or once
						// the summed movement exceeds MinmumTouchMoveDistance times the level.
						// Example: threshold 0.75 at level 2 needs more than 1.5 pixels, which
						// filters small jitter.
						if(ConstInstance.getShakeLevel() > 0)
						{
							lastdetaPosition = touch.position - lastPosition;
							lastPosition = touch.position;
							AccumulativeMoveDistance += lastdetaPosition;
									
							if(touch.phase==TouchPhase.Began || AccumulativeMoveDistance.magnitude > MinmumTouchMoveDistance * ConstInstance.getShakeLevel())
							{
								// Maps the panel to the screen: the offset is removed and the
								// position scaled by sensitivityValue.
								setAimPosition((touch.position - TouchRect_Offset) * sensitivityValue);
								AccumulativeMoveDistance = Vector2.zero;
							}
						}
						else
							setAimPosition((touch.position - TouchRect_Offset) * sensitivityValue);
					}
					else	// 不精确区域
					{
						// Outside the panel the panel is shown again as a guide, and the aim
						// follows the edge point toward the finger instead of the raw touch.
						if(showTouchPanel && initShowTouchPanel == false)
							if(gui.enabled == false)
								gui.enabled = true;
						
						if(fixTouchPostion)
						{
							Vector2 FixMoveEdge = getTouchFixPostion(gui.pixelInset , touch.position);
						 	if(FixMoveEdge != Vector2.zero){
								if(ConstInstance.getShakeLevel() > 0)
								{
									lastdetaPosition = FixMoveEdge - lastPosition;
									lastPosition = FixMoveEdge;
									AccumulativeMoveDistance += lastdetaPosition;
									if(touch.phase==TouchPhase.Began || AccumulativeMoveDistance.magnitude > MinmumTouchMoveDistance * ConstInstance.getShakeLevel())
									{
										setAimPosition((FixMoveEdge - TouchRect_Offset) * sensitivityValue);
										AccumulativeMoveDistance = Vector2.zero;
									}
								}
								else
									setAimPosition((FixMoveEdge - TouchRect_Offset) * sensitivityValue);
						 	}
						}
					}
					}
					else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						ResetLeft();
				}
				} else { 
					// Mouse control
					if(lastLeftFingerId == -1){
						// Relative mode: the first touch anywhere becomes the aim finger and moves
						// the cursor by its motion, not to its position.
						lastLeftFingerId = touch.fingerId;
					}
					if(lastLeftFingerId == touch.fingerId)
					{
						// store cache
						PrecisionCacheTime[PrecisionCacheIndex] = Time.realtimeSinceStartup;
						PrecisionCachePosition[PrecisionCacheIndex] = touch.position;
						// Every frame of that finger is stored in the ring buffer, even stationary
						// ones, so CalcPrecisionValue sees time gaps as well as motion.
						PrecisionCacheIndex = ((PrecisionCacheIndex + 1) % PrecisionCacheCount);
					
						
						if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
						 	lastPosition = touch.position;
						else if(touch.phase == TouchPhase.Moved){
							lastdetaPosition = touch.position - lastPosition;
							lastPosition = touch.position;
							AccumulativeMoveDistance += lastdetaPosition;
									
							// Example: a 4-pixel move with sensitivityValue 3.1 and precision 0.75
							// moves the cursor 9.3 pixels.
							setAimPositionOffset(AccumulativeMoveDistance * sensitivityValue * CalcPrecisionValue());
							
							// reset
							AccumulativeMoveDistance = Vector2.zero;
						}
						else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						ResetLeft();
					}
				}
				
				}
			
			}
		}
		
		// Pad handling, including the editor mouse, runs only when XperiaPlayInput is present.
		if(xplayInput != null)
		{
			if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			{
			//mouse move
			Vector2 screenPos = (Vector2)Input.mousePosition;
			// In the editor the mouse sets the aim absolutely; positions past the right or top
			// edge are ignored.
			if(!(screenPos.x>Screen.width || screenPos.y>Screen.height))
			{
				// Set Pos
				setAimPosition(screenPos);
				if(Input.GetKey(KeyCode.Mouse0))
					FireToAttack();
				else
				if(Input.GetButtonDown("Fire2"))
					if(canUseGrenade)
						if(playerInfo.EquipmentIndex[WEAPON_BUTTON_C - WEAPON_BUTTON_A] != -1 && playerInfo.bulletCurrentCount[WEAPON_BUTTON_C - WEAPON_BUTTON_A] > 0)
							ThrowGrenadeToAttack();
						else
						{
							showWeaponTips(true,3);
							weaponTexture[WEAPON_BUTTON_C].color = ConstParameter.COLOR_DISABLED;
						}
						else
							showWeaponTips(true,5);
			}}
							
			
			// Any of the three keys opens the pause menu.
			if(xplayInput.GetKeyState(XperiaEvent.A) == isTrue || xplayInput.GetKeyState(XperiaEvent.MENU) == isTrue || xplayInput.GetKeyState(XperiaEvent.KEYCODE_BACK) == isTrue)
				gameControl.showPauseMenu(true);
				
				
				
			Vector2 newPos;
			// The left stick takes priority; the d-pad is read only when the stick is at rest.
			// Right beats left and up beats down, each moving by xplayInput.MovePos.
			newPos = xplayInput.GetLeftStickVectorPos();
			if(newPos != Vector2.zero)
				setAimPositionOffset(newPos);
			else
			{
			bool state = false;
			newPos = Vector2.zero;
			if(xplayInput.GetKeyState(XperiaEvent.RIGHT))
			{
				state = true;
					newPos.x += xplayInput.MovePos.x;
			}
			else if(xplayInput.GetKeyState(XperiaEvent.LEFT))
			{
				state = true;
				newPos.x -= xplayInput.MovePos.x;
			}
			if(xplayInput.GetKeyState(XperiaEvent.UP))
			{
				state = true;
					newPos.y += xplayInput.MovePos.y;
			}
			else if(xplayInput.GetKeyState(XperiaEvent.DOWN))
			{
				state = true;
				newPos.y -= xplayInput.MovePos.y;
			}
				if(state)
				setAimPositionOffset(newPos);
			}
			if(gameControl.teachingStep != 19)
			if(gameControl.teachingStep == 4)
			{
				// Tutorial step 4 adds up pad travel and advances past 100.
				teachingMoveCnt += Mathf.Abs(Vector2.Distance(Vector2.zero,newPos));
				if(teachingMoveCnt > 100)
					gameControl.teachingStep++;
			}
			
			// Any action button counts as input for the timed tutorial steps.
			bool isShootBullet = false;
			if(xplayInput.GetKeyState(XperiaEvent.B))
			{
				isShootBullet = true;
				FireToAttack();
			}
			if(xplayInput.GetKeyState(XperiaEvent.C)|| xplayInput.GetKeyState(XperiaEvent.TOUCH) || xplayInput.GetKeyState(XperiaEvent.TOUCH_DOWN))
			{
				isShootBullet = true;
				SwitchWeaponToChange();					
			}
			if(xplayInput.GetKeyState(XperiaEvent.Y))
			{
				isShootBullet = true;
				ReloadToBullet();
			}
			if(xplayInput.GetKeyState(XperiaEvent.X))
			{
				isShootBullet = true;
				if(canUseGrenade)
					if(playerInfo.EquipmentIndex[WEAPON_BUTTON_C - WEAPON_BUTTON_A] != -1 && playerInfo.bulletCurrentCount[WEAPON_BUTTON_C - WEAPON_BUTTON_A] > 0)
						ThrowGrenadeToAttack();
					else
					{
						showWeaponTips(true,3);
						weaponTexture[WEAPON_BUTTON_C].color = ConstParameter.COLOR_DISABLED;
					}
					else
						showWeaponTips(true,5);
			}
			if(isShootBullet == isTrue)
				if(gameControl.teachingStep != 19)
					TeachingTouchToNextStep();
		}
		// M134 anisa
		if(IsUseM134()){

				// Minigun cursor. doAttack runs earlier in the same Update and adds spin-up while
				// firing; in a frame without firing the counter falls by deltaTime, and at 0 slot
				// A's cursor goes back to frame 0.
				if(!aimM134isFire)
				{
					aimM134TimeCnt-=Time.deltaTime;
					if(aimM134TimeCnt<0)
					{
						aimM134TimeCnt = 0;
						if(getWeaponMode() == 0)
						aimCurser.texture = aimM134Texture[0];
					}
				}
				aimM134isFire = false;
				// Example: a counter of 0.15 gives kind 2, which alternates frames 2 and 3 every
				// 0.1 s.
				if(aimM134TimeCnt >= aimM134Time[2])
					aimM134TextureKind = 3;
				else if(aimM134TimeCnt >= aimM134Time[1])
					aimM134TextureKind = 2;
				else if(aimM134TimeCnt > aimM134Time[0])
					aimM134TextureKind = 1;
				else
					aimM134TextureKind = 0;
				if(aimM134TimeCnt > 0)
				{
					aimM134TextureIdxCnt += Time.deltaTime;
					if(aimM134TextureIdxCnt > aimM134TextureSpeed[aimM134TextureKind] )
					{
						aimM134TextureIdxCnt = 0;
						aimM134TextureIdx++;
					}
					// A list shorter than the index reaches 255 and wraps to frame 0, which also
					// covers a change to a kind with fewer frames.
					if( aimM134TextureList[aimM134TextureKind][aimM134TextureIdx] == 255)
						aimM134TextureIdx = 0;
					// Slot A only, and the texture is assigned only when it changes.
					if(getWeaponMode() == 0)
						if(aimM134Texture[aimM134TextureList[aimM134TextureKind][aimM134TextureIdx]] != aimCurser.texture)
							aimCurser.texture = aimM134Texture[aimM134TextureList[aimM134TextureKind][aimM134TextureIdx]];
				}
			}
		// Advances the kick started by startFireAnimation.
		if(isFireAnimation)
			playFireAnimation();

		//Weapon Tips
		if(isShowTips)
		{
			tipsPasstime += Time.deltaTime;
			if(tipsPasstime > tipsShowTime)
				showWeaponTips(false,0);
		}
	}	

	public virtual float CalcPrecisionValue()
	{
		// Scales Relative-mode movement by speed: slow moves are damped to
		// PrecisionEffectValue[level] and fast ones pass at 1. Level 0 returns 1 without reading
		// the buffer.
		float _precisionValue = 1f;
		
		if(ConstInstance.getShakeLevel() > 0)
		{
			// Starts at the newest sample and walks back to the first one older than
			// PrecisionTimePeriod, then turns the displacement since it into pixels per
			// PrecisionTimePeriod.
			int index = (PrecisionCacheIndex  - 1 + PrecisionCacheCount)% PrecisionCacheCount;
			int count = 0;
			float currentEventTime = PrecisionCacheTime[index];
			Vector2 currentPrecisionCachePosition = PrecisionCachePosition[index];
			while(count < PrecisionCacheCount)
			{
				index = (index  - 1 + PrecisionCacheCount)% PrecisionCacheCount;
				if(currentEventTime - PrecisionCacheTime[index] > PrecisionTimePeriod)
				{
					currentEventTime -= PrecisionCacheTime[index];
					currentPrecisionCachePosition -= PrecisionCachePosition[index];
					if(currentEventTime !=0)
						currentPrecisionCachePosition = currentPrecisionCachePosition * PrecisionTimePeriod /currentEventTime;
					else
					if(Debug.isDebugBuild)
						Debug.LogWarning("passTime=0");
					break;
				}
				count++;
			}
			
			// Example at scale 1 and level 2: a displacement of 6 pixels gives t = (6-2)/(10-2) =
			// 0.5, so Lerp(0.5,1,0.5) = 0.75.
			_precisionValue = Mathf.Lerp(PrecisionEffectValue[ConstInstance.getShakeLevel()],1f,(currentPrecisionCachePosition.magnitude - PrecisionMinmumDistance) / (PrecisionMaxmumDistance - PrecisionMinmumDistance));
		}
		return _precisionValue;
	}
	
	/// <summary>
	/// Resets the current magazine and reserve of all three slots from bulletMagazineCount and
	/// bulletMagazineTotal.
	/// </summary>
	public virtual void resetMagazine()
	{
		for(int i = 0;i < bulletMagazineCount.Length;i++ )
		{
			playerInfo.bulletCurrentCount[i] = bulletMagazineCount[i];//refresh bullets
			playerInfo.bulletCurrentTotal[i] = bulletMagazineTotal[i];//refresh bullets
		}
	}
	
	public virtual IEnumerator reloadBullet()
	{
		// Coroutine. It does nothing while another reload runs, when the magazine is full or when
		// the reserve is empty.
		int idx = weaponMode - WEAPON_BUTTON_A;
		if(isReloading || playerInfo.bulletCurrentCount[idx] == bulletMagazineCount[idx])
		{
			if(isReloading && Debug.isDebugBuild)
				Debug.Log("Process another reload");
			yield break;				
		}
		if(playerInfo.bulletCurrentTotal[idx] == 0)
			yield break;
	
		isReloading = true;
		// The reload animation runs once over the same bulletReloadTime that the wait loop below
		// uses.
		animatedTextureUV.animateOnce(bulletReloadTime[idx]);
		reloadAnimation.active = true;
		// Reload sound: 1 for slot A, 3 for slot B.
		PlayFireSound(idx * 2+1);
		reloadInterrupt = false;
		float waitTime = 0;

		float reloadTime=bulletReloadTime[idx];
		if(Debug.isDebugBuild)
			Debug.Log("reloadTime = " + reloadTime + "   , reload realtime = " + (reloadTime / Time.timeScale));
		float saverealtTime = Time.realtimeSinceStartup;
		// Each step measures real elapsed time and multiplies it by the current timeScale, so
		// progress follows game time. Example: at timeScale 0.5 a 2-second reload takes about 4
		// real seconds, and while timeScale is 0 it does not advance.
		while(!reloadInterrupt && waitTime < reloadTime)
		 { 
			// change bug : ignore pause time
			float save_realtTime = Time.realtimeSinceStartup;
			float save_time=  Time.deltaTime;
			yield return new WaitForSeconds(save_time);
			
			save_realtTime = (Time.realtimeSinceStartup - save_realtTime) * Time.timeScale;
			waitTime += save_realtTime;
		}
		if(Debug.isDebugBuild)
			  Debug.Log("realtime = " + (Time.realtimeSinceStartup-saverealtTime));
		reloadAnimation.active = false;
		StopFireSound();
		// An interrupted reload adds no rounds; it only clears isReloading, which changeWeaponMode
		// is waiting for.
		if(reloadInterrupt)
		{
			isReloading = false;
			yield break;
		}
		
		// Fills the gap, limited by the reserve. Example: magazine 30, 12 loaded and 10 in reserve
		// gives 10, leaving 22 loaded.
		int fillcount = Mathf.Min(bulletMagazineCount[idx] - playerInfo.bulletCurrentCount[idx],playerInfo.bulletCurrentTotal[idx]);
		playerInfo.bulletCurrentCount[idx]+=fillcount;
		// The reserve is reduced only at teaching step 19 and only for weapons other than B;
		// otherwise rounds are added without drawing it down.
		if(gameControl.teachingStep == 19)
			if(weaponMode != WEAPON_BUTTON_B)
				playerInfo.bulletCurrentTotal[idx]-=fillcount;
		updateBulletText(idx);
		isReloading = false;
	}

	public virtual bool checkBullet()
	{
		// Returns true if the active slot has a round loaded. Otherwise it starts a reload when
		// there is reserve, or for slot A with nothing left shows tip 2 and switches weapon, and
		// returns false.
		int idx = weaponMode - WEAPON_BUTTON_A;
		if(playerInfo.bulletCurrentCount[idx] <= 0)
		{
			if(playerInfo.bulletCurrentTotal[idx] > 0)
				StartCoroutine(reloadBullet());
			else{
				if(weaponMode == WEAPON_BUTTON_A)
				{
					showWeaponTips(true,2);
					StartCoroutine(changeWeaponMode());				
				}
			}
			return false;
		}
		return true;
	}
	
	public virtual bool doAttack()
	{
		Vector2 aimcenter = Vector2.zero;//after precision offest,but before deviation and shake
			
		// Reloading blocks guns but not a grenade throw.
		if(isReloading && weaponMode != WEAPON_BUTTON_C)		// 装弹时不能开火,除非投掷手榴弹
			return false;
		//bullet net
		int idx = weaponMode - WEAPON_BUTTON_A;
		// Enforces the rate of fire: the slot fires only after more than WeaponShootTime seconds
		// since its last shot. Example: 0.1 gives roughly ten shots a second.
		if(WeaponCoolTime[idx] > WeaponShootTime[idx])
			WeaponCoolTime[idx] = 0;
		else
		{
				// A blocked minigun shot still adds spin-up, capped at aimM134Time[2].
				if(idx == 0 && IsUseM134()){
					aimM134isFire = true;
					aimM134TimeCnt+=Time.deltaTime;
					if(aimM134TimeCnt >= aimM134Time[2])
						aimM134TimeCnt = aimM134Time[2];
				}
			return false;
		}
		if(!checkBullet())
			return false;

		if(playerInfo.bulletCurrentCount[idx] <= 0)
		{
			if(playerInfo.bulletCurrentTotal[idx] > 0)
				StartCoroutine(reloadBullet());
			else
			{
				if(weaponMode == WEAPON_BUTTON_A)
				{
					showWeaponTips(true,2);
		
					StartCoroutine(changeWeaponMode());
				}
			}
		}
				// The minigun fires no rounds until spin-up reaches aimM134Time[2] (0.3 s of
				// firing frames).
				if(idx == 0 && IsUseM134()){
					aimM134isFire = true;
					aimM134TimeCnt+=Time.deltaTime;
					if(aimM134TimeCnt >= aimM134Time[2])
						aimM134TimeCnt = aimM134Time[2];
					else
						return false;
				}
		// Outside step 19 grenade throws do not use up grenades.
		if(gameControl.teachingStep != 19)
		{
			if (weaponMode != WEAPON_BUTTON_C)
				playerInfo.bulletCurrentCount[idx]--;//shoot
		}else playerInfo.bulletCurrentCount[idx]--;//shoot

		// The shot counter leaves out grenades and slot A in shoot mode 100.
		if(weaponMode != WEAPON_BUTTON_C)
	        if(weaponMode != WEAPON_BUTTON_A || bulletShootMode[0] != 100)
			    if(gameControl != null)
			    gameControl.updateShot();													// update shot number
		
		int[] netAndkill;
		int hit = 0;
		int kill = 0;
		
		
		switch(weaponMode)
		{
			//Weapon A
			case 2:
				// The aim point is read from the sniper camera rect or the cursor inset, then
				// replaced by AimHeart's deviated position when AimHeart is present.
				PlayFireSound(0);
				//Pos
				if(isSniperMode)
				{	
					aimsave.x=sniperCamera.pixelRect.x;
					aimsave.y=sniperCamera.pixelRect.y;
				}
				else
				{
					aimsave.x=aimCurser.pixelInset.x;
					aimsave.y=aimCurser.pixelInset.y;
				}
				if(aimheartScript != null)
				{
		        	aimheartScript.SetAimPos(aimsave);
		        	aimsave = aimheartScript.GetDeviationPos();
				}
				//Fire
				int bullets;
				// Modes below 100 cast rays; higher modes launch a projectile through the rocket
				// overload of FireOneShot, with its rocket flag set only for mode 100.
				if(bulletShootMode[idx] < 100)
				{	
					// Modes above 2 other than 4 fire that many pellets per shot, for example 8
					// for mode 8. Pellet i is spread by up to plus or minus
					// WeaponAccuracyDeviation[0] times i, so with deviation 5 the third pellet (i
					// = 2) lands within 10 pixels.
					bullets = (bulletShootMode[idx] >2 && bulletShootMode[idx] != 4) ? bulletShootMode[idx] : 1;
					for(int i = 0; i < bullets; i++)
					{	
						aimcenter =  new Vector2(aimsave.x, aimsave.y);
						if(i > 0)	//by deviation
						{
							aimcenter.x = aimsave.x + RandomHelper.Rand(-WeaponAccuracyDeviation[0] * i, WeaponAccuracyDeviation[0] * i);
							aimcenter.y = aimsave.y + RandomHelper.Rand(-WeaponAccuracyDeviation[0] * i, WeaponAccuracyDeviation[0] * i);
						}
				
						netAndkill = FireOneShot(
													aimcenter,
													range, 
													force, 
													damage,
													WeaponPowerReduction[0],
													hitFlyPower[0]
												);
						hit  += netAndkill[0];
						kill += netAndkill[1];
					}	
					// Hits and kills are summed over all pellets before the combo and hit stats
					// are updated once.
					if(kill > 0) ConstInstance.updateGunComboKill(kill);			// for Hit nets
					if(gameControl != null) gameControl.updateHit(hit > 0 ? true : false);								    // for Achievment
				}
				else//Throw Rocket
				{	
					FireOneShot(
						range, 
						force, 
						damage,
						(bulletShootMode[idx] == 100) ? true : false
						);
				}
				// Shell and muzzle effects follow the last pellet; on the projectile path
				// aimcenter is still Vector2.zero.
				doBullectEffect(aimcenter);
				startFireAnimation();
				break;
			//Weapon B
			case 3:
				PlayFireSound(2);
				//Pos
				if(isSniperMode)
				{	
					aimsave.x=sniperCamera.pixelRect.x;
					aimsave.y=sniperCamera.pixelRect.y;
				}
				else
				{
					aimsave.x=aimCurser.pixelInset.x;
					aimsave.y=aimCurser.pixelInset.y;
				}
				if(aimheartScript != null)
				{
		        	aimheartScript.SetAimPos(aimsave);
		        	aimsave = aimheartScript.GetDeviationPos();
				}
				//Fire
				netAndkill = FireOneShot(
											aimsave, 
											range,
											force, 
											damage,
											WeaponPowerReduction[1],
											hitFlyPower[1]
				);
				hit = netAndkill[0];
				kill = netAndkill[1];
				if(kill > 0) ConstInstance.updateGunComboKill(kill);			// for Hit nets			
				if(gameControl != null) gameControl.updateHit(hit > 0 ? true : false);								    // for Achievment
				doBullectEffect(aimsave);
				startFireAnimation();
				break;
			//Grenade
			case 4:
				// Grenades always launch a projectile; the rocket flag is set only when the
				// grenade slot's shoot mode is 1.
				FireOneShot(
					range,
					force,
					damage,
					(bulletShootMode[idx] == 1) ? true : false
				);
				break;
		}		
	// checkBullet after firing starts the reload or weapon switch as soon as the last round is
	// spent.
	updateBulletText(idx);
	checkBullet();
	// Tutorial step 6 advances on the first kill.
	if(gameControl.teachingStep != 19)
		if(kill > 0)
			if(gameControl.teachingStep == 6)
				gameControl.teachingStep++;
	return true;
	}
	
	public virtual int[] FireOneShot(Vector2 fireaim , float range , float force , float damage , float damageReduction , int hit_Fly_Power)
	{
		// The ray passes through the aim pivot plus fireaim, whose y is negated. Hits are sorted
		// with RaycastSorter, and remaining damage carries from one target to the next until it is
		// used up or a Floor hit stops it. Returns hits and kills.
		Ray ray = new Ray();
		if(isSniperMode)
		ray = Camera.main.ScreenPointToRay(new Vector2(fireaim.x+sniperCamera.pixelRect.x + sniperCamera.pixelRect.width/2 , -fireaim.y +sniperCamera.pixelRect.y + sniperCamera.pixelRect.height/2));
		else
		ray = Camera.main.ScreenPointToRay(new Vector2(fireaim.x + aimCurser.pixelInset.x + aimCurserScript.aligmentPivot.x , -fireaim.y + aimCurser.pixelInset.y + aimCurserScript.aligmentPivot.y));
		
		RaycastHit[] hit = null ;
		float dmg = damage;//initialize dmg to player's power everytime take a shot
		int[] netAndkill = new int[2];
		
		hit = Physics.RaycastAll(ray, range, layerMask);
		System.Array.Sort(hit,new RaycastSorter());
		// analize hit 
		for(int i = 0 ; i < hit.Length ; i++)
		{
			// The first hit is always handled even on the Floor layer; any later Floor hit ends
			// penetration.
			if(i>0)
			{
				GameObject obj = hit[i].transform.gameObject;
				if(obj.layer==LayerMask.NameToLayer("Floor"))
				{
					break;
				}
			}
			// Every processed hit with a rigidbody is pushed along the ray, including ones holding
			// a CharacterController.
			if(hit[i].rigidbody)
				hit[i].rigidbody.AddForceAtPosition(force * ray.direction , hit[i].point);
			
			// Objects with a CharacterController take no damage and do not use up damage.
			CharacterController player = (CharacterController)hit[i].transform.GetComponent(typeof(CharacterController));
			if(player != null)
			{
				continue;
			}
			else
			{
			
			int[] result = new int[3];
			// result[0] is the damage used on this target, [1] is added to hits and [2] to kills.
			result = myWM.GenerateGraphicStuff(hit[i] , (int)dmg , (int)damageReduction , hit_Fly_Power);
			dmg -= result[0];
			netAndkill[0] += result[1];
			netAndkill[1] += result[2];
				if (dmg<=0) break;
			}

		}
		
		//Check hit things 
		for (int i = 0; i < hit.Length; i++)
		{
			// Try to do some thing based on object...
			if (hit[i].transform.root.gameObject.layer == LayerMask.NameToLayer("Enemy"))
			{
				// In this second pass over every hit, including any past the point where the first
				// loop stopped, enemies have SetIsHit(false) called on their root, and items
				// report money through gameControl.hitItem and play their sound.
				enemyDoingScript =  (EnemyDoing)hit[i].transform.root.transform.GetComponent(typeof(EnemyDoing)) ;
				if(enemyDoingScript != null)
					enemyDoingScript.SetIsHit(false);
			}
			else if(hit[i].transform.gameObject.layer == LayerMask.NameToLayer("Item"))
			{
				itemHandler =  (ItemHandler)hit[i].transform.GetComponent(typeof(ItemHandler)) ;
				if(itemHandler != null)
				{
					// send hit event. get money. 
					gameControl.hitItem(itemHandler.setHit() , itemHandler.gameObject , itemHandler.GetMoney());
					AudioDynamicObject itemSound = (AudioDynamicObject)hit[i].transform.GetComponent("AudioDynamicObject");
					itemSound.PlaySound();
				}
			}
		}
		return netAndkill;
	}
	
	// Throw Rocket
	public virtual void FireOneShot(float range , float force , float damage , bool isrocket)
	{
		// Projectile launch: the ray goes through the sniper view centre or the cursor pivot with
		// no deviation, aiming at the point range units along it.
		Ray ray = new Ray();
		if(isSniperMode)
		ray = Camera.main.ScreenPointToRay(new Vector2(sniperCamera.pixelRect.x +sniperCamera.pixelRect.width/2 , sniperCamera.pixelRect.y + sniperCamera.pixelRect.height/2));
		else
		ray = Camera.main.ScreenPointToRay(new Vector2(aimCurser.pixelInset.x+ aimCurserScript.aligmentPivot.x, aimCurser.pixelInset.y + aimCurserScript.aligmentPivot.y));
		
		// Grenades start GrenadeZDepth along the ray. Rockets start at MGLGrenadeZDepth and are
		// lowered by MGLGrenadeReviseY.
		if (isrocket == false)
		{
			myWM.ThrowGenerateStuff(ray.GetPoint(range),(int)damage,ray.GetPoint(GrenadeZDepth),isrocket);
			// A new grenade during a flash first refreshes the combo state, then may start a new
			// flash lasting a number of seconds equal to its damage.
			if (isFlashed)
				ConstInstance.refreshFlashedComboKill();
			if (damage <= LevelData.Grenade_Damage_Min)
			{
				isFlashed = true;
				flashTime = damage;
			}
		}
		else
			myWM.ThrowGenerateStuff(ray.GetPoint(range), (int)damage, ray.GetPoint(MGLGrenadeZDepth) + new Vector3(0, MGLGrenadeReviseY, 0),isrocket);
	}

	/// <summary>
	/// Places shell-case and, for weapons with isUseFireLightParticle set, muzzle-light particles
	/// along rays offset from the shot's screen point by ShellCasePosOffset and fireLightPosOffset.
	/// </summary>
	public virtual void doBullectEffect(Vector2 fireaim)
	{
		bool isTrue = true;
		if(myWM != null)
		{
			int mode = weaponMode - WEAPON_BUTTON_A;
			Ray ray = new Ray();
			Ray ray_FireLight = new Ray();
			if(isSniperMode)
			{
			ray = Camera.main.ScreenPointToRay(new Vector2(fireaim.x+sniperCamera.pixelRect.x + sniperCamera.pixelRect.width/2 + ShellCasePosOffset.x, -fireaim.y +sniperCamera.pixelRect.y + sniperCamera.pixelRect.height/2 + ShellCasePosOffset.y));	
			if(myWM.isUseFireLightParticle[mode] == isTrue)
				ray_FireLight = Camera.main.ScreenPointToRay(
					new Vector2(fireaim.x+sniperCamera.pixelRect.x + sniperCamera.pixelRect.width/2 + fireLightPosOffset.x
					, -fireaim.y +sniperCamera.pixelRect.y + sniperCamera.pixelRect.height/2 + fireLightPosOffset.y));
			}
			else
			{
				ray = Camera.main.ScreenPointToRay(new Vector2(fireaim.x + aimCurser.pixelInset.x + aimCurserScript.aligmentPivot.x + ShellCasePosOffset.x, -fireaim.y + aimCurser.pixelInset.y + aimCurserScript.aligmentPivot.y + ShellCasePosOffset.y));
				if(myWM.isUseFireLightParticle[mode] == isTrue)
					ray_FireLight = Camera.main.ScreenPointToRay(
						new Vector2(fireaim.x + aimCurser.pixelInset.x + aimCurserScript.aligmentPivot.x + fireLightPosOffset.x
						, -fireaim.y + aimCurser.pixelInset.y + aimCurserScript.aligmentPivot.y + fireLightPosOffset.y));
			}
			myWM.OpenShellCaseParticle(mode , ray.GetPoint(ShellCaseZDepth));
			if(myWM.isUseFireLightParticle[mode] == isTrue)
				myWM.OpenFireLightParticle(mode , ray_FireLight.GetPoint(fireLightZDepth));
		}
		
	}
	
		// aim control
		
	public virtual void PauseAim()
	{
		// Pause comes first so that input and setAimVisible stay blocked while the cursors are
		// hidden.
		Pause();
		CloseShowAim();
	}
	
	public virtual void  ResumeAim()
	{
		// Resume must come before setAimMode, because setAimVisible returns early while isPause is
		// set.
		Resume();
		setAimMode();
	}
	
	public virtual void CloseShowAim()
	{
		for(int i = 0;i < aimTexture.Length;i++)
			aimTexture[i].enabled = false;
		//sniper
		if(sniperCamera != null)
			sniperCamera.enabled = false;
		if(sniperAimCurser != null)
			sniperAimCurser.enabled = false;
	}
	
	public virtual void Pause()
	{
		isPause = true;
	}
	
	public virtual void Resume()
	{
		isPause = false;
	}
	
	/// <summary>
	/// The argument must be a boxed bool, or the cast throws.
	/// </summary>
	public virtual void lockKey(object isLock)
	{
		islockKey = (bool)isLock;
	}
	
	/// <summary>
	/// In sniper mode any kick still running is undone first, then a new upward shift of up to
	/// SniperAnimationOffset is applied at once; in normal mode the kick is only the cursor scale.
	/// </summary>
	public virtual void startFireAnimation()
	{
		if(isSniperMode)
		{
			if(isFireAnimation)
				stopFireAnimation();
			fireAnimationShift.y = Random.Range(0, SniperAnimationOffset);
			setAimPositionOffset(fireAnimationShift);
		}
		isFireAnimation = true;
		fireAnimationDeltaTime = 0;
	}
	
	/// <summary>
	/// Sniper mode moves the view back by whatever shift is left; normal mode restores scale 1.
	/// </summary>
	public virtual void stopFireAnimation()
	{
		 isFireAnimation = false;
		  if(isSniperMode)
		  {
		    setAimPositionOffset(-fireAnimationShift);
		    fireAnimationShift = Vector2.zero;
		  }
		  else
		  {       	
		        aimCurserScript.setScale(1.0f);
		  }
	}    
	public virtual void playFireAnimation()
	{
		if(isSniperMode)
		{
		    // Each frame removes a growing share of the remaining shift and moves the view back by
		    // it, so the kick eases out; past fireAnimationPeriod stopFireAnimation removes the
		    // rest.
		    Vector2 ShiftDelta = Vector2.Lerp(Vector2.zero,fireAnimationShift,fireAnimationDeltaTime/fireAnimationPeriod);
		    fireAnimationShift -= ShiftDelta;
		    fireAnimationDeltaTime += Time.deltaTime;
		
			if(fireAnimationDeltaTime > fireAnimationPeriod)
			    stopFireAnimation();
			  else
			    setAimPositionOffset(-ShiftDelta);		
		}
		else
		{
		    // Example: 0.1 s into a 0.2 s kick the scale is Lerp(1.2,1,0.5) = 1.1.
		    float scale = Mathf.Lerp(fireAnimationScale, 1.0f, fireAnimationDeltaTime /fireAnimationPeriod);
		    fireAnimationDeltaTime += Time.deltaTime;
		
			if(fireAnimationDeltaTime > fireAnimationPeriod)
			    stopFireAnimation();
			  else
			    aimCurserScript.setScale(scale);		
		}

	}
    
	public virtual void setAimMode()
	{
		// Shoot modes 2 and 4 use the sniper camera; all others use the slot's normal cursor.
		bool nextIsSniperMode = (bulletShootMode[ weaponMode - WEAPON_BUTTON_A] == 2
			|| bulletShootMode[ weaponMode - WEAPON_BUTTON_A] == 4);
		aimCurser = aimTexture[weaponMode - WEAPON_BUTTON_A];
		// The previous cursor script is kept only after a real earlier weapon, so
		// setAimPosition(bool) can read where it pointed.
		if (lastWeaponMode != 0)
			lastAimCurserScript = aimCurserScript;
		
		aimCurserScript = (AdjustGUIOnScreenScript) aimCurser .GetComponent(typeof(AdjustGUIOnScreenScript));
		bool lastIsSniperMode = isSniperMode;
		// isSniperMode must change before setAimVisible and setAimPosition(bool), so the new
		// cursor receives the old one's position.
		isSniperMode = nextIsSniperMode;
		setAimVisible();
		setAimPosition(lastIsSniperMode);
		
		if(sniperTexture[weaponMode - WEAPON_BUTTON_A]!=null)
		{
			sniperAimCurser.texture=sniperTexture[weaponMode - WEAPON_BUTTON_A];
			sniperAimCurser_In.texture=sniperTexture[weaponMode - WEAPON_BUTTON_A];
		}
		
	}	
	/// <summary>
	/// Does nothing while paused. Otherwise the sniper camera and cursor follow isSniperMode, and
	/// at most one normal cursor, the active slot's, is shown outside sniper mode.
	/// </summary>
	public virtual void setAimVisible()
	{
		bool isTrue = true;
		if(isPause == isTrue)// isPause
			return;
		if(sniperCamera)
		{
			sniperCamera.enabled = isSniperMode;
			sniperAimCurser.enabled = isSniperMode;
		}
		for(int i = 0;i < aimTexture.Length;i++)
		{
			aimTexture[i].enabled = !isSniperMode && (i == weaponMode - WEAPON_BUTTON_A);
		}
	}
	
	/// <summary>
	/// Carries the aim point across a switch: the pivot of the previous sniper cursor or of the
	/// previous slot's cursor is applied to the current mode.
	/// </summary>
	public virtual void setAimPosition(bool last_isSniperMode)
	{
		if(last_isSniperMode) //last
		{
			if(sniperCamera)
				setAimPosition(new Vector2(sniperAimCurser.pixelInset.x + sniperAimCurserScript.aligmentPivot.x, sniperAimCurser.pixelInset.y + sniperAimCurserScript.aligmentPivot.y)); //is true
		}
		else
	    if(lastWeaponMode != 0)
	    	setAimPosition(new Vector2(aimTexture[lastWeaponMode - WEAPON_BUTTON_A].pixelInset.x + lastAimCurserScript.aligmentPivot.x, aimTexture[lastWeaponMode - WEAPON_BUTTON_A].pixelInset.y + lastAimCurserScript.aligmentPivot.y)); //is false
	}
	
	/// <summary>
	/// Moves the current pivot by offset, so pad, relative and kick movement all pass through the
	/// same clamping.
	/// </summary>
	public virtual void setAimPositionOffset(Vector2 offset)
	{
		if (isSniperMode)
	       	setAimPosition(offset + new Vector2(sniperAimCurser.pixelInset.x + sniperAimCurserScript.aligmentPivot.x, sniperAimCurser.pixelInset.y + sniperAimCurserScript.aligmentPivot.y));
	       else
	       	setAimPosition(offset + new Vector2(aimCurser.pixelInset.x + aimCurserScript.aligmentPivot.x, aimCurser.pixelInset.y + aimCurserScript.aligmentPivot.y));
	}
	
	/// <summary>
	/// Takes the desired pivot in screen pixels and sets the inset so the cursor's pivot lands on
	/// it.
	/// </summary>
	public virtual void setAimPosition(Vector2 aimPivot)
	{
		bool isTrue = true;
		if(isSniperMode)
		{
			// Keeps the whole sniper view on screen: the centre stays half a view from each edge,
			// with SniperAnimationOffset of extra room at the top for the kick.
			aimPivot = fixAimPosition(aimPivot, new Rect(sniperCamera.pixelRect.width/2,sniperCamera.pixelRect.height/2,Screen.width - sniperCamera.pixelRect.width/2,Screen.height - sniperCamera.pixelRect.height/2 - SniperAnimationOffset));
			sniperAimCurser.pixelInset = new Rect(aimPivot.x - sniperAimCurserScript.aligmentPivot.x, aimPivot.y - sniperAimCurserScript.aligmentPivot.y,sniperAimCurser.pixelInset.width,sniperAimCurser.pixelInset.height);
			sniperCamera.pixelRect = new Rect(aimPivot.x - sniperCamera.pixelRect.width/2, aimPivot.y - sniperCamera.pixelRect.height/2,sniperCamera.pixelRect.width,sniperCamera.pixelRect.height);
		    Vector3 point;
		    // The dummy takes the aim point's x and y in world space at the depth stored in Awake,
		    // and the sniper camera then looks at it.
		    point = Camera.main.ScreenToWorldPoint(new Vector3(aimPivot.x, aimPivot.y, (float)sniperDummy_Z));
		    sniperDummy.transform.position = new Vector3(point.x, sniperDummy.transform.position.y, sniperDummy.transform.position.z);
		    sniperDummy.transform.position = new Vector3(sniperDummy.transform.position.x, point.y, sniperDummy.transform.position.z);
		    sniperCamera.transform.LookAt(sniperDummy.transform);
		}
		else
		{
			// Normal cursors are clamped to the screen in Relative mode, and in Touch mode only
			// while the stick or d-pad is driving them.
			if(controlMode == Game_Control.Relative)
				aimPivot = fixAimPosition(aimPivot, new Rect(0,0,Screen.width ,Screen.height));
			else //controlMode = Game_Control.Touch
				if(xplayInput != null)
					if(xplayInput.GetStickDownState() == isTrue || xplayInput.GetMoveDirectionState() == isTrue)
						aimPivot = fixAimPosition(aimPivot, new Rect(0,0,Screen.width ,Screen.height));
			aimCurser.pixelInset = new Rect(aimPivot.x - aimCurserScript.aligmentPivot.x, aimPivot.y - aimCurserScript.aligmentPivot.y,aimCurser.pixelInset.width,aimCurser.pixelInset.height);
		}
		
	}
	/// <summary>
	/// bound.x and bound.y are the minimums, and bound.width and bound.height are used as maximum
	/// coordinates, not sizes. Example: a 200-wide sniper view limits x to 100 through Screen.width
	/// - 100.
	/// </summary>
	public virtual Vector2 fixAimPosition(Vector2 aimPivot , Rect bound)
	{
	    aimPivot.x = Mathf.Clamp (aimPivot.x,bound.x,bound.width );
	    aimPivot.y = Mathf.Clamp (aimPivot.y,bound.y,bound.height);
		return aimPivot;
	}

	public virtual void TeachingTouchToNextStep()
	{
		// teachingCnt grows in Update during steps 2, 8 and 16; a touch advances steps 2 and 8
		// after more than 1 s there, step 16 after more than 2 s, and the timer is reset.
		if(gameControl.teachingStep == 2 || gameControl.teachingStep == 8)
		{
			if(teachingCnt > 1)
			{
				teachingCnt = 0;
				gameControl.teachingStep++;
			}
		}
		else
			if(gameControl.teachingStep == 16)
				if(teachingCnt > 2)
				{
					teachingCnt = 0;
					gameControl.teachingStep++;
				}
	}
	public virtual void FireToAttack()
	{
		// Firing works only at teaching step 19 and at step 6; at every other step fire input is
		// ignored.
		if(gameControl.teachingStep == 19)
		{
			if(doAttack())
			{
			}
		}
		else
		if(gameControl.teachingStep == 6)
			if(doAttack())
			{
			}
	}
	public virtual void ReloadToBullet()
	{
		// The reload starts at any step; step 10 advances on the attempt.
		StartCoroutine(reloadBullet());
		if(gameControl.teachingStep != 19)
			if(gameControl.teachingStep == 10)
				gameControl.teachingStep++;
	}
	public virtual void ThrowGrenadeToAttack()
	{
		// Switches to the grenade slot just for this throw, so setWeaponMode loads grenade range
		// and damage, then restores the gun. lastWeaponMode ends up equal to the gun, so the aim
		// stays where it was.
		if(gameControl.teachingStep == 19)
		{
			lastWeaponMode = weaponMode;
			weaponMode = WEAPON_BUTTON_C;
			setWeaponMode();
			if(doAttack())
			{
			}
			weaponMode = lastWeaponMode;
			setWeaponMode();
		}
		else
		if(gameControl.teachingStep == 14)
		{
			// Step 14 advances before the throw, whatever the throw's result.
			gameControl.teachingStep++;
			lastWeaponMode = weaponMode;
			weaponMode = WEAPON_BUTTON_C;
			setWeaponMode();
			if(doAttack())
			{
			}
			weaponMode = lastWeaponMode;
			setWeaponMode();
		}
	}
	public virtual void SwitchWeaponToChange()
	{
		// The switch runs as a coroutine because it may wait for a reload to stop; step 12
		// advances on the attempt.
		StartCoroutine(changeWeaponMode());
		if(gameControl.teachingStep != 19)
			if(gameControl.teachingStep == 12)
				gameControl.teachingStep++;
	}
		// M134 aim
	public virtual bool IsUseM134()
	{
		// True outside the Minigame mode when slot 0 holds equipment index 15; this turns on the
		// cursor setup and spin-up behaviour in Start, Update and doAttack.
		return (ConstInstance.gameMode != GameMode.Minigame && ConstInstance.getEquipmentIndex(0) == 15);
	}
}
