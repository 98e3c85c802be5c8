using UnityEngine;

// The game's global state. Its object lives in the "Main" scene and is kept across scenes with the
// persistent loading object (LoadingHandler + LevelLoadFade) that LevelLoadFade shows between scenes.
// Level progress, the store and the game server's data stand in the other ConstInstance.*.cs files.
public partial class ConstInstance : MonoBehaviour
{
	public static ConstInstance instance = null;

	// Build settings: the plain build's defaults.
	public static Local buildLocal = Local.en_US;
	public static OperatorChannel operatorChannel = OperatorChannel.AndroidMarket;
	public static bool useFlurry = true;
	public static bool useAdMob = false;
	public static bool useAdwo = false;
	public static bool useUmeng = false;
	public static bool showAdMobDebug = false;
	public static bool useDianJinOfferBanner = false;
	public static bool useDianJinOfferWall = false;
	public static bool useTapJoy = false;
	public static bool useTNKOfferWall = false;
	public static bool useYijifenOfferWall = false;
	public static bool useIAPStore = false;
	public static bool useAndroidIAB = false;
	public static bool useFENC_CMIAP = false;
	public static bool useFENC_MMIAP = false;
	public static bool useFENC_CTIAP = false;
	public static bool useTStoreIAP = false;
	public static bool useLGIAP = false;
	public static bool useKTIAP = false;
	public static bool useGCM = false;
	public static bool usePushwoosh = false;
	public static bool useKaKaoLink = false;
	public static bool useGPGS = false;
	// Purchase checks: nothing in the game sets these.
	public static bool isPaidVersion = false;
	public static bool isXperiaPlayPaid = false;
	public static bool isBetaVersion = false;
	public static string bundleVersion = "1.0";
	public static int bundleVersionCode = 1;

	// Debug switches, on the options page's debug page (debug builds only).
	public static bool DebugMode = false;
	public static bool showFPS = false;
	public static bool showGUI = false;
	public static bool unDeadMode = false;

	// Game settings: [0] control (Game_Control), [1] touch sensitivity 0-100, [2] sound volume 0-100,
	// [3] effect level (Effect_Level), [4] touch shake level 0-3, [5] music volume 0-100,
	// [6] relative sensitivity 0-100, [7] relative shake level 0-3.
	public static int[] GameSettings = new int[] { 1, 50, 100, 2, 1, 100, 50, 1 };

	// Links page: [3] is the game's store page (rating); "" hides a link.
	public static string[] webURL = new string[] {
		"http://www.company.example",
		"http://www.company.example/games",
		"http://www.company.example/support",
		"market://details?id=com.company.example.shooter"
	};

	// Rating: 1 once the player was asked (the reward is paid then, once); saved with currentPassingCount.
	public static int hasRatingBonus = 0;
	public static bool isNoRatingReward = false;
	public static bool isNoRating = false;

	public static Font customFont = null;

	public static bool isFlurryInit = false;
	public static bool isFirstInGame = false;
	public static bool isFadeLoadingLevel = false;
	public static string beforeSceneName = "";
	public static GameObject loadingTipObject = null;

	// The save game: one record a StoreDataType, written by storeData(type, true) and writeFile().
	public static bool needWriteFile = false;
	public static bool acceptGamePolicy = false;

	public static bool isGameRatingsShowed = false;
	// The Korean age-rating notice shows in the ko_KR build.
	public static bool isShowGameRatings
	{
		get { return buildLocal == Local.ko_KR; }
	}

	private static XperiaPlayInput xplayInput = null;
	private static XperiaPlayUI xplayUI = null;

	public GameObject loadingObject = null;

	private static string[] loadingTips = new string[] {
		"Aim for the head: a headshot does double damage.",
		"Reload before the next wave comes, not in the middle of it.",
		"Buy ammo and repair your armour in the store before each battle.",
		"Clear a level with fewer hits taken to earn more stars.",
		"Stars unlock new stages on the level select screen."
	};

	static ConstInstance()
	{
		readFile();
	}

	public void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
		loadingTipObject = loadingObject;
		loadingTipObject.SetActiveRecursively(false);
		setAudioVolume(GameSettings[2]);
		setMusicVolume(GameSettings[5]);
	}

	public static ConstInstance getInstance()
	{
		return instance;
	}

	public static int[] getGameSetting()
	{
		return (int[])GameSettings.Clone();
	}

	public static void updateGameSetting(int[] settings)
	{
		GameSettings = (int[])settings.Clone();
		setAudioVolume(GameSettings[2]);
		setMusicVolume(GameSettings[5]);
		storeData(StoreDataType.GameSettings, true);
		writeFile();
	}

	public static Game_Control getControlMode()
	{
		return (Game_Control)GameSettings[0];
	}

	// 0-10
	public static int getControlSensitivity()
	{
		return GameSettings[(GameSettings[0] != 0) ? 1 : 6] / 10;
	}

	public static int getShakeLevel()
	{
		return GameSettings[(GameSettings[0] != 0) ? 4 : 7];
	}

	public static Effect_Level getEffectLevel()
	{
		return (Effect_Level)GameSettings[3];
	}

	// volume 0-100
	public static void setAudioVolume(int volume)
	{
		AudioAmountManager.SetManagerSoundVolume(volume / 100f);
	}

	public static void setMusicVolume(int volume)
	{
		AudioAmountManager.SetManagerMusicVolume(volume / 100f);
	}

	// Whether this build rewards rating the game (hasRatingBonus tells whether it was asked already).
	public static bool getRatingReward()
	{
		return !isNoRating;
	}

	public static bool checkDebugMode()
	{
		return Debug.isDebugBuild;
	}

	public static void setDebug(bool debug)
	{
		DebugMode = debug;
	}

	public static string getLoadingTip()
	{
		return loadingTips[Random.Range(0, loadingTips.Length)];
	}

	public static Texture getLoadingTipTexture()
	{
		return (Texture)Resources.Load("GUI/LoadingTip_" + buildLocal + "_" + Random.Range(0, loadingTips.Length), typeof(Texture2D));
	}

	// kind 0 = fire, 1 = reload
	public static AudioClip getWeaponSound(int slot, int kind)
	{
		return (AudioClip)Resources.Load("Sound/Weapon" + slot + (kind == 0 ? "_Fire" : "_Reload"), typeof(AudioClip));
	}

	// The Xperia PLAY's game pad, on that device only.
	private static bool isXperiaPlay()
	{
		return SystemInfo.deviceModel.Contains("R800");
	}

	public static XperiaPlayInput GetXPlayInputObject()
	{
		if (xplayInput == null && isXperiaPlay())
			xplayInput = new XperiaPlayInput();
		return xplayInput;
	}

	public static XperiaPlayUI GetXPlayUIObject()
	{
		if (xplayUI == null && isXperiaPlay())
			xplayUI = new XperiaPlayUI();
		return xplayUI;
	}

	// Each record is one string in the save, under the StoreDataType's name.
	// save = true stores the record's values into the save; false reads them back from it.
	public static void storeData(StoreDataType type, bool save)
	{
		string key = type.ToString();
		if (!save && !PreviewLabs.PlayerPrefs.HasKey(key))
			return;
		switch (type)
		{
		case StoreDataType.GamePolicy:
			if (save)
				PreviewLabs.PlayerPrefs.SetString(key, acceptGamePolicy ? "1" : "0");
			else
				acceptGamePolicy = PreviewLabs.PlayerPrefs.GetString(key) == "1";
			break;
		case StoreDataType.GameSettings:
			if (save)
				PreviewLabs.PlayerPrefs.SetString(key, string.Join(",", System.Array.ConvertAll(GameSettings, v => v.ToString())));
			else
				GameSettings = System.Array.ConvertAll(PreviewLabs.PlayerPrefs.GetString(key).Split(','), int.Parse);
			break;
		case StoreDataType.Rating:
			if (save)
				PreviewLabs.PlayerPrefs.SetString(key, hasRatingBonus + "," + currentPassingCount);
			else
			{
				// an old record holds hasRatingBonus alone
				string[] rating = PreviewLabs.PlayerPrefs.GetString(key).Split(',');
				hasRatingBonus = int.Parse(rating[0]);
				if (rating.Length > 1)
					currentPassingCount = int.Parse(rating[1]);
			}
			break;
		default:
			storeProgressData(type, save);
			storeShopData(type, save);
			storeServerData(type, save);
			break;
		}
		if (save)
			needWriteFile = true;
	}

	// The records of the other ConstInstance files.
	static partial void storeProgressData(StoreDataType type, bool save);
	static partial void storeShopData(StoreDataType type, bool save);
	static partial void storeServerData(StoreDataType type, bool save);

	public static void writeFile()
	{
		PreviewLabs.PlayerPrefs.Flush();
		needWriteFile = false;
	}

	public static void readFile()
	{
		foreach (StoreDataType type in System.Enum.GetValues(typeof(StoreDataType)))
			storeData(type, false);
	}
}
