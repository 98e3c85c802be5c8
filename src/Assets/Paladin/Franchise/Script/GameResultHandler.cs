/*
 * Drives the end-of-game results page. updateResults turns the match stats array into shown
 * scores, stars, money and saved progress, and queues pop-ups and purchase prompts. showGameResult
 * shows or hides the page and its ad banner, and Update then polls each frame. Update handles at
 * most one queued action per frame, in a fixed priority order, before it reads any button input,
 * and it returns early while isPause is set. Presses come either from touches tracked by finger id
 * against the CustomButton wrappers or from the XperiaPlay focus grid, and both paths lead to the
 * same OnButton handlers, which tear down the page and load another scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Paladin;
using Paladin.Util;
using Paladin.GUI;
using Paladin.Main;

[System.Serializable]
public class GameResultHandler : MonoBehaviour {
    /// <summary>
    /// Five page buttons by index: 0 try again, 1 store, 2 buy bullets, 3 quit, 4 next level. The
    /// same indices pick the handler in Update's touch switch and the focus cell in
    /// xplayFocusedList.
    /// </summary>
    public GUITexture[] buttonTextures = new GUITexture[5];
    /// <summary>
    /// Built in Awake with one wrapper per entry of buttonTextures, so the two arrays share
    /// indices.
    /// </summary>
    private CustomButton[] pageButtons ;
    public GUIText nextButtonText;

    public GUIText stageTexts;
    public GUITexture resultTexts;

    /// <summary>
    /// lineTexts are the English row labels and localTextures are their image counterparts for
    /// other locales. Awake enables one set or the other from ConstInstance.buildLocal, and
    /// updateResults places each argTexts value just right of whichever label is showing.
    /// </summary>
    public GUIText[] lineTexts = new GUIText[5];
    public GUIText[] argTexts = new GUIText[4];
    public GUIText[] scoreTexts = new GUIText[6];
    public GUITexture[] starTexture=new GUITexture[3];
    public Texture2D[] resultTextures = new Texture2D[2];
    public GUITexture[] localTextures = new GUITexture[8];
    public GUITexture[] newGUITextures = new GUITexture[2];
    /// <summary>
    /// Gap between a label and its value: 16 for en_US builds and 8 otherwise, multiplied in Awake
    /// by the current horizontal screen scale.
    /// </summary>
    private float textOffset;

    public GameObject mainObject;
    private GameControl gameControl;

    public GameObject pauseObject;
    private GamePauseHandler gamePauseHandler;

    public GameObject gameStoreObject;
    private GameStoreHandler gameStoreHandler;

    public GameObject gameUnlockObject;
    private GameUnlockHandler gameUnlockHandler;
    /// <summary>
    /// Update holds back pop-ups queued by checkUnlockPopUp or checkRatingPopUp until more than
    /// this many real-time seconds have passed since WaitPopUpTime was stamped.
    /// </summary>
    private float PopUpHandleTime = 0.75f;
    private float WaitPopUpTime;

    public GameObject gameRatingObject;
    private GameRatingHandler gameRatingHandler;

    private GameObject 	gameResultPage;
    private Vector2 currentLevel;
    [HideInInspector]
    public bool isStageChanged;

    [HideInInspector]
    public bool isShowNextLevel;

    [HideInInspector]
    public bool isShowUnlockPop;
    /// <summary>
    /// Slots 0 to 2 hold a stage per mode to announce in an unlock pop-up, with -1 meaning none,
    /// and slot 3 is read as a stage-changed flag. updateResults replaces the array from
    /// ConstInstance.updateLevelProgress, and Update clears it slot by slot as it shows each
    /// pop-up.
    /// </summary>
    private int[] unlockPop = new int[]{-1, -1, -1, -1};

    [HideInInspector]
    public bool isShowRatingPop;

    /// <summary>
    /// Prompts raised by updateResults. Update clears each flag before starting its action, so each
    /// prompt fires only once.
    /// </summary>
    private bool isShowUnlockSurvivalIAP = false;
    private bool isShowFreeBulletIAP = false;
    private bool isShowFreeGrenadeIAP = false;
    private bool isShowSuggestPage = false;

    /// <summary>
    /// Last value passed to showAD, kept as an object so that the first call, compared against
    /// null, always goes through; a repeat call with the same value returns at once.
    /// </summary>
    private System.Object isShowAD;

    //for XperiaPlay input
    protected XperiaPlayInput	xplayInput;
    protected XperiaPlayUI		xplayUI;
    /// <summary>
    /// Maps each page button index to its focus cell as {Index, Kind}. Buttons 0 to 2 sit in row
    /// Kind 0 at indices 0 to 2, and buttons 3 and 4 sit in row Kind 1 at indices 0 and 1.
    /// </summary>
    protected int[][] xplayFocusedList = new int[][]{new int[]{0, 0}, new int[]{1, 0}, new int[]{2, 0}, new int[]{0, 1}, new int[]{1, 1}};

    /// <summary>
    /// Set while the page is hidden, while a scene change is under way or while a purchase
    /// coroutine runs; Update does nothing while it is true.
    /// </summary>
    private bool isPause = false;

    /// <summary>
    /// Created lazily by showAD from the first ad flag in ConstInstance that is set, and stays null
    /// when none is.
    /// </summary>
    private System.Object adViewer;

    /// <summary>
    /// Hides the result page, caches the sibling handlers from the inspector-assigned objects,
    /// wraps the buttons and applies the locale-dependent label visibility.
    /// </summary>
    public void Awake () {
        gameResultPage = GameObject.Find("GameResultPage");

        if(gameResultPage == null){
            if(Debug.isDebugBuild)
            Debug.LogError("找不到 GameResultPage 物件");
        }
        else{
            // The page is found by name while it is still active and then deactivated.
            // showGameResult later reuses this reference, because GameObject.Find does not return
            // inactive objects.
            gameResultPage.SetActiveRecursively(false);
        }

        gameControl = mainObject.GetComponent(typeof(GameControl)) as GameControl;
        gamePauseHandler = mainObject.GetComponent(typeof(GamePauseHandler)) as GamePauseHandler;

        // game store
        gameStoreHandler = gameStoreObject.GetComponent(typeof(GameStoreHandler)) as GameStoreHandler;
        // game unlock pop
        gameUnlockHandler = gameUnlockObject.GetComponent(typeof(GameUnlockHandler)) as GameUnlockHandler;
        // game rating pop
        gameRatingHandler = gameRatingObject.GetComponent(typeof(GameRatingHandler)) as GameRatingHandler;

        pageButtons = new CustomButton[buttonTextures.Length];
        for(int i=0;i<pageButtons.Length;i++)
            pageButtons[i] = new CustomButton(buttonTextures[i]);

        xplayInput = ConstInstance.GetXPlayInputObject();
        xplayUI = ConstInstance.GetXPlayUIObject();

        for(int i=0;i<lineTexts.Length;i++)
            lineTexts[i].enabled = (ConstInstance.buildLocal == Local.en_US);

        for(int i=0;i<localTextures.Length;i++)
            localTextures[i].enabled = !(ConstInstance.buildLocal == Local.en_US);

        // Example: a non-English build on a screen scaled 1.5 horizontally gets 8 * 1.5 = 12.
        textOffset =(ConstInstance.buildLocal != Local.en_US) ? 8 : 16;
        textOffset *= ScreenParameter.getCurrentScaleX ();
    }
    // Use this for initialization
    public void Start(){
        // Looks up the player's InputControl so PlaySound can route sound effects through it. If
        // none is found, PlaySound does nothing.
        GameObject playerObj = GameObject.FindWithTag ("Player");
        this.playSoundScript = playerObj.GetComponentInChildren(typeof(InputControl)) as InputControl;
        if(this.playSoundScript == null)
            if(Debug.isDebugBuild)
            Debug.Log(" InputControl is Empty!!");
    }
    public void PlaySound(int idx){
        if(this.playSoundScript!=null){
            this.playSoundScript.PlayOtherSound(idx);
        }
    }
    /// <summary>
    /// Single-flag form: the ad banner follows the page's visibility, and showing the page also
    /// refreshes the new-item badges.
    /// </summary>
    public void showGameResult(bool isShow){
        showGameResult(isShow, isShow);
        if(isShow) updateNewGUITexture();
    }
    /// <summary>
    /// Hiding the page also pauses Update, so input is ignored while the page is hidden. Showing it
    /// rebuilds the XperiaPlay focus grid through InitUI.
    /// </summary>
    public void showGameResult(bool isShowResult, bool isShowAD){
        gameResultPage.SetActiveRecursively(isShowResult);
        isPause = !isShowResult;

        showAD(isShowAD);

        if (isShowResult) {
            this.InitUI();
        }
    }

    /// <summary>
    /// The argument is unboxed with (bool) when it reaches the viewer, so callers pass a boolean.
    /// </summary>
    public void showAD(System.Object isShow){
        if(System.Object.Equals(isShowAD, isShow)) return;

        isShowAD = isShow;

        if(ReferenceEquals(adViewer, null))
        {
            // The priority among ad back ends follows the order of these checks. The chain below
            // repeats the same order to pick the cast, so the two chains must stay in step.
            if(ConstInstance.useAdMob)
                adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            else if(ConstInstance.useAdwo)
                adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            else if(ConstInstance.useUmeng)
                adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            else if(ConstInstance.useDianJinOfferBanner)
                adViewer = new DianJinViewer();
        }

        if(!ReferenceEquals(adViewer, null)){
            if(ConstInstance.useAdMob)
            (adViewer as AdMobViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
            else if(ConstInstance.useAdwo)
            (adViewer as AdwoViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
            else if(ConstInstance.useUmeng)
            (adViewer as UmengViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
            else if(ConstInstance.useDianJinOfferBanner)
            (adViewer as DianJinViewer).setupAds((bool)isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
        }
    }


    /// <summary>
    /// Forgets which finger owns the current press, so the next touch must begin again before it
    /// can focus a button.
    /// </summary>
    public void Reset() {
        lastFingerId = -1;
    }

    private int lastFingerId = -1;
    private int lastFocusId = -1;
    private bool isBuyBullet;
    /// <summary>
    /// Per-stat score multipliers; only entries 0 and 1 are read, for score slots 0 and 1.
    /// </summary>
    private int[] ScoreWeight = new int[]{100, 100, 50, 50};
    /// <summary>
    /// The campaign slot 0 score starts here and drops by ScoreWeight[0] for each point of args[0],
    /// floored at 0.
    /// </summary>
    private int HurtScoreUpBound = 10000;
    private InputControl playSoundScript;
    public Texture btnBuyFullGame;
    private Texture saveBtnGUITexture;
    /// <summary>
    /// Per-frame driver. Queued pop-ups and prompts come first, one per frame, and each branch
    /// returns so no button input is read that frame. Only when nothing is pending does it poll the
    /// back key, the XperiaPlay keys and touches.
    /// </summary>
    public void Update() {
        if(isPause) return;

        if(isShowUnlockPop){
            // Unlock pop-ups are shown one per frame in mode order 0, 1, 2, and each shown slot is
            // set to -1. Input stays blocked while isShowUnlockPop is true, even after all slots
            // are -1; checkUnlockPopUp is what clears it.
            if(Time.realtimeSinceStartup - WaitPopUpTime <=PopUpHandleTime) 	return;
            for(int i=0;i<3;i++){
                if(unlockPop[i] != -1){
                    gameUnlockHandler.setDisplayData(this.gameObject, OptionMode.GamePage, i,unlockPop[i]);
                    gameUnlockHandler.showPage(true);
                    unlockPop[i] = -1;
                    return;
                }
            }
            return;
        }
        else if(isShowRatingPop){
            if(Time.realtimeSinceStartup - WaitPopUpTime <=PopUpHandleTime) 	return;
            // Once the delay has passed, passes this object to the rating page as its caller and
            // shows that page.
            gameRatingHandler.setDisplayData(this.gameObject, OptionMode.GamePage);
            gameRatingHandler.showPage(true);
            return;
        }
        else if(isShowUnlockSurvivalIAP)
        {
            isShowUnlockSurvivalIAP = false;
            StartCoroutine(doUnlockSurvivalIAP());
            return;
        }
        else if(isShowFreeBulletIAP)
        {
            isShowFreeBulletIAP = false;
            StartCoroutine(doFreeBulletIAP());
            return;
        }
        else if(isShowFreeGrenadeIAP)
        {
            isShowFreeGrenadeIAP = false;
            StartCoroutine(doFreeGrenadeIAP());
            return;
        }
        else if(isShowSuggestPage)
        {
            isShowSuggestPage = false;
            showSuggestPage();
            return;
        }

        // The back key skips everything else and quits to level select.
        if(!Utility.onBack_check()){
            // Defaults to true when there is no XperiaPlay input object, so the focus effect is
            // shown.
            bool xplayKeyboardState = true;
            if(xplayInput != null)
                xplayKeyboardState = xplayInput.GetKeyboardState();

            if(xplayUI != null){
                xplayUI.ShowEffect(xplayKeyboardState);

                // Confirm key on the focused cell. In row Kind 0, indices 0, 1 and 2 map to try
                // again, store and buy bullets; in any other row, index 1 maps to next level and
                // every other index to quit.
                if(Utility.onXBtn_check()){
                    switch(xplayUI.Kind){
                    case 0:
                        switch(xplayUI.Index){
                        case 0:
                            this.OnButtonTryAgain();
                            break;
                        case 1:
                            this.OnButtonStore();
                            break;
                        case 2:
                            this.OnButtonBuyBullet(2);
                            break;
                        }
                        break;
                    default:
                        switch(xplayUI.Index){
                        case 1:
                            this.OnButtonPlay();
                            break;
                        default:
                            this.OnButtonQuit();
                            break;
                        }
                        break;
                    }
                }

                // Up and down make identical moves because there are only two rows. From row 0,
                // index 0 goes to quit and other indices go to next level if that cell is enabled,
                // else to quit. From row 1, quit goes to try again, and next level goes to buy
                // bullets if enabled, else to store.
                if(Utility.onUpArrow_check()){
                    PlaySound(0);
                    switch(xplayUI.Kind){
                    case 0:
                        switch(xplayUI.Index){
                        case 0:
                            xplayUI.Kind = 1;
                            xplayUI.Index = 0;
                            break;
                        default:
                            if(xplayUI.CheckObjectEnable(1,1)){
                                xplayUI.Kind = 1;
                                xplayUI.Index = 1;
                            }else{
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                            break;
                        }
                        break;
                    default:
                        switch(xplayUI.Index){
                        case 0:
                            xplayUI.Kind = 0;
                            xplayUI.Index = 0;
                            break;
                        case 1:
                            if(xplayUI.CheckObjectEnable(0,2)){
                                xplayUI.Kind = 0;
                                xplayUI.Index = 2;
                            }else{
                                xplayUI.Kind = 0;
                                xplayUI.Index = 1;
                            }
                            break;
                        }
                        break;
                    }

                    // After a move, the highlight and the horizontal range are refreshed for the
                    // new row.
                    xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                    xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                }
                else if(Utility.onDownArrow_check()){
                    PlaySound(0);
                    switch(xplayUI.Kind){
                    case 0:
                        switch(xplayUI.Index){
                        case 0:
                            xplayUI.Kind = 1;
                            xplayUI.Index = 0;
                            break;
                        default:
                            if(xplayUI.CheckObjectEnable(1,1)){
                                xplayUI.Kind = 1;
                                xplayUI.Index = 1;
                            }else{
                                xplayUI.Kind = 1;
                                xplayUI.Index = 0;
                            }
                            break;
                        }
                        break;
                    default:
                        switch(xplayUI.Index){
                        case 0:
                            xplayUI.Kind = 0;
                            xplayUI.Index = 0;
                            break;
                        case 1:
                            if(xplayUI.CheckObjectEnable(0,2)){
                                xplayUI.Kind = 0;
                                xplayUI.Index = 2;
                            }else{
                                xplayUI.Kind = 0;
                                xplayUI.Index = 1;
                            }
                            break;
                        }
                        break;
                    }

                    xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                    xplayUI.SetObjectMaxIndex(xplayUI.Kind);
                }

                // Left and right step within the row. The sound plays only if the index actually
                // changed.
                int lastIndex = 0;
                if(Utility.onLeftArrow_check()){
                    lastIndex = xplayUI.Index;
                    xplayUI.NextIndexShowEffectObject(false);
                    if(lastIndex != xplayUI.Index)
                    PlaySound(0);
                }else if(Utility.onRightArrow_check()){
                    lastIndex = xplayUI.Index;
                    xplayUI.NextIndexShowEffectObject(true);
                    if(lastIndex != xplayUI.Index)
                    PlaySound(0);
                }
            }

            // With no touch, finger tracking is reset, so a lifted finger gives up ownership of
            // its button.
            if(Input.touchCount == 0){
                Reset();
            }else{
                // Only the first touch is considered.
                Touch touch = Input.GetTouch(0);

                if(Debug.isDebugBuild)
                Debug.Log("->Input.touchCount="+Input.touchCount
                    +",touch.fingerId = "+ touch.fingerId
                    +",touch.phase="+ touch.phase
                    +",touch.position="+ touch.position
                    +",touch.deltaTime="+ touch.deltaTime);

                // Button 2 is skipped entirely while isBuyBullet is false, matching its disabled
                // colour.
                for(int i = 0; i < pageButtons.Length;i++){
                    if(i == 2 && !isBuyBullet){
                        continue;
                    }

                    // A button is tested when a fresh press begins and no finger owns the page, or
                    // when the owning finger is still on the button it first focused. Other
                    // fingers and other buttons are ignored until the touches end.
                    if((lastFingerId == -1 && touch.phase == TouchPhase.Began)
                        || (lastFingerId == touch.fingerId && lastFocusId == i)){
                        if(Utility.onButtonFocused_check(pageButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
                            // The first button focused on a new press claims the finger, so later
                            // frames of the same touch re-check only that button.
                            if(lastFingerId == -1 && touch.phase == TouchPhase.Began){
                                lastFingerId = touch.fingerId;
                                lastFocusId = i;
                            }

                            // Keeps the key-focus grid in step with touch, so the highlight
                            // follows the finger.
                            if(xplayUI != null){
                                if(xplayUI.Index != xplayFocusedList[i][0]
                                    || xplayUI.Kind != xplayFocusedList[i][1]){
                                    xplayUI.SetShowEffectObject(xplayFocusedList[i][1], xplayFocusedList[i][0]);
                                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                                    xplayUI.SetObjectMaxIndex(xplayFocusedList[i][1]);
                                }
                            }

                            if(Debug.isDebugBuild)
                                Debug.Log("GameResultHandler button focus = " + i);

                            // While the touch is still down, the loop stops at the first focused
                            // button. On release, a successful click runs the handler for index i
                            // and stops the loop.
                            if(touch.phase == TouchPhase.Ended){
                                if(Utility.onButtonClicked_check(pageButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_NORMAL)){
                                    if(Debug.isDebugBuild)
                                        Debug.Log("GameResultHandler button click = " + i);

                                    switch(i){
                                        case 0:
                                            this.OnButtonTryAgain();
                                            break;
                                        case 1:
                                            this.OnButtonStore();
                                            break;
                                        case 2:
                                            this.OnButtonBuyBullet(i);
                                            break;
                                        case 3:
                                            this.OnButtonQuit();
                                            break;
                                        case 4:
                                            this.OnButtonPlay();
                                            break;
                                    }
                                    break;
                                }
                            }else{
                                break;
                            }
                        }
                    }
                }
            }
        }
        else{
            this.OnButtonQuit();
        }
    }

    /// <summary>
    /// Takes the match stats array and builds the results page, rewards and saved progress from it,
    /// then decides which follow-up prompts Update should show. Entries 0, 1, 4, 5 and 6 are read,
    /// and entries 0, 5 and 6 are written back into the caller's array.
    /// </summary>
    public void updateResults(int[] args, bool isDead) {
        ConstInstance.resumeDailyGiftCount();

        // Survival halves the money figure before anything uses it; for example, 75 becomes 37
        // when the cast to int truncates.
        if(ConstInstance.gameMode == GameMode.Survival)
            args[6] = (int)((float)args[6]/2);
        ConstInstance.refreshFlashedComboKill();

        // Row 0's label changes with the mode: English builds change the text, and other locales
        // swap between two label images.
        if(ConstInstance.buildLocal == Local.en_US)
            lineTexts[0].text = (ConstInstance.gameMode == GameMode.Campaign)?"HURT:":"WAVES:";
        else{
            localTextures[(int)localTexturesID.Hurt].enabled = (ConstInstance.gameMode == GameMode.Campaign);
            localTextures[(int)localTexturesID.HiWave].enabled = !(ConstInstance.gameMode == GameMode.Campaign);
        }

        float pixelOffset_X = 0;
        // Each of the first four stats is printed and placed right of its label at label x plus
        // label width plus textOffset. For example, a label at x 40 that is 60 wide, with
        // textOffset 16, puts the value at x 116.
        for(int i=0;i<argTexts.Length;i++)
        {
            argTexts[i].text =  string.Empty+args[i];
            if(ConstInstance.buildLocal == Local.en_US)
                pixelOffset_X =lineTexts[i].pixelOffset.x+lineTexts[i].GetScreenRect().width;
            else
                pixelOffset_X =localTextures[i].pixelInset.x+localTextures[i].GetScreenRect().width;

            float newPixelOffsetX = pixelOffset_X+textOffset;
            Vector2 newPixelOffset = argTexts[i].pixelOffset;
            newPixelOffset.x = newPixelOffsetX;
            argTexts[i].pixelOffset = newPixelOffset;
        }

        // Row 1 is then overwritten with args[1] as a percentage of args[4], guarded against a
        // zero or negative divisor. Integer division runs first, so 7 of 9 gives 700 / 9 = 77 and
        // shows 77%.
        argTexts[1].text =string.Empty+ ((args[4]<=0)?0:Mathf.RoundToInt(args[1] * 100/args[4]))+"%";

        if(ConstInstance.buildLocal == Local.en_US)
            if(ConstInstance.gameMode == GameMode.Campaign)
                stageTexts.text = StringLoader.getString(0)+" "+ConstInstance.getCurrentLevelString();
            else
                stageTexts.text = LevelData.Stage_Name[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]]+" "+"Survival";
        else
        {
            if(ConstInstance.gameMode == GameMode.Campaign)
            {
                stageTexts.text =" "+ ConstInstance.getCurrentLevelString();
                float newPixelOffsetX = localTextures[(int)localTexturesID.StageName].pixelInset.x+localTextures[(int)localTexturesID.StageName].GetScreenRect().width+textOffset;
                Vector2 newPixelOffset = stageTexts.pixelOffset;
                newPixelOffset.x = newPixelOffsetX;
                stageTexts.pixelOffset = newPixelOffset;
            }
            else
            {
                stageTexts.enabled = false;
                // On other locales, non-campaign modes hide the stage text and show a stage image
                // loaded from Resources in the stage-name label.
                localTextures[(int)localTexturesID.StageName].texture = (Texture2D)Resources.Load(LevelData.Stage_Name_Texture[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]], typeof(Texture2D));
            }
        }
        // Index 0 of resultTextures is used when isDead is true and index 1 otherwise.
        resultTexts.texture = isDead?resultTextures[0] : resultTextures[1];
        currentLevel = ConstInstance.getCurrentLevel();

        int[] scoreBuffer = new int[4];
        int totalBuffer = 0;

        // Score slot 0 in campaign is 10000 minus 100 per point of args[0], floored at 0, so 30
        // gives 7000. In other modes it is (200 + (args[0] - 1) * 20) * args[0] / 2, so 5 gives
        // 280 * 5 / 2 = 700.
        if(ConstInstance.gameMode == GameMode.Campaign)
            scoreBuffer[0] = Mathf.Max(0, HurtScoreUpBound-args[0]*ScoreWeight[0]);
        else
            scoreBuffer[0] = (200+(args[0]-1)*20)*args[0]/2;

        // Slot 1 is the same percentage times 100, so 77% gives 7700. Slot 2 is args[5] unchanged,
        // and the total is the sum of slots 0 to 2.
        scoreBuffer[1] = ((args[4]<=0)?0:Mathf.RoundToInt(args[1] * 100/args[4]))*ScoreWeight[1];
        scoreBuffer[2] = args[5];

        for(int i=0;i<3;i++){
            scoreTexts[i].text = string.Empty+scoreBuffer[i];
            totalBuffer += scoreBuffer[i];
        }
        scoreTexts[3].text = string.Empty+totalBuffer;

        // Read before updateEvaluateLevel runs, so the survival-unlock prompt below can tell
        // whether two stars were reached for the first time.
        bool preHasTwoStars = ConstInstance.hasTwoStars(ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]);

        // Stars: a campaign death earns none, and a campaign clear is graded on the total.
        // Survival is graded on args[0] when dead and on a fixed 1000 otherwise.
        int stars = 0;
        if(ConstInstance.gameMode == GameMode.Campaign)
            stars = (isDead)?0:ConstInstance.updateEvaluateLevel(totalBuffer);
        else
            stars = ConstInstance.updateEvaluateLevel((isDead)?args[0]:1000);

        // Each star image lights when the star count is greater than its index, so 2 stars light
        // images 0 and 1.
        for(int i=0;i<3;i++)
            starTexture[i].enabled =stars>i;


        // Only a run with at least one star submits its total to the best score; a zero-star run
        // submits 0.
        if(ConstInstance.buildLocal == Local.en_US)
            scoreTexts[4].text = StringLoader.getString(5)+ConstInstance.updateBestScore((stars<=0)?0:totalBuffer);
        else
        {
            scoreTexts[4].text =string.Empty+ ConstInstance.updateBestScore((stars<=0)?0:totalBuffer);
            float newPixelOffsetX =localTextures[(int)localTexturesID.BestScore].pixelInset.x+localTextures[(int)localTexturesID.BestScore].GetScreenRect().width+textOffset;
            Vector2 newPixelOffset = scoreTexts[4].pixelOffset;
            newPixelOffset.x = newPixelOffsetX;
            scoreTexts[4].pixelOffset = newPixelOffset;
        }

        // The money line shows a trailing plus whenever a bonus follows, which is every case
        // except a campaign run that ended in death.
        scoreTexts[5].text =(isDead && ConstInstance.gameMode == GameMode.Campaign)?string.Empty+args[6]:(string.Empty+args[6]+" +");


        starTexture[3].enabled =(!isDead)? true: ConstInstance.gameMode == GameMode.Survival;

        //caculate textTexture5 and starTexuture4 position
        if((!isDead || ConstInstance.gameMode == GameMode.Survival)){
            var newPixelInsetX_5 =scoreTexts[5].pixelOffset.x+(scoreTexts[5].GetScreenRect().width)+10;
            Rect newPixelInset = starTexture[3].pixelInset;
            newPixelInset.x =newPixelInsetX_5;
            starTexture[3].pixelInset =newPixelInset;
        }

        // Bonus money is stars times the evaluation coefficient. With 3 stars and a coefficient of
        // 50, the line reads 150 = args[6] + 150.
        int scoreComboBuf = stars * ConstInstance.getEvaluateCoefficient();

        scoreTexts[6].text = (isDead && ConstInstance.gameMode == GameMode.Campaign)? string.Empty : (scoreComboBuf +" = "+ (args[6]+scoreComboBuf));

        if(!isDead || ConstInstance.gameMode == GameMode.Survival){
            var newPixelOffsetX =starTexture[3].pixelInset.x+starTexture[3].GetScreenRect().width+5;
            Vector2 newPixelOffset =scoreTexts[6].pixelOffset;
            newPixelOffset.x =newPixelOffsetX;
            scoreTexts[6].pixelOffset =newPixelOffset;
        }

        calcFieldPosition();

        // Progress advances on any clear, or on a survival run with at least one star. Slot 3 of
        // the returned array flags a stage change.
        if(!isDead || (ConstInstance.gameMode == GameMode.Survival && stars>0)){
            unlockPop = ConstInstance.updateLevelProgress();
            isStageChanged =(unlockPop[3] == 1);
        }

        Vector2 nextLevel =ConstInstance.getNextLevel();

        // The next-level button is shown only when a next level exists (a non-zero vector) and
        // passes the version check.
        if(nextLevel != Vector2.zero && ConstInstance.VersionLevelCheck((int)nextLevel.x)){
            nextButtonText.text = ConstInstance.getNextLevelString();
            buttonTextures[4].enabled = true;
            isShowNextLevel = true;
        }else{
            buttonTextures[4].enabled = false;
            nextButtonText.text = string.Empty;
        }

        // isBuyBullet both greys out button 2 and gates its touch handling in Update.
        isBuyBullet = ConstInstance.updateEquipmentInfo();

        buttonTextures[2].color = !isBuyBullet?ConstParameter.COLOR_DISABLED:ConstParameter.COLOR_NORMAL;

        // Money credited is args[6], already halved in survival, plus the star bonus.
        ConstInstance.updatePlayerMoney(args[6]+scoreComboBuf);

        // Entries 0 and 5 are reused for the leaderboards: 0 becomes the seconds since the scene
        // loaded, and 5 becomes 1 for a survived run or 0 for a death.
        args[0] =(int)Time.timeSinceLevelLoad;
        //損傷值改播放秒數
        //for firend service message
        args[5] = (isDead) ? 0 : 1;
        ConstInstance.updateLeaderBoards(args);

        ConstInstance.checkArchievements();
        // A campaign clear counts down currentPassingCount, which checkRatingPopUp reads, and
        // stores a rating entry before the data is written to file and cloud.
        if(!isDead && ConstInstance.gameMode == GameMode.Campaign){
            ConstInstance.currentPassingCount--;
            ConstInstance.storeData(StoreDataType.Rating, true);
        }
        ConstInstance.writeFile();
        ConstInstance.setCloudData();

        // Purchase prompts are evaluated only in builds where one of these three IAP flags is set.
        if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP){
            // A death that did not come from quitting may queue the suggest page.
            if(isDead && !gameControl.isQuit())
            {
                SuggestItemHandler.setDisplayMode(false);
                isShowSuggestPage = SuggestItemHandler.checkSuggestItem();
            }

            if(Debug.isDebugBuild) Debug.LogWarning("遊戲模式="+ConstInstance.gameMode);
            if(Debug.isDebugBuild) Debug.LogWarning("目前關卡="+ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]);
            if(Debug.isDebugBuild) Debug.LogWarning("評價星等="+stars);
            if(Debug.isDebugBuild) Debug.LogWarning("生存關卡解鎖狀態="+ ConstInstance.MainLevelData[1][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]]);

            // The survival-unlock offer appears only when a campaign stage first reaches two or
            // more stars while its entry in MainLevelData[1] is still 0.
            if (ConstInstance.gameMode == GameMode.Campaign &&
                (!preHasTwoStars && stars >= 2 && ConstInstance.MainLevelData[1][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]] == 0))
            {
                isShowUnlockSurvivalIAP = true;
                if(Debug.isDebugBuild)
                    Debug.LogWarning("GameResultHandler isShowUnlockSurvivalIAP");
            }

            // Index 0 of the empty-status array is read for bullets and index 2 for grenades.
            bool[] bulletEmptyStatus =ConstInstance.playerInfo.checkBulletEmpty();
            if(Debug.isDebugBuild) Debug.LogWarning("無限子彈="+ (IAPData.instance.getItemStatus(IAPData.Item_Idx_FreeBullets)?true: ConstInstance.playerInfo.freeBullet));
            if(Debug.isDebugBuild) Debug.LogWarning("子彈是否已用盡="+ bulletEmptyStatus[0]);
            if(Debug.isDebugBuild) Debug.LogWarning("本關提醒狀態="+ConstInstance.supplyRemind[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][ConstInstance.subLevelSelectIndex][0]);
            // The free-bullet offer needs all four conditions: the item not owned, no free-bullet
            // flag, bullets empty, and no earlier reminder for this mode, main level and sub
            // level. The reminder slot is then set to 1, so the offer is not raised again for that
            // level while it stays 1.
            if(!IAPData.instance.getItemStatus(IAPData.Item_Idx_FreeBullets)
        && !ConstInstance.playerInfo.freeBullet
        && bulletEmptyStatus[0]
        && ConstInstance.supplyRemind[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][ConstInstance.subLevelSelectIndex][0] == 0)
            {
                ConstInstance.supplyRemind[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][ConstInstance.subLevelSelectIndex][0] = 1;
                isShowFreeBulletIAP = true;
                if(Debug.isDebugBuild)
                    Debug.LogWarning("GameResultHandler isShowFreeBulletIAP");
            }

            if(Debug.isDebugBuild) Debug.LogWarning("榴彈是否已用盡="+bulletEmptyStatus[2]);
            if(Debug.isDebugBuild) Debug.LogWarning("本關提醒狀態="+ConstInstance.supplyRemind[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][ConstInstance.subLevelSelectIndex][1]);
            if(Debug.isDebugBuild) Debug.LogWarning("無限榴彈="+ (IAPData.instance.getItemStatus(IAPData.Item_Idx_FreeGrenades)?true: ConstInstance.playerInfo.freeGrenade));
            // Same rules as the bullet offer, using reminder slot 1 and empty-status index 2.
            if(!IAPData.instance.getItemStatus(IAPData.Item_Idx_FreeGrenades)
        && !ConstInstance.playerInfo.freeGrenade
        && bulletEmptyStatus[2]
        && ConstInstance.supplyRemind[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][ConstInstance.subLevelSelectIndex][1] == 0)
            {
                ConstInstance.supplyRemind[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][ConstInstance.subLevelSelectIndex][1] = 1;
                isShowFreeGrenadeIAP = true;
                if(Debug.isDebugBuild)
                    Debug.LogWarning("GameResultHandler isShowFreeGrenadeIAP");
            }
        }
    }

    /// <summary>
    /// Pauses the page, waits for the purchase coroutine on the IAP singleton and applies the
    /// purchase only on success. The item index is the first survival-unlock item offset by the
    /// current main level, so main level 2 gives Item_FENC_UnlockSurvival1 + 2.
    /// </summary>
    public IEnumerator doUnlockSurvivalIAP() {
        if(Debug.isDebugBuild)
            Debug.LogWarning("GameResultHandler doUnlockSurvivalIAP");
        isPause = true;
        int itemIdx = IAPData.Item_FENC_UnlockSurvival1+ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode];
        yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(itemIdx));
        if(Debug.isDebugBuild)
            Debug.Log("GameResultHandler Purchase Item_FENC_UnlockSurvival, isPurchaseSucceeded: "+ IAPData.instance.isPurchaseSucceeded());
        if (IAPData.instance.isPurchaseSucceeded())
            IAPData.instance.PurchaseWork(itemIdx);
        isPause = false;
    }

    /// <summary>
    /// Same flow as doUnlockSurvivalIAP for the free-bullet item. isPause blocks Update until the
    /// purchase finishes, whether or not it succeeds.
    /// </summary>
    public IEnumerator doFreeBulletIAP() {
        if(Debug.isDebugBuild)
            Debug.LogWarning("GameResultHandler doFreeBulletIAP");
        isPause = true;
        yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(IAPData.Item_Idx_FreeBullets));
        if(Debug.isDebugBuild)
            Debug.Log("GameResultHandler Purchase Item_Idx_FreeBullets, isPurchaseSucceeded: "+ IAPData.instance.isPurchaseSucceeded());
        if (IAPData.instance.isPurchaseSucceeded())
            IAPData.instance.PurchaseWork(IAPData.Item_Idx_FreeBullets);
        isPause = false;
    }

    /// <summary>
    /// Same flow for the free-grenade item.
    /// </summary>
    public IEnumerator doFreeGrenadeIAP() {
        if(Debug.isDebugBuild)
            Debug.LogWarning("GameResultHandler doFreeGrenadeIAP");
        isPause = true;
        yield return IAPData.instance.StartCoroutine(IAPData.instance.doItemPurchase(IAPData.Item_Idx_FreeGrenades));
        if(Debug.isDebugBuild)
            Debug.Log("GameResultHandler Purchase Item_Idx_FreeGrenades, isPurchaseSucceeded: "+ IAPData.instance.isPurchaseSucceeded());
        if (IAPData.instance.isPurchaseSucceeded())
            IAPData.instance.PurchaseWork(IAPData.Item_Idx_FreeGrenades);
        isPause = false;
    }

    /// <summary>
    /// Raises the unlock pop-up if any of slots 0 to 2 holds a stage, and stamps the time for
    /// Update's delay; otherwise it clears the flag. Slot 3 is not checked.
    /// </summary>
    public void checkUnlockPopUp(){
        for(int i=0;i<3;i++)
            if(unlockPop[i] != -1){
            if(Debug.isDebugBuild)
            Debug.Log("GameResultHandler unlock mode=" +i+ ",stage="+unlockPop[i]);

            isShowUnlockPop = true;
            WaitPopUpTime = Time.realtimeSinceStartup;
            return;
            }
        isShowUnlockPop = false;
    }

    /// <summary>
    /// Raises the rating pop-up only when rating is enabled, no rating bonus has been taken and
    /// currentPassingCount has reached 0 or below.
    /// </summary>
    public void checkRatingPopUp(){
        if(ConstInstance.isNoRating)
            return;

        if(ConstInstance.hasRatingBonus == 0
        && ConstInstance.currentPassingCount <= 0){
        isShowRatingPop = true;
        WaitPopUpTime = Time.realtimeSinceStartup;
        }
    }

    public void calcFieldPosition(){}

    /// <summary>
    /// Shared teardown before leaving the page: it drops touch ownership, hides the ad and resets
    /// GameControl.
    /// </summary>
    public void resetHandler(){
        Reset();
        showAD(false);
        gameControl.reset();
    }
    /// <summary>
    /// Reloads the current scene, unless an IAP build has a suggested item, in which case it fades
    /// to the suggestion scene instead. isPause is set first so Update ignores input during the
    /// transition.
    /// </summary>
    public void OnButtonTryAgain() {
        isPause = true;
        resetHandler();
        PlaySound(0);
        if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
        SuggestItemHandler.setDisplayMode(true);
        if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
        if(SuggestItemHandler.checkSuggestItem()){
            LevelLoadFade.FadeAndLoadLevel("SuggestPage", 0.5f);
            return;
        }
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Advances the level index before loading, so the suggestion page or the reload both see the
    /// next level.
    /// </summary>
    public void OnButtonPlay(){
       isPause = true;
        if(xplayUI != null)
            xplayUI.Release();

        resetHandler();
        PlaySound(0);
        ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
        if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
        SuggestItemHandler.setDisplayMode(true);
        if(ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
        if(SuggestItemHandler.checkSuggestItem()){
            LevelLoadFade.FadeAndLoadLevel("SuggestPage", 0.5f);
            return;
        }
        // Fades when the next level lives in a different scene, and does a plain reload when it is
        // the same scene.
        if(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]] != Application.loadedLevelName)
            LevelLoadFade.FadeAndLoadLevel(ConstInstance.mainLevelName[(int)ConstInstance.gameMode][ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]], 0.5f);
        else
            Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Quit plays sound 1 instead of 0 and fades to level select.
    /// </summary>
    public void OnButtonQuit(){
    isPause = true;
        if(xplayUI != null)
            xplayUI.Release();

        resetHandler();
        PlaySound(1);
        LevelLoadFade.FadeAndLoadLevel("GameLevelSelect", 0.5f);
    }

    /// <summary>
    /// Opens the in-game store over this page without leaving the scene, then resets the button's
    /// colour so it is not left focused. showGameResult(false, true) hides the page and pauses
    /// Update while keeping the ad shown.
    /// </summary>
    public void OnButtonBuyBullet(int i){
        Reset();
        PlaySound(0);
        gameStoreHandler.showGameStore(true);
        pageButtons[i].reset(ConstParameter.COLOR_NORMAL);
        showGameResult(false, true);
    }

    /// <summary>
    /// Sets ConstInstance.openStorefromGame before fading to the store scene.
    /// </summary>
    public void OnButtonStore(){
    isPause = true;
        if(xplayUI != null)
        xplayUI.Release();

        resetHandler();

        PlaySound(0);
        ConstInstance.openStorefromGame = true;
        LevelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
    }
    //for IAP
    public void showSuggestPage(){
        Reset();
        GameObject suggestArmorPage = GameObject.Find("SuggestArmorPage");
        if(suggestArmorPage == null){
            if(Debug.isDebugBuild)
                Debug.LogError("找不到 suggestArmorPage 物件");
        }
        else{
            SuggestItemHandler suggestItemHandler = suggestArmorPage.GetComponent(typeof(SuggestItemHandler)) as SuggestItemHandler;
            if(suggestItemHandler == null){
                if(Debug.isDebugBuild)
                    Debug.LogError("找不到 suggestItemHandler 物件");
            }
            else{
                suggestItemHandler.showPage(true);
                suggestItemHandler.updateInfo();
            }
        }

        showGameResult(false, true);
    }

    /// <summary>
    /// Rebuilds the XperiaPlay focus grid each time the page is shown. Enabled buttons go back to
    /// the normal colour, and the five buttons are registered in the cells given by
    /// xplayFocusedList, with buy bullets and next level marked enabled only when usable. Initial
    /// focus goes to next level when it is shown, else to try again.
    /// </summary>
    public void InitUI() {
        if(xplayUI != null){
            xplayUI.Init();

            for(int i = 0; i < buttonTextures.Length;i++)
                if(buttonTextures[i].color != ConstParameter.COLOR_DISABLED) buttonTextures[i].color = ConstParameter.COLOR_NORMAL;
            xplayUI.Add(buttonTextures[0].gameObject, 0, 0);
            xplayUI.Add(buttonTextures[1].gameObject, 0, 1);
            xplayUI.Add(buttonTextures[2].gameObject, 0, 2, (buttonTextures[2].color == ConstParameter.COLOR_DISABLED)?false:true);
            xplayUI.Add(buttonTextures[3].gameObject, 1, 0);
            xplayUI.Add(buttonTextures[4].gameObject, 1, 1, buttonTextures[4].enabled);

            xplayUI.SetObjectMaxKind();
            if(buttonTextures[4].enabled == true){
                xplayUI.SetObjectMaxIndex(1);
                xplayUI.SetShowEffectObject(1, 1);
            }else{
                xplayUI.SetObjectMaxIndex(0);
                xplayUI.SetShowEffectObject(0, 0);
            }
        }
    }

    /// <summary>
    /// The first badge lights if any of the first four gun reminder flags is set, and the second
    /// badge follows the buy-bullet reminder. isNew[0] is reused for that second value after the
    /// first badge has been set.
    /// </summary>
    public void updateNewGUITexture(){
        bool[] isNew = ConstInstance.getGunRemindState();
        if(newGUITextures[0] != null)
        {
            if(isNew[0] || isNew[1] || isNew[2] || isNew[3])
                newGUITextures[0].enabled = true;
            else
                newGUITextures[0].enabled = false;
        }
        else
            if(Debug.isDebugBuild)
            Debug.LogError("newGUITextures is Empty!");

        isNew[0] = ConstInstance.checkBuyBulletRemind();

        if(newGUITextures[1] != null)
            newGUITextures[1].enabled = isNew[0];
        else
            if(Debug.isDebugBuild)
            Debug.LogError("newGUITextures is Empty!");
    }
}
