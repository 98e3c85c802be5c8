using UnityEngine;

// The game's global state. Its object lives in the "Main" scene and is kept across scenes with the
// persistent loading object (LoadingHandler + LevelLoadFade) that LevelLoadFade shows between scenes.
public class ConstInstance : MonoBehaviour
{
	public static ConstInstance instance = null;

	// Build settings: the plain build's defaults.
	public static Local buildLocal = Local.en_US;
	public static OperatorChannel operatorChannel = OperatorChannel.AndroidMarket;
	public static bool useFlurry = true;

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
		default:
			return;
		}
		if (save)
			needWriteFile = true;
	}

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
