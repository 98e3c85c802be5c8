/*
 * Runs the daily gift popup. Start registers the exit texture and three gift textures with the
 * XPlay focus UI and wraps them as touch buttons. Update routes the back key, touch, X key, arrow
 * keys and button clicks to two actions. OnButtonOpenGift swaps the start content for the open
 * content, draws a weighted random reward from the table chosen by build locale, grants it and
 * saves. OnButtonExit releases the focus UI, unpauses the main script and hides the page; isOpen,
 * set only through enableOpenGameObject, gates back-key and touch closing.
 */
using UnityEngine;
using EDailyGiftUIKind = DG_KIND;
using EDailyGiftUIIndex = DG_UI;
using GameSound = GL_SOUND_LIST;

[System.Serializable]
public class DailyGiftPage : MonoBehaviour
{
    /// <summary>
    /// Weight rows for the reward draw, indexed by useProbabilityIdx. Each row sums to 1000, so 550
    /// means a 55% chance. Row 1 has eight entries because its last three are items rather than
    /// money. The array is static and OnButtonOpenGift zeroes entries of row 1, so those removals
    /// last for every later draw in the process.
    /// </summary>
    [System.NonSerialized]
    public static int[][] ProbabilityTable = new int[2][] { new int[6] { 550, 300, 100, 30, 15, 5 } , new int[8] { 500, 300, 100, 50, 30, 14, 5, 1} };

    /// <summary>
    /// Chosen in Start: 1 for the ko_KR build, else 0. It picks both the weight row and the reward
    /// switch used in OnButtonOpenGift.
    /// </summary>
    public int useProbabilityIdx = 0;

    protected XperiaPlayInput xplayInput;
    protected XperiaPlayUI xplayUI;

	public GameLevelSelect mainScript;

    public GUITexture exitTexture;
    public GUITexture gift1Texture;
    public GUITexture gift2Texture;
    public GUITexture gift3Texture;

    Paladin.GUI.CustomButton exitButton;
    Paladin.GUI.CustomButton gift1Button;
    Paladin.GUI.CustomButton gift2Button;
    Paladin.GUI.CustomButton gift3Button;

    public GUITexture getGiftWordTexture;

    public bool isOpen = false;

	public GameObject startGameObject = null;
	public GameObject openGameObject = null;

    public int giftKind = 0;

    //for touch mode.
    public Texture2D[] dailyGiftTexture;

    /// <summary>
    /// Seconds of open time to wait before touch input is read. Nothing in this class sets it again
    /// after it counts down.
    /// </summary>
    private float timeToTouchExit = 0.6f;
    bool isDraging = false;
    /// <summary>
    /// -1 means no touch is being tracked.
    /// </summary>
    int lastFingerId = -1;

    public virtual void Start ()
    {
        xplayInput = ConstInstance.GetXPlayInputObject();
        xplayUI = ConstInstance.GetXPlayUIObject();

        if (xplayUI != null)
        {
            xplayUI.Init();
            xplayUI.Add(exitTexture.gameObject, (int)EDailyGiftUIKind.BACK_BTN, (int)EDailyGiftUIIndex.EXIT);
            xplayUI.Add(gift1Texture.gameObject, (int)EDailyGiftUIKind.GAME_BUY_UI, (int)EDailyGiftUIIndex.SHOP_GAME1);
            xplayUI.Add(gift2Texture.gameObject, (int)EDailyGiftUIKind.GAME_BUY_UI, (int)EDailyGiftUIIndex.SHOP_BSS);
            xplayUI.Add(gift3Texture.gameObject, (int)EDailyGiftUIKind.GAME_BUY_UI, (int)EDailyGiftUIIndex.SHOP_GAME2);

            xplayUI.SetObjectMaxKind();
            xplayUI.SetObjectMaxIndex((int)EDailyGiftUIKind.GAME_BUY_UI);
            xplayUI.SetShowEffectObject((int)EDailyGiftUIKind.GAME_BUY_UI, (int)EDailyGiftUIIndex.SHOP_BSS);
        }

        exitButton = new Paladin.GUI.CustomButton(exitTexture);
        gift1Button = new Paladin.GUI.CustomButton(gift1Texture);
        gift2Button = new Paladin.GUI.CustomButton(gift2Texture);
        gift3Button = new Paladin.GUI.CustomButton(gift3Texture);

		// Besides hiding the open content, this sets isOpen to false. Back-key and touch closing
		// therefore stay off until OnButtonOpenGift opens a gift.
		enableOpenGameObject(false);

        if (ConstInstance.buildLocal == Local.ko_KR)
            useProbabilityIdx = 1;
        else
            useProbabilityIdx = 0;
    }
	
	public virtual void Update ()
    {
        //Back key. closing page.
        if (isOpen && Paladin.Util.Utility.onBack_check())
        {
            OnButtonExit();
            return;
        }

        //for touch control.
        if(isOpen)
        {
            if(timeToTouchExit > 0)
            {
                timeToTouchExit -= Time.deltaTime;
            }
            else
            {
                // With no touches, tracking is cleared so the next Began touch can start a new
                // one.
                int iTouchCount = Input.touchCount;
                if (iTouchCount == 0)
                {                    
                    Reset();
                }
                else
                {
                    Touch inputTouch = Input.GetTouch(0);

                    // Only touch 0 is read. Tracking starts only when nothing is tracked and that
                    // touch has just begun, so a touch already down when the delay ends is ignored
                    // until it lifts.
                    if ((lastFingerId == -1) && (inputTouch.phase == TouchPhase.Began))
                    {
                        lastFingerId = inputTouch.fingerId;
                        isDraging = true;
                    }

                    if (isDraging)
                    {
                        if (inputTouch.phase == TouchPhase.Ended || inputTouch.phase == TouchPhase.Canceled)
                        {
                            OnButtonExit();
                            Reset();
                        }

                        // While a touch is tracked, the frame ends here and key and button
                        // handling are skipped. Lifting or cancelling the touch closes the page.
                        return;
                    }
                }
            }
        }

        // With no XPlay input object, the keyboard state is taken as true.
        bool isKeyboard = true;
        if (xplayInput != null)
            isKeyboard = xplayInput.GetKeyboardState();

        //UI effect
        if (xplayUI != null)
        {
            xplayUI.ShowEffect(isKeyboard);

            //X key check
            if (Paladin.Util.Utility.onXBtn_check())
            {
                // Indexes 1 through 3 all open a gift. The slot chosen does not change the draw,
                // just as all three gift buttons call the same method.
                if (xplayUI.Index > 0 && xplayUI.Index <= 3)
                    OnButtonOpenGift();
                else if (xplayUI.Index == (int)EDailyGiftUIIndex.EXIT)
                    OnButtonExit();
            }

            // Left and right arrows move the highlight only while it sits on the gift row, not on
            // the exit button.
            if (xplayUI.Kind == (int)EDailyGiftUIKind.GAME_BUY_UI)
            {
                if (Paladin.Util.Utility.onLeftArrow_check())
                {
                    if (mainScript)
                        mainScript.PlaySound((int)GameSound.Button);
                    xplayUI.NextIndexShowEffectObject(false);
                }
                else if (Paladin.Util.Utility.onRightArrow_check())
                {
                    if (mainScript)
                        mainScript.PlaySound((int)GameSound.Button);
                    xplayUI.NextIndexShowEffectObject(true);
                }
            }
        }

        //Button check
        if (Paladin.Util.Utility.onButtonFocused_check(exitButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
        {
            // When the pointer focuses a button, the XPlay highlight moves onto that button and
            // its row, so keys and pointer agree. The same pattern repeats for each gift button
            // below.
            if (xplayUI != null && xplayUI.Index != (int)EDailyGiftUIIndex.EXIT)
            {
                xplayUI.SetShowEffectObject((int)EDailyGiftUIKind.BACK_BTN, (int)EDailyGiftUIIndex.EXIT);
                xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
                xplayUI.SetObjectMaxIndex((int)EDailyGiftUIKind.BACK_BTN);
            }

            if (Paladin.Util.Utility.onButtonClicked_check(exitButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
                OnButtonExit();
        }

        if (Paladin.Util.Utility.onButtonFocused_check(gift1Button, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
        {
            if (xplayUI != null && xplayUI.Index != (int)EDailyGiftUIIndex.SHOP_GAME1)
            {
                xplayUI.SetShowEffectObject((int)EDailyGiftUIKind.GAME_BUY_UI, (int)EDailyGiftUIIndex.SHOP_GAME1);
                xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
                xplayUI.SetObjectMaxIndex((int)EDailyGiftUIKind.GAME_BUY_UI);
            }

            if (Paladin.Util.Utility.onButtonClicked_check(gift1Button, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
                OnButtonOpenGift();
        }

        if (Paladin.Util.Utility.onButtonFocused_check(gift2Button, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
        {
            if (xplayUI != null && xplayUI.Index != (int)EDailyGiftUIIndex.SHOP_BSS)
            {
                xplayUI.SetShowEffectObject((int)EDailyGiftUIKind.GAME_BUY_UI, (int)EDailyGiftUIIndex.SHOP_BSS);
                xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
                xplayUI.SetObjectMaxIndex((int)EDailyGiftUIKind.GAME_BUY_UI);
            }

            if (Paladin.Util.Utility.onButtonClicked_check(gift2Button, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
                OnButtonOpenGift();
        }

        if (Paladin.Util.Utility.onButtonFocused_check(gift3Button, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
        {
            if (xplayUI != null && xplayUI.Index != (int)EDailyGiftUIIndex.SHOP_GAME2)
            {
                xplayUI.SetShowEffectObject((int)EDailyGiftUIKind.GAME_BUY_UI, (int)EDailyGiftUIIndex.SHOP_GAME2);
                xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
                xplayUI.SetObjectMaxIndex((int)EDailyGiftUIKind.GAME_BUY_UI);
            }

            if (Paladin.Util.Utility.onButtonClicked_check(gift3Button, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
                OnButtonOpenGift();
        }
	}

    public virtual void Reset()
    {
        lastFingerId = -1;
        isDraging = false;
    }
	
	public virtual void OnButtonOpenGift()
	{
		if(mainScript)
			mainScript.PlaySound((int)GameSound.Button);

		// enableOpenGameObject(true) also sets isOpen, which arms back-key and touch closing in
		// Update.
		enableStartGameObject(false);
		enableOpenGameObject(true);

        // After opening, the highlight moves to the exit button, the only action left.
        if (xplayUI != null)
        {
            xplayUI.SetShowEffectObject((int)EDailyGiftUIKind.BACK_BTN, (int)EDailyGiftUIIndex.EXIT);
            xplayUI.SetObjectMaxIndex((int)EDailyGiftUIKind.BACK_BTN);
        }

        int i;

        // giftKind stays 0 if the loop below finds no match.
        giftKind = 0;
        int Max = 0;
        for (i = 0; i < ProbabilityTable[useProbabilityIdx].Length; i++)
            Max += ProbabilityTable[useProbabilityIdx][i];

        // In the ko_KR table, the M249 and M134 entries are removed once their StoreItemData value
        // at index 1 is above zero. Their weights are subtracted from Max and zeroed in the shared
        // table. With both removed, Max is 1000 - 5 - 1 = 994.
        if (useProbabilityIdx == 1)
        {
            if (ConstInstance.StoreItemData[ConstInstance.GiftIdxM249[0]][ConstInstance.GiftIdxM249[1]][1] > 0)
            {
                Max -= ProbabilityTable[useProbabilityIdx][6];
                ProbabilityTable[useProbabilityIdx][6] = 0;
            }

            if (ConstInstance.StoreItemData[ConstInstance.GiftIdxM134[0]][ConstInstance.GiftIdxM134[1]][1] > 0)
            {
                Max -= ProbabilityTable[useProbabilityIdx][7];
                ProbabilityTable[useProbabilityIdx][7] = 0;
            }
        }

        // Random.Range with int arguments excludes its upper bound, so RandNum runs from 1 to Max.
        int RandNum = Random.Range(0, Max) + 1;
        int MaxRefresh = 0;
        // Walks a running total of the nonzero weights and picks the first entry whose total
        // reaches RandNum. In row 0, RandNum 870 passes totals 550 and 850 and stops at 950,
        // giving giftKind 2.
        for (i = 0; i < ProbabilityTable[useProbabilityIdx].Length; i++)
        {
            if (ProbabilityTable[useProbabilityIdx][i] == 0)
                continue;

            MaxRefresh += ProbabilityTable[useProbabilityIdx][i];
            if (MaxRefresh > Max)
                break;

            if (RandNum <= MaxRefresh)
            {
                giftKind = i;
                break;
            }
        }

        if (Debug.isDebugBuild)
            Debug.Log("**DailyGift Random.Range : " + RandNum);

        // dailyGiftTexture needs an entry for every index of the active row, eight for the ko_KR
        // table.
        getGiftWordTexture.texture = dailyGiftTexture[giftKind];

        // Row 0 rewards are money only. The largest sum, 20000, has weight 5 of 1000.
        if (useProbabilityIdx == 0)
        {
            switch (giftKind)
            {
                case 0:
                    ConstInstance.setPlayerMoney(500);
                    break;
                case 1:
                    ConstInstance.setPlayerMoney(1000);
                    break;
                case 2:
                    ConstInstance.setPlayerMoney(2500);
                    break;
                case 3:
                    ConstInstance.setPlayerMoney(5000);
                    break;
                case 4:
                    ConstInstance.setPlayerMoney(10000);
                    break;
                case 5:
                    ConstInstance.setPlayerMoney(20000);
                    break;
            }

            //구입하거나, 돈 들어왔음에, Save..
            ConstInstance.storeData(StoreDataType.PlayerInfo, true);
        }
        else
        {
            // Cases 0 to 4 pay money. Cases 5 to 7 grant items by writing StoreItemData value 2
            // from the item's ITEM_SUBITEM_LIMIT entry in ItemFullData.
            switch (giftKind)
            {
                case 0: //100원..
                    ConstInstance.setPlayerMoney(100);
                    break;
                case 1: //500원..
                    ConstInstance.setPlayerMoney(500);
                    break;
                case 2: //1000원..
                    ConstInstance.setPlayerMoney(1000);
                    break;
                case 3: //5000원..
                    ConstInstance.setPlayerMoney(5000);
                    break;
                case 4: //10000원..
                    ConstInstance.setPlayerMoney(10000);
                    break;
                case 5: //Zombiegun
                    // The Zombie gun also becomes the equipped item of its category. Whatever item
                    // getEquipmentIndex reports for that category is marked UNEQUIPED first, then
                    // the gift is marked EQUIPED and recorded with setEquipmentIndex.
                    ConstInstance.StoreItemData[ConstInstance.GiftIdxZombie[0]][ConstInstance.GiftIdxZombie[1]][2] = UnityScript.Lang.UnityBuiltins.parseInt(LevelData.ItemFullData[ConstInstance.GiftIdxZombie[0]][ConstInstance.GiftIdxZombie[1]][LevelData.ITEM_SUBITEM_LIMIT]);
                    if (ConstInstance.getEquipmentIndex(ConstInstance.GiftIdxZombie[0]) != -1)
                        ConstInstance.StoreItemData[ConstInstance.GiftIdxZombie[0]][ConstInstance.getEquipmentIndex(ConstInstance.GiftIdxZombie[0])][1] = (int)eEquipmentType.UNEQUIPED;
                    ConstInstance.StoreItemData[ConstInstance.GiftIdxZombie[0]][ConstInstance.GiftIdxZombie[1]][1] = (int)eEquipmentType.EQUIPED;

                    ConstInstance.setEquipmentIndex(ConstInstance.GiftIdxZombie[0], ConstInstance.GiftIdxZombie[1]);
                    break;
                case 6: //M249SPR
                    // M249 and M134 are granted with StoreItemData value 1 set to UNEQUIPED, which
                    // leaves the current equipment unchanged.
                    ConstInstance.StoreItemData[ConstInstance.GiftIdxM249[0]][ConstInstance.GiftIdxM249[1]][1] = (int)eEquipmentType.UNEQUIPED;
                    ConstInstance.StoreItemData[ConstInstance.GiftIdxM249[0]][ConstInstance.GiftIdxM249[1]][2] = UnityScript.Lang.UnityBuiltins.parseInt(LevelData.ItemFullData[ConstInstance.GiftIdxM249[0]][ConstInstance.GiftIdxM249[1]][LevelData.ITEM_SUBITEM_LIMIT]);
                    break;
                case 7: // M134
                    ConstInstance.StoreItemData[ConstInstance.GiftIdxM134[0]][ConstInstance.GiftIdxM134[1]][1] = (int)eEquipmentType.UNEQUIPED;
                    ConstInstance.StoreItemData[ConstInstance.GiftIdxM134[0]][ConstInstance.GiftIdxM134[1]][2] = UnityScript.Lang.UnityBuiltins.parseInt(LevelData.ItemFullData[ConstInstance.GiftIdxM134[0]][ConstInstance.GiftIdxM134[1]][LevelData.ITEM_SUBITEM_LIMIT]);
                    break;
            }

            //구입하거나, 돈 들어왔음에, Save..
            ConstInstance.storeData(StoreDataType.PlayerInfo, true);

            //구입하거나, 방어구 상태 고쳐졌음에, Save..
            ConstInstance.storeData(StoreDataType.Equipments, true);
        }

        // Runs for both tables after the reward data is stored, and writeFile is called last of
        // all.
        ConstInstance.storeData(StoreDataType.DailyGift, true);
        ConstInstance.writeFile();
	}

	public virtual void OnButtonExit()
	{
        // The focus UI is released on every close, so Start's registrations are gone after the
        // page is dismissed.
        if (xplayUI != null)
            xplayUI.Release();

		if(mainScript)
		{
			mainScript.PlaySound((int)GameSound.CloseGift);
			mainScript.setPause(false);
		}

		isOpen = false;
		// Hides the whole page, including its children, after isOpen is cleared.
		this.gameObject.SetActiveRecursively(false);
	}

	public virtual void enableStartGameObject(bool is_enable)
	{
		// A missing object is skipped without error.
		if(startGameObject)
			startGameObject.SetActiveRecursively(is_enable);
	}

	public virtual void enableOpenGameObject(bool is_enable)
	{
		if(openGameObject)
			openGameObject.SetActiveRecursively(is_enable);

		// isOpen follows the open content's requested state even when openGameObject is not
		// assigned.
		isOpen = is_enable;
	}
}
