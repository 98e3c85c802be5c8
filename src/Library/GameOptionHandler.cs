/*
 * Runs a two-page options screen, with control settings and effect settings, opened from a main
 * menu or one of three pause screens. setDisplayData must run first: it records the caller's
 * handler, loads the stored settings into tempSettings and paints every button, slider and tab
 * from them. Update turns touch drags, touch buttons and, when the xplay objects exist, key
 * presses into edits of tempSettings, applying volume changes live. OnButtonAccept saves the
 * edits, while OnButtonCancel restores the volumes. Both exits go through showPrePage, which hides
 * this object and reopens the caller. OnGUI draws a debug panel while debugMode is set.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;
using Paladin.Platform;

[System.Serializable]
public class GameOptionHandler : MonoBehaviour {
    // sub-object
    public GUITexture[] optionTextures = new GUITexture[4];
    /// <summary>
    /// Six page-one buttons. Indices 0 and 1 pick control mode 0 or 1, and indices 2 to 5 pick
    /// shake level 0 to 3, so a shake level maps to button level + 2.
    /// </summary>
    public GUITexture[] page1Textures = new GUITexture[6];
    /// <summary>
    /// Two effect buttons. Index 0 stands for tempSettings[3] == 1 and index 1 for tempSettings[3]
    /// == 2.
    /// </summary>
    public GUITexture[] page2Textures = new GUITexture[2];
    /// <summary>
    /// Shown only while control mode (tempSettings[0]) is 0. The shake texture below is shown in
    /// the other mode, so exactly one of the pair is enabled after each mode change.
    /// </summary>
    public GUITexture page1Textures_Accuracy;
    public GUITexture page1Textures_Shake;
    /// <summary>
    /// Slider tracks are hit-tested for drag starts and tinted while dragged. The matching focus
    /// textures are the parts that setSlide1Pos and setSlide2Pos move along x. Page one has one
    /// slider, and page two has two: sound, then music.
    /// </summary>
    public GUITexture[] slide1Textures = new GUITexture[1];
    public GUITexture[] focus1Textures = new GUITexture[1];
    public GUITexture[] slide2Textures = new GUITexture[2];
    public GUITexture[] focus2Textures = new GUITexture[2];
    /// <summary>
    /// Only one of these is active at a time, chosen by SetShowPage.
    /// </summary>
    public GameObject page1Object, page2Object;
    public GUITexture pageBGTextures;
    /// <summary>
    /// Indexed by page number, so it needs one entry per page.
    /// </summary>
    public Texture[] bgTextures = new Texture[2];

    /// <summary>
    /// Built in Awake, one per texture at the same index, and used for focus and click checks and
    /// for coloring.
    /// </summary>
    private CustomButton[] optionButtons = new CustomButton[4];
    private CustomButton[] page1Buttons = new CustomButton[6];    // 0 = control arrow 1, 1 = control arrow 2, 2 = shake none, 3 = light shake, 4 = medium shake, 5 = hard shake
    private CustomButton[] page2Buttons = new CustomButton[2];
    /// <summary>
    /// Vertical offset of the unselected tab. Awake multiplies it by the screen x scale once.
    /// </summary>
    public float tabHeight = 6;
    private float tabOriginal;
    public GameObject prePageObject;
    /// <summary>
    /// Holds the caller's handler as a plain object. Each use casts it back with as according to
    /// displayMode, so it must have been set by setDisplayData with the same mode.
    /// </summary>
    private object prePageHandler;
    public GameObject testGUI, testFPS;
    public GUITexture testBG;
    public Font testFont;
    /// <summary>
    /// Slider x range in layout units. Awake converts both ends to screen pixels once, and every
    /// knob position and drag value maps linearly onto this range.
    /// </summary>
    public float dragX_Min = 474;
    public float dragX_Max = 762;
    /// <summary>
    /// Drag state: lastFingerId is -1 when no finger is tracked. dragSection is the slider index on
    /// the current page: only 0 on page one, 0 or 1 on page two.
    /// </summary>
    private bool isDraging = false;
    private int lastFingerId = -1;
    private int dragSection = 0;
    /// <summary>
    /// When true, OnGUI draws the debug panel and Update ignores touches. The back key closes the
    /// panel.
    /// </summary>
    private bool debugMode;
    /// <summary>
    /// Looked up on the Player object in setDisplayData for the three in-game modes; the main-menu
    /// mode does not assign it.
    /// </summary>
    private InputControl playSoundScript;
    /// <summary>
    /// Volumes at open time, kept so cancel can undo the live volume changes made while sliding.
    /// </summary>
    private int saveSoundVolume, saveMusicVolume;

    /// <summary>
    /// 0 is the control page and 1 the effect page. It is reset to 0 on every setDisplayData.
    /// </summary>
    private int pageNumber = 0;
    private OptionMode displayMode = OptionMode.GamePage;
    /// <summary>
    /// Base color each button currently shows. The set*Color methods keep it up to date, and it is
    /// handed to the focus check together with the focused color.
    /// </summary>
    private Color[] optionColors = new Color[4];
    private Color[] page1Colors = new Color[6];
    private Color[] page2Colors = new Color[2];
    /// <summary>
    /// Working settings as used here: [0] control mode; [1] and [6] the slider value for mode 1 and
    /// mode 0; [4] and [7] the shake level for mode 1 and mode 0; [2] sound volume; [5] music
    /// volume; [3] effect level (1 or 2 from the buttons). It is assigned only in setDisplayData.
    /// </summary>
    private int[] tempSettings;
    
    /**************************************************
     * XPlay special
     **************************************************/
    protected XperiaPlayInput xplayInput;
    /// <summary>
    /// Both come from ConstInstance in Awake and may be null. Every key-navigation branch checks
    /// for null first.
    /// </summary>
    protected XperiaPlayUI xplayUI;
    
    /// <summary>
    /// Each entry is {index, kind} for the option button at the same position, matching the
    /// kind/index grid registered in setDisplayData. The first entry is {0, 0}, the control tab,
    /// and cancel is kind 1, index 0.
    /// </summary>
    protected int[][] xplayOptionFocusedList = new int[][]{
        new int[2],
        new int[]{ 1, 0 },
        new int[]{ 0, 1 },
        new int[]{ 1, 1 }
    };
    
    /// <summary>
    /// Page-one buttons 0 and 1 sit in kind 2 (control). Buttons 2 to 5 sit in kind 4 (shake) at
    /// indices 0 to 3.
    /// </summary>
    protected int[][] xplayPage1FocusedList = new int[][]{
        new int[]{ 0, 2 },
        new int[]{ 1, 2 },
        new int[]{ 0, 4 },
        new int[]{ 1, 4 },
        new int[]{ 2, 4 },
        new int[]{ 3, 4 }
    };
    
    /// <summary>
    /// Both effect buttons sit in kind 7, at indices 0 and 1.
    /// </summary>
    protected int[][] xplayPage2FocusedList = new int[][]{
        new int[]{ 0, 7 },
        new int[]{ 1, 7 }
    };
    /**************************************************/

    // Use this for initialization
    public void Awake () {
        // Debug builds start with debugMode on, so the panel shows until it is exited; release
        // builds start without it.
        debugMode = Debug.isDebugBuild;

        // instance button class
        for(int n=0; n<optionTextures.Length; ++n)
            optionButtons[n] = new CustomButton(optionTextures[n]);
        for(int n=0; n<page1Textures.Length; ++n)
            page1Buttons[n] = new CustomButton(page1Textures[n]);
        for(int n=0; n<page2Textures.Length; ++n)
            page2Buttons[n] = new CustomButton(page2Textures[n]);

        // set touchScreen of x
        dragX_Min = ScreenParameter.getCurrentOffsetX() + dragX_Min * ScreenParameter.getCurrentScaleX();
        dragX_Max = ScreenParameter.getCurrentOffsetX() + dragX_Max * ScreenParameter.getCurrentScaleX();
        // Scaled by the x factor too, keeping the tab step proportional to the layout.
        tabHeight *= ScreenParameter.getCurrentScaleX();
        // Read after the buttons exist and before any tab is shifted, so it is the raised position
        // that SetTabHeight returns the selected tab to.
        tabOriginal = optionButtons[0].guiTexture.pixelInset.y;
        SetTabHeight(pageNumber);

        // set fps
        if(testFPS)
            testFPS.SetActiveRecursively(ConstInstance.showFPS);

        if(Debug.isDebugBuild) Debug.LogWarning(" GameOptionHandler Start() testGUI= " + testGUI);
        if(testGUI) testGUI.SetActiveRecursively(ConstInstance.showGUI);
        
        xplayInput = ConstInstance.GetXPlayInputObject();
        xplayUI = ConstInstance.GetXPlayUIObject();
    }

    public void Start() {
    }

    /// <summary>
    /// Plays sound idx through the player's InputControl when one was found, and in the main-menu
    /// mode through MainMenuHandler.PlaySound. Callers here use 0 for navigation and selection and
    /// 1 for back and cancel.
    /// </summary>
    public void PlaySound(int idx) {
        if(playSoundScript != null)
            playSoundScript.PlayOtherSound(idx);
            
        switch(displayMode) {
            case OptionMode.MainPage:
                // sound: main menu buttom
                (prePageHandler as MainMenuHandler).PlaySound(idx);
                break;
            case OptionMode.GamePage:
                if(playSoundScript != null)
                    playSoundScript.PlayOtherSound(idx);
                break;
            case OptionMode.SmallGamePage1:
                if(playSoundScript != null)
                    playSoundScript.PlayOtherSound(idx);
                break;
            case OptionMode.SmallGamePage2:
                if(playSoundScript != null)
                    playSoundScript.PlayOtherSound(idx);
                break;
        }
    }

    /// <summary>
    /// Opens the screen for one caller. gameObject must carry the handler type that matches mode,
    /// and the in-game modes also need an object tagged Player with an InputControl below it. The
    /// method resets to the control page, reloads tempSettings, repaints every control from it,
    /// then rebuilds the key-navigation grid.
    /// </summary>
    public void setDisplayData (GameObject gameObject, OptionMode mode) {
        displayMode = mode;
        GameObject playerObject = null;
        switch(displayMode) {
            case OptionMode.MainPage:
                prePageHandler = (gameObject.GetComponent(typeof(MainMenuHandler)) as MainMenuHandler);
                break;
            case OptionMode.GamePage:
                prePageHandler = (gameObject.GetComponent(typeof(GamePauseHandler)) as GamePauseHandler);
                // The player object is looked up by tag each time the screen opens in an in-game
                // mode.
                playerObject = GameObject.FindWithTag("Player");
                playSoundScript = (InputControl)playerObject.GetComponentInChildren(typeof(InputControl));
                if(playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");
                break;
            case OptionMode.SmallGamePage1:
                prePageHandler = (gameObject.GetComponent(typeof(SmallGamePauseHandler)) as SmallGamePauseHandler);
                playerObject = GameObject.FindWithTag("Player");
                playSoundScript = (InputControl)playerObject.GetComponentInChildren(typeof(InputControl));
                if(playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");
                break;
            case OptionMode.SmallGamePage2:
                prePageHandler = (gameObject.GetComponent(typeof(SmallGamePauseHandler2)) as SmallGamePauseHandler2);
                playerObject = GameObject.FindWithTag("Player");
                playSoundScript = (InputControl)playerObject.GetComponentInChildren(typeof(InputControl));
                if(playSoundScript == null && Debug.isDebugBuild) Debug.Log(" InputControl is Empty!!");
                break;
        }
        pageNumber = 0;
        dragSection = 0;
        // tempSettings is only assigned here, so Update and the button handlers depend on this
        // call having run.
        tempSettings = ConstInstance.getGameSetting();
        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[0] = " + tempSettings[0]);
        // Of the two mode buttons, the one whose index equals tempSettings[0] is normal and the
        // other is disabled. For example, mode 1 leaves button 1 normal.
        SetPage1Color(0, (tempSettings[0] != 0)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
        SetPage1Color(1, (tempSettings[0] != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
        // Shows the accuracy label in mode 0 and the shake label otherwise.
        page1Textures_Accuracy.enabled = (tempSettings[0] == 0);
        page1Textures_Shake.enabled = (tempSettings[0] != 0);

        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[1] = " + tempSettings[6]);
        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[1] = " + tempSettings[1]);
        // The slider value is kept per mode: [6] for mode 0 and [1] for mode 1. For example, mode
        // 0 with [6] = 40 puts the knob 40% of the way from dragX_Min to dragX_Max.
        setSlide1Pos(0, tempSettings[(tempSettings[0] != 0)? 1 : 6]);

        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[2] = " + tempSettings[2]);
        setSlide2Pos(0, tempSettings[2]);
        // Saved so OnButtonCancel can undo volume changes, which are applied live while editing.
        saveSoundVolume = tempSettings[2];

        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[3] = " + tempSettings[3]);
        // Effect buttons are painted from ConstInstance.getEffectLevel(), not from
        // tempSettings[3]. Normal lights button 0 and High lights button 1.
        SetPage2Color(0, (ConstInstance.getEffectLevel() != Effect_Level.Normal)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
        SetPage2Color(1, (ConstInstance.getEffectLevel() != Effect_Level.High)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);

        // Tabs match pageNumber 0: the control tab is normal and the effect tab disabled. Cancel
        // and OK are always normal.
        setOptionColor(2, ConstParameter.COLOR_NORMAL);
        setOptionColor(3, ConstParameter.COLOR_NORMAL);
        setOptionColor(0, ConstParameter.COLOR_NORMAL);
        setOptionColor(1, ConstParameter.COLOR_DISABLED);

        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[7] = " + tempSettings[7]);
        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[4] = " + tempSettings[4]);
        // Paints the four shake buttons from the shake level of the current mode.
        setPage1SecondOption();

        if(Debug.isDebugBuild) Debug.Log(" GameOptionHandler setDisplayData tempSettings[5] = " + tempSettings[5]);
        setSlide2Pos(1, tempSettings[5]);
        saveMusicVolume = tempSettings[5];

        // Activates page one, lowers the effect tab and shows the page-one background.
        SetShowPage(pageNumber);
        
        // Registers each control at (kind, index). Kind is the row that up and down move between,
        // and index is the entry that left and right move within. These numbers must agree with
        // the xplay*FocusedList tables and the kind cases in Update.
        if(xplayUI != null) {
            xplayUI.Init();
            xplayUI.Add(optionTextures[0].gameObject, 0, 0);    // tab button_control
            xplayUI.Add(optionTextures[1].gameObject, 0, 1);    // tab button_Effect
            xplayUI.Add(optionTextures[2].gameObject, 1, 0);    // cancel button
            xplayUI.Add(optionTextures[3].gameObject, 1, 1);    // accept button (OK)
            xplayUI.Add(page1Textures[0].gameObject, 2, 0);     // control arrow X
            xplayUI.Add(page1Textures[1].gameObject, 2, 1);     // control Touch
            xplayUI.Add(focus1Textures[0].gameObject, 3, 0);    // X Slide
            xplayUI.Add(page1Textures[2].gameObject, 4, 0);     // None
            xplayUI.Add(page1Textures[3].gameObject, 4, 1);     // Light
            xplayUI.Add(page1Textures[4].gameObject, 4, 2);     // Middle
            xplayUI.Add(page1Textures[5].gameObject, 4, 3);     // Hard
            xplayUI.Add(focus2Textures[0].gameObject, 5, 0);    // sound slide
            xplayUI.Add(focus2Textures[1].gameObject, 6, 0);    // music slide
            xplayUI.Add(page2Textures[0].gameObject, 7, 0);     // Low
            xplayUI.Add(page2Textures[1].gameObject, 7, 1);     // hight

            // After registration, the highlight starts on kind 0, index 0, which is the control
            // tab.
            xplayUI.SetObjectMaxKind();
            xplayUI.SetObjectMaxIndex(0);
            xplayUI.SetShowEffectObject(0, 0);
        }
    }
    
    /// <summary>
    /// Moves knob idx to value percent of the slider range. For example, value 50 with range 474 to
    /// 762 gives x 618. Mathf.Lerp clamps the fraction to 0..1, so values outside 0..100 stop at
    /// the ends. Only pixelInset.x changes.
    /// </summary>
    public void setSlide1Pos (int idx, int value) {
        float amount = value / 100.0f;
        float newPos = Mathf.Lerp(dragX_Min, dragX_Max, amount);

        Rect tempRect = focus1Textures[idx].pixelInset;
        tempRect.x = newPos;
        focus1Textures[idx].pixelInset = tempRect;
    }
    
    /// <summary>
    /// Same mapping as setSlide1Pos, applied to the page-two knobs: idx 0 is sound and idx 1 is
    /// music.
    /// </summary>
    public void setSlide2Pos (int idx, int value) {
        float amount = value / 100.0f;
        float newPos = Mathf.Lerp(dragX_Min, dragX_Max, amount);

        Rect tempRect = focus2Textures[idx].pixelInset;
        tempRect.x = newPos;
        focus2Textures[idx].pixelInset = tempRect;
    }
    
    /// <summary>
    /// Also records the base color, so the focus check sees the state the texture shows. The two
    /// page setters below do the same for their arrays.
    /// </summary>
    public void setOptionColor (int idx, Color color) {
        optionColors[idx] = color;
        optionButtons[idx].guiTexture.color = color;
    }
    
    public void SetPage1Color (int idx, Color color) {
        page1Colors[idx] = color;
        page1Buttons[idx].guiTexture.color = color;
    }

    public void SetPage2Color (int idx, Color color) {
        page2Colors[idx] = color;
        page2Buttons[idx].guiTexture.color = color;
    }

    /* Show UI
     *
     *  [Parameter]
     *      isShow = show/hide
     *          true ... show page object
     *          false .. hide page object
     */
    public void showPage (bool isShow) {              
        // Activates or hides this object with all its children. The debug background follows
        // debugMode only when showing.
        gameObject.SetActiveRecursively(isShow);

        if(isShow) testBG.enabled = debugMode;
    }
    
    /// <summary>
    /// Ends any drag: it forgets the tracked finger and returns the dragged slider track to its
    /// normal color. Update calls it on every frame with no touches, so it also runs when no drag
    /// is in progress.
    /// </summary>
    public void Reset () {
        lastFingerId = -1;
        if(pageNumber == 0) {
            // Page one has a single slider, so only section 0 is valid there; page two accepts 0
            // or 1.
            if(dragSection == 0)
                slide1Textures[dragSection].color = ConstParameter.COLOR_NORMAL;
            else if(Debug.isDebugBuild) Debug.LogError(" Reset - dragSection is over = " + dragSection);
        }
        else {
            if(dragSection < 2)
                slide2Textures[dragSection].color = ConstParameter.COLOR_NORMAL;
            else if(Debug.isDebugBuild) Debug.LogError(" Reset - dragSection is over = " + dragSection);
        }
        isDraging = false;
    }
    
    /* Set Tab Height
     *
     *  [Parameter]
     *      page
     *          0 = Control
     *          1 = Effect
     */
    public void SetTabHeight (int page) {
        // The selected tab sits at tabOriginal and the other is lowered by tabHeight. For example,
        // tabOriginal 100 and a scaled tabHeight of 9 put the other tab at y 91. Any page other
        // than 0 counts as the effect page.
        if(page == 0) {
            /* [Control]
             *    [Control] (origonal)
             *    [Effect]  (down tabHeight)
             */            
            float pos = tabOriginal;
            Rect tempRect = optionButtons[0].guiTexture.pixelInset;
            tempRect.y = pos;
            optionButtons[0].guiTexture.pixelInset = tempRect;

            pos = tabOriginal - tabHeight;
            tempRect = optionButtons[1].guiTexture.pixelInset;
            tempRect.y = pos;
            optionButtons[1].guiTexture.pixelInset = tempRect;
        }
        else {
            /* [Effect]
             *    [Control] (down tabHeight)
             *    [Effect]  (origonal)
             */            
            float pos = tabOriginal - tabHeight;
            Rect tempRect = optionButtons[0].guiTexture.pixelInset;
            tempRect.y = pos;
            optionButtons[0].guiTexture.pixelInset = tempRect;

            pos = tabOriginal;
            tempRect = optionButtons[1].guiTexture.pixelInset;
            tempRect.y = pos;
            optionButtons[1].guiTexture.pixelInset = tempRect;
        }
    }
    
    /* Set Show Page
     *
     *  [Parameter]
     *      page
     *          0 = Control Page
     *          1 = Effect Page
     */
    public void SetShowPage (int page) {
        // dragSection is reset so a later Reset indexes a slider that exists on the new page,
        // since page one has only slider 0.
        dragSection = 0;
        SetTabHeight(page);
        if(page == 0) {
            page1Object.SetActiveRecursively(true);
            page2Object.SetActiveRecursively(false);
        }
        else {
            page1Object.SetActiveRecursively(false);
            page2Object.SetActiveRecursively(true);
        }
        // bgTextures is indexed by page, so page must be 0 or 1 here.
        pageBGTextures.texture = bgTextures[page];
    }
        
    // Update is called once per frame
    public void Update () {
        // Back is checked first. With the debug panel open it only closes the panel; otherwise it
        // leaves through showPrePage without passing tempSettings on.
        if(Utility.onBack_check()) {
            PlaySound(1);
            if(debugMode) {
                debugMode = false;
                testBG.enabled = debugMode;
            }
            else
                showPrePage();
        }
        else {
            // Without an input object, the highlight is treated as keyboard-driven.
            bool isKeyboard = true;
            if(xplayInput != null)
                isKeyboard = xplayInput.GetKeyboardState();

            if(xplayUI != null) {
                xplayUI.ShowEffect(isKeyboard);
                
                // O / OK
                if(Utility.onXBtn_check()) {
                    // The confirm key acts only on kind 1 (cancel or OK). The other rows change
                    // value with left and right instead.
                    switch(xplayUI.Kind) {
                        case 0:             // tab
                            break;
                        case 1:             // cancel/ok
                            if(xplayUI.Index == 0)  // cancel
                                OnButtonCancel();
                            else if(xplayUI.Index == 1) {   // ok
                                OnButtonAccept();
                            }
                            break;
                        case 2:             // control
                            break;
                        case 3:             // accuracy
                            break;
                        case 4:             // shake
                            break;
                        case 5:
                            break;
                        case 6:             // music
                            break;
                        case 7:             // effect
                            break;
                    }
                }
                
                // up, down
                if(Utility.onUpArrow_check()) {
                    PlaySound(0);
                
                    // On page one, up cycles the rows 0, 1, 4, 3, 2, then back to 0, skipping the
                    // page-two rows. For example, from the accuracy slider (3), up goes to control
                    // (2).
                    if(pageNumber == 0) {
                        if(xplayUI.Kind == 0)
                            xplayUI.Kind = 1;
                        else if(xplayUI.Kind == 1)
                            xplayUI.Kind = 4;
                        else if(xplayUI.Kind == 2)
                            xplayUI.Kind = 0;
                        else
                            xplayUI.Kind--;
                    }
                    else {
                        // On page two, up cycles 0, 1, 7, 6, 5, then back to 0, skipping rows 2 to
                        // 4.
                        if(xplayUI.Kind == 0)
                            xplayUI.Kind = 1;
                        else if(xplayUI.Kind == 1)
                            xplayUI.Kind = 7;
                        else if(xplayUI.Kind == 5)
                            xplayUI.Kind = 0;
                        else
                            xplayUI.Kind--;
                    }
                        
                    // Puts the highlight on the currently selected entry of the new row and
                    // repaints the buttons.
                    UINextKind(xplayUI.Kind);
                }
                else if(Utility.onDownArrow_check()) {
                    PlaySound(0);
                    // Down runs the reverse cycle on page one: 0, 2, 3, 4, 1, then back to 0.
                    if(pageNumber == 0) {
                        if(xplayUI.Kind == 0)
                            xplayUI.Kind = 2;
                        else if(xplayUI.Kind == 1)
                            xplayUI.Kind = 0;
                        else if(xplayUI.Kind == 4)
                            xplayUI.Kind = 1;
                        else
                            xplayUI.Kind++;
                    }
                    else {
                        // On page two, down runs 0, 5, 6, 7, 1, then back to 0.
                        if(xplayUI.Kind == 0)
                            xplayUI.Kind = 5;
                        else if(xplayUI.Kind == 1)
                            xplayUI.Kind = 0;
                        else if(xplayUI.Kind == 7)
                            xplayUI.Kind = 1;
                        else
                            xplayUI.Kind++;
                    }
                    
                    UINextKind(xplayUI.Kind);
                }
                
                
                int tempNumber = 0;       // slide index
                
                // left, right
                if(Utility.onLeftArrow_check()) {
                    // Sliders step by 10 and clamp at 0: 35 goes to 25, and 5 goes to 0. Volume
                    // changes are applied to the audio at once, while the accuracy value only goes
                    // into tempSettings.
                    switch(xplayUI.Kind) {
                        case 3:
                            // accuracy low
                            PlaySound(0);
                            // Uses the slider value of the current control mode, [1] or [6].
                            tempNumber = tempSettings[(tempSettings[0] != 0)? 1 : 6] - 10;
                            if(tempNumber < 0) tempNumber = 0;
                            setSlide1Pos(0, tempNumber);
                            tempSettings[(tempSettings[0] != 0)? 1 : 6] = tempNumber;
                            break;
                        case 5:
                            // volume low
                            PlaySound(0);
                            tempNumber = tempSettings[2] - 10;
                            if(tempNumber < 0) tempNumber = 0;
                            setSlide2Pos(0, tempNumber);
                            tempSettings[2] = tempNumber;
                            ConstInstance.setAudioVolume(tempNumber);
                            break;
                        case 6:
                            // music low
                            PlaySound(0);
                            tempNumber = tempSettings[5] - 10;
                            if(tempNumber < 0) tempNumber = 0;
                            setSlide2Pos(1, tempNumber);
                            tempSettings[5] = tempNumber;
                            ConstInstance.setMusicVolume(tempNumber);
                            break;
                        // Two-entry rows (tabs, control mode, effect) switch to the other entry
                        // whichever arrow is pressed. The shake row moves one entry left and wraps
                        // from None (0) to the last entry.
                        default:
                            if(xplayUI.Kind == 0) {
                                if(xplayUI.Index == 0)                      // Effect
                                    OnButtonTabEffect();
                                else if(xplayUI.Index == 1)                 // Control
                                    OnButtonTabControl();
                            }
                            else if(xplayUI.Kind == 2) {
                                if(xplayUI.Index == 0)                      // Control ArrowX
                                    OnButtonControlTouch();                     // 目前變向
                                else if(xplayUI.Index == 1)                 // Control Touch
                                    OnButtonControlRelative();                  // 目前變向
                            }
                            else if(xplayUI.Kind == 4) {
                                if(xplayUI.Index == 0) // 表示目前是在none
                                    OnButtonShake(xplayUI.MaxIndex - 1);        // 故左邊是Hard
                                else
                                    OnButtonShake(xplayUI.Index - 1);           // 不然就是選前面一個
                            }
                            else if(xplayUI.Kind == 7) {
                                if(xplayUI.Index == 0) // 表示目前是在Normal
                                    OnButtonEffectHigh();
                                else if(xplayUI.Index == 1)
                                    OnButtonEffectNormal();
                            }
                            else if(xplayUI.Kind == 1) {
                                PlaySound(0);
                            }
                            
                            // Moves the highlight one entry left after the value change, then
                            // repaints the row's colors from the new settings.
                            xplayUI.NextIndexShowEffectObject(false);
                            UIRefreshTextrue();
                            break;
                    }
                }
                else if(Utility.onRightArrow_check()) {
                    // Right mirrors left. Slider steps of 10 clamp at 100, so 95 becomes 100, and
                    // the shake row wraps from the last entry back to None.
                    switch(xplayUI.Kind) {
                        case 3:
                            // accuracy high
                            PlaySound(0);
                            tempNumber = tempSettings[(tempSettings[0] != 0)? 1 : 6] + 10;
                            if(tempNumber > 100) tempNumber = 100;
                            setSlide1Pos(0, tempNumber);
                            tempSettings[(tempSettings[0] != 0)? 1 : 6] = tempNumber;
                            break;
                        case 5:
                            // volume high
                            PlaySound(0);
                            tempNumber = tempSettings[2] + 10;
                            if(tempNumber > 100) tempNumber = 100;
                            setSlide2Pos(0, tempNumber);
                            tempSettings[2] = tempNumber;
                            ConstInstance.setAudioVolume(tempNumber);
                            break;
                        case 6:
                            // music
                            PlaySound(0);
                            tempNumber = tempSettings[5] + 10;
                            if(tempNumber > 100) tempNumber = 100;
                            setSlide2Pos(1, tempNumber);
                            tempSettings[5] = tempNumber;
                            ConstInstance.setMusicVolume(tempNumber);
                            break;
                        default:
                            if(xplayUI.Kind == 0) {
                                if(xplayUI.Index == 0)                      // Effect
                                    OnButtonTabEffect();
                                else if(xplayUI.Index == 1)                 // Control
                                    OnButtonTabControl();
                            }
                            else if(xplayUI.Kind == 2) {
                                if(xplayUI.Index == 0)                      // Control ArrowX
                                    OnButtonControlTouch();                     // 目前變向
                                else if(xplayUI.Index == 1)                 // Control Touch
                                    OnButtonControlRelative();                  // 目前變向
                            }
                            else if(xplayUI.Kind == 4) {
                                if(xplayUI.Index == xplayUI.MaxIndex - 1) // 表示目前是在Hard
                                    OnButtonShake(0);                           // 故右邊是none
                                else
                                    OnButtonShake(xplayUI.Index + 1);           // 不然就是選後面一個
                            }
                            else if(xplayUI.Kind == 7) {
                                if(xplayUI.Index == 0) // 表示目前是在Normal
                                    OnButtonEffectHigh();
                                else if(xplayUI.Index == 1)
                                    OnButtonEffectNormal();
                            }
                            else if(xplayUI.Kind == 1) {
                                PlaySound(0);
                            }
                            
                            // Moves the highlight one entry right, then repaints the row from the
                            // updated settings.
                            xplayUI.NextIndexShowEffectObject(true);
                            UIRefreshTextrue();
                            break;
                    }
                }
            }

            // active or disable debug mode
            if(debugMode) return;

            // Touch handling is skipped while the debug panel is open. Two or more fingers ask
            // ConstInstance.checkDebugMode whether to open it, and nothing else happens that
            // frame.
            if(Input.touchCount >= 2) {
                // open debug page
                debugMode = ConstInstance.checkDebugMode();
                testBG.enabled = debugMode;
                return;
            }
            
            int count = Input.touchCount;
            // With no fingers down, any drag is finished here, which is how lifting the dragging
            // finger is detected.
            if (count == 0) {
                Reset ();
                return;
            }
            
            // Only the first touch is followed.
            Touch finger = Input.GetTouch (0);
            
            // is dragging or pressing button
            if (lastFingerId == -1) {
                // A drag starts only on the Began phase of a touch inside a slider track. The
                // touch's fingerId is then tracked until Reset.
                if(pageNumber == 0) {
                    for(int n=0; n < slide1Textures.Length; ++n) {
                        if(slide1Textures[n].pixelInset.Contains(finger.position) && finger.phase == TouchPhase.Began) {
                            lastFingerId = finger.fingerId;
                            isDraging = true;
                            dragSection = n;
                            if(xplayUI != null) {
                                // Moves the key highlight onto the dragged slider (kind 3 on page
                                // one), so touch and keys point at the same control.
                                if(xplayUI.Index != 0 || xplayUI.Kind != 3) {   // x slide
                                    xplayUI.SetShowEffectObject(3, 0);
                                    RestoreOriginalColor();
                                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                                    xplayUI.SetObjectMaxIndex(3);
                                }
                            }
                        }
                    }
                }
                else {
                    for(int n=0; n < slide2Textures.Length; ++n) {
                        if(slide2Textures[n].pixelInset.Contains(finger.position) && finger.phase == TouchPhase.Began) {
                            lastFingerId = finger.fingerId;
                            isDraging = true;
                            dragSection = n;
                            if(xplayUI != null) {
                                // Page-two slider n is registered as kind 5 + n: 5 is sound and 6
                                // is music.
                                if(xplayUI.Index != 0 || xplayUI.Kind != (5 + n)) {   // x slide
                                    xplayUI.SetShowEffectObject(5 + n, 0);
                                    RestoreOriginalColor();
                                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                                    xplayUI.SetObjectMaxIndex(5 + n);
                                }
                            }
                        }
                    }
                }
            }

            // While a drag is active, the frame ends here, so buttons under the finger do not
            // react.
            if(isDraging) {
                // dragging
                if(lastFingerId == finger.fingerId) {
                    if(pageNumber == 0) {
                        // Maps finger x to 0..100. With range 474 to 762, x 618 gives 0.5 and
                        // value 50, while x 400 gives a negative fraction that Mathf.Lerp clamps
                        // to 0. The cast truncates, so 49.9 becomes 49.
                        float amount = (finger.position.x - dragX_Min) / (dragX_Max - dragX_Min);
                        int newValue = (int)Mathf.Lerp (0, 100, amount);
    
                        // 拖曳slide
                        setSlide1Pos(dragSection, newValue);
                        // Stores the value into the slider of the current control mode.
                        tempSettings[(tempSettings[0] != 0)? 1 : 6] = newValue;
                        slide1Textures[dragSection].color = ConstParameter.COLOR_FOCUSED;
                    }
                    else {
                        float amount = (finger.position.x - dragX_Min) / (dragX_Max - dragX_Min);
                        int newValue = (int)Mathf.Lerp (0, 100, amount);

                        // 拖曳slide
                        setSlide2Pos(dragSection, newValue);
                        // Section 0 is sound ([2]) and section 1 is music ([5]). Both volumes are
                        // applied live and undone by cancel.
                        tempSettings[(dragSection == 0)? 2 : 5] = newValue;
                        if(dragSection == 0)
                            ConstInstance.setAudioVolume(newValue);
                        else if(dragSection == 1)
                            ConstInstance.setMusicVolume(newValue);
                        slide2Textures[dragSection].color = ConstParameter.COLOR_FOCUSED;
                    }
                }
                // released finger    
                else if (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled) {
                    Reset ();
                }
                return;
            }

            // The four option buttons are checked first. The first focused one ends the frame, so
            // page buttons are not checked then.
            for(int i=0; i < optionTextures.Length; ++i) {
                if(Utility.onButtonFocused_check(optionButtons[i], optionColors[i], ConstParameter.COLOR_FOCUSED)) {
                    if(xplayUI != null) {
                        // Syncs the key highlight to the focused button, using its {index, kind}
                        // entry.
                        if(xplayUI.Index != xplayOptionFocusedList[i][0] || xplayUI.Kind != xplayOptionFocusedList[i][1]) {
                            xplayUI.SetShowEffectObject(xplayOptionFocusedList[i][1], xplayOptionFocusedList[i][0]);
                            RestoreOriginalColor();
                            xplayUI.SetObjectMaxIndex(xplayOptionFocusedList[i][1]);
                        }
                    }
                    
                    // Option buttons map as follows: 0 control tab, 1 effect tab, 2 cancel, 3 OK.
                    if(Utility.onButtonClicked_check(optionButtons[i], 
                                        ConstParameter.COLOR_FOCUSED, 
                                        ConstParameter.COLOR_CLICKED)) {
                        int par = i;
                        if(par == 0) OnButtonTabControl();
                        else if(par == 1) OnButtonTabEffect();
                        else if(par == 2) OnButtonCancel();
                        else if(par == 3) OnButtonAccept();
                    }
                    return;
                }
            }

            // control Page
            if(pageNumber == 0) {
                // On page one, buttons 0 and 1 set control mode 0 and 1, and buttons 2 to 5 set
                // shake level i - 2. For example, button 4 gives level 2.
                for(int i=0; i < page1Textures.Length; ++i) {
                    if(Utility.onButtonFocused_check(page1Buttons[i], page1Colors[i], ConstParameter.COLOR_FOCUSED)) {
                        if(xplayUI != null) {
                            if(xplayUI.Index != xplayPage1FocusedList[i][0]
                                        || xplayUI.Kind != xplayPage1FocusedList[i][1]) {
                                xplayUI.SetShowEffectObject(xplayPage1FocusedList[i][1], xplayPage1FocusedList[i][0]);
                                RestoreOriginalColor();
                                xplayUI.SetObjectMaxIndex(xplayPage1FocusedList[i][1]);
                            }
                        }
                        
                        if(Utility.onButtonClicked_check(page1Buttons[i], 
                                                        ConstParameter.COLOR_FOCUSED, 
                                                        ConstParameter.COLOR_CLICKED)) {
                            int par=i;
                            switch(par) {
                                case 0: OnButtonControlRelative(); break;
                                case 1: OnButtonControlTouch(); break;
                                case 2:
                                case 3:
                                case 4:
                                case 5: OnButtonShake(i-2); break;
                            }
                        }
                        return;
                    }
                }
            }
            else {
                // On page two, button 0 sets effect level 1 and button 1 sets level 2.
                for(int i=0; i < page2Textures.Length; ++i) {
                    if(Utility.onButtonFocused_check(page2Buttons[i], page2Colors[i], ConstParameter.COLOR_FOCUSED)) {
                        if(xplayUI != null) {
                            if(xplayUI.Index != xplayPage2FocusedList[i][0]
                                            || xplayUI.Kind != xplayPage2FocusedList[i][1]) {
                                xplayUI.SetShowEffectObject(xplayPage2FocusedList[i][1], xplayPage2FocusedList[i][0]);
                                RestoreOriginalColor();
                                xplayUI.SetObjectMaxIndex(xplayPage2FocusedList[i][1]);
                            }
                        }
                        
                        if(Utility.onButtonClicked_check(page2Buttons[i], 
                                                        ConstParameter.COLOR_FOCUSED, 
                                                        ConstParameter.COLOR_CLICKED)) {
                            int par=i;
                            switch(par) {
                                case 0: OnButtonEffectNormal(); break;
                                case 1: OnButtonEffectHigh(); break;
                            }
                        }
                        break;
                    }
                }
            }
        }
    }
    
    /* Call Prevoius Page
     */
    public void showPrePage () {
        // Hides this screen and reopens the caller recorded by setDisplayData: the main menu is
        // unpaused, and the pause screens are shown again. It saves nothing itself.
        showPage(false);
        switch(displayMode) {
            case OptionMode.MainPage:
                // call main menu
                (prePageHandler as MainMenuHandler).setPause(false);
                break;
            case OptionMode.GamePage:
                (prePageHandler as GamePauseHandler).showGamePause(true);
                break;
            case OptionMode.SmallGamePage1:
                (prePageHandler as SmallGamePauseHandler).showGamePause(true);
                break;
            case OptionMode.SmallGamePage2:
                (prePageHandler as SmallGamePauseHandler2).showGamePause(true);
                break;
        }
    }

    /// <summary>
    /// Selects effect level 1, and the level-2 handler below selects 2. Both change only
    /// tempSettings, which reaches ConstInstance on accept.
    /// </summary>
    public void OnButtonEffectNormal () {
        PlaySound(0);
        SetPage2Color(0, ConstParameter.COLOR_NORMAL);
        SetPage2Color(1, ConstParameter.COLOR_DISABLED);

        tempSettings[3] = 1;
        RestoreOriginalColor();
    }
    
    public void OnButtonEffectHigh () {
        PlaySound(0);
        SetPage2Color(0, ConstParameter.COLOR_DISABLED);
        SetPage2Color(1, ConstParameter.COLOR_NORMAL);

        tempSettings[3] = 2;
        RestoreOriginalColor();
    }

    /// <summary>
    /// Selects shake level i (0..3) for the current control mode: [7] in mode 0, [4] in mode 1.
    /// Button i + 2 becomes normal and the previous level's button is disabled. For example, going
    /// from level 1 to 3 lights button 5 and dims button 3.
    /// </summary>
    public void OnButtonShake (int i) {
        PlaySound(0);
        int tempValue = i;
        if(tempValue != tempSettings[(tempSettings[0] != 0)? 4 : 7]) {
            SetPage1Color(tempValue + 2, ConstParameter.COLOR_NORMAL);
            SetPage1Color(2 + tempSettings[(tempSettings[0] != 0)? 4 : 7], ConstParameter.COLOR_DISABLED);
            tempSettings[(tempSettings[0] != 0)? 4 : 7] = tempValue;
        }
        else
            SetPage1Color(tempValue + 2, ConstParameter.COLOR_NORMAL);

        RestoreOriginalColor();
    }
    
    /// <summary>
    /// Switches to control mode 0 and shows that mode's own slider value [6] and shake choice [7].
    /// The mode-1 values stay in tempSettings for when that mode is chosen again.
    /// </summary>
    public void OnButtonControlRelative () {
        PlaySound(0);
        SetPage1Color(0, ConstParameter.COLOR_NORMAL);
        SetPage1Color(1, ConstParameter.COLOR_DISABLED);

        tempSettings[0] = 0;
        page1Textures_Accuracy.enabled = true;
        page1Textures_Shake.enabled = false;
        setSlide1Pos(0, tempSettings[6]);
        setPage1SecondOption();
        RestoreOriginalColor();
    }
    
    /// <summary>
    /// Mode-1 counterpart: the slider comes from [1] and the shake choice from [4].
    /// </summary>
    public void OnButtonControlTouch () {
        PlaySound(0);
        SetPage1Color(0, ConstParameter.COLOR_DISABLED);
        SetPage1Color(1, ConstParameter.COLOR_NORMAL);

        tempSettings[0] = 1;
        page1Textures_Accuracy.enabled = false;
        page1Textures_Shake.enabled = true;
        setSlide1Pos(0, tempSettings[1]);
        setPage1SecondOption();
        RestoreOriginalColor();
    }
    
    /// <summary>
    /// The page is rebuilt only when it actually changes, so tapping the current tab again leaves
    /// the page and drag section as they are.
    /// </summary>
    public void OnButtonTabControl () {
        PlaySound(0);
        setOptionColor(0, ConstParameter.COLOR_NORMAL);
        setOptionColor(1, ConstParameter.COLOR_DISABLED);
        if(pageNumber != 0) {
            pageNumber = 0;
            SetShowPage(pageNumber);
        }
        RestoreOriginalColor();
    }
    
    public void OnButtonTabEffect () {
        PlaySound(0);
        setOptionColor(0, ConstParameter.COLOR_DISABLED);
        setOptionColor(1, ConstParameter.COLOR_NORMAL);
        if(1 != pageNumber) {
            pageNumber = 1;
            SetShowPage(pageNumber);
        }
        RestoreOriginalColor();
    }

    /// <summary>
    /// Volumes are restored after leaving because slider moves applied them live. The other edits
    /// in tempSettings are not passed to updateGameSetting.
    /// </summary>
    public void OnButtonCancel () {
        // cancel, return to game menu page
        PlaySound(1);
        showPrePage();

        ConstInstance.setAudioVolume(saveSoundVolume);
        ConstInstance.setMusicVolume(saveMusicVolume);
    }

    /// <summary>
    /// Passes the whole tempSettings to ConstInstance.updateGameSetting before returning to the
    /// caller.
    /// </summary>
    public void OnButtonAccept () {
        // ok
        PlaySound(0);
        ConstInstance.updateGameSetting(tempSettings);
        showPrePage();
    }
    
    /// <summary>
    /// Lights the shake button that matches the current mode's shake level ([4] in mode 1, [7] in
    /// mode 0) and disables the rest. For example, level 2 lights button 4.
    /// </summary>
    public void setPage1SecondOption () {
        // control arrow or touch screen
        SetPage1Color(2, (tempSettings[(tempSettings[0] != 0)? 4 : 7] != 0)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
        SetPage1Color(3, (tempSettings[(tempSettings[0] != 0)? 4 : 7] != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
        SetPage1Color(4, (tempSettings[(tempSettings[0] != 0)? 4 : 7] != 2)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
        SetPage1Color(5, (tempSettings[(tempSettings[0] != 0)? 4 : 7] != 3)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
    }
    
    /* UI Refresh Textrue
     * 
     *      according to the Index and Kind changing UI color
     */
    public void UIRefreshTextrue () {
        // Only used with key navigation. It repaints the row the highlight is on from the current
        // settings, so its colors match the values after a left or right change.
        if(xplayUI != null) {
            if(xplayUI.Kind == 0) {
                setOptionColor(0, (pageNumber != 0)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
                setOptionColor(1, (pageNumber != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            }
            else if(xplayUI.Kind == 1) {    // cancel/ok
                setOptionColor(2, ConstParameter.COLOR_NORMAL);
                setOptionColor(3, ConstParameter.COLOR_NORMAL);
            }                
            else if(xplayUI.Kind == 2) {
                SetPage1Color(0, (tempSettings[0] != 0)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
                SetPage1Color(1, (tempSettings[0] != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            }
            else if(xplayUI.Kind == 4) {
                setPage1SecondOption();
            }
            else if(xplayUI.Kind == 7) {
                SetPage2Color(0, (tempSettings[3] != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
                SetPage2Color(1, (tempSettings[3] != 2)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            }
        }
    }
    
    /* UI Next Kind
     */
    public void UINextKind (int kind_) {
        // Places the highlight on the entry that holds the current value of row kind_. It then
        // calls SetObjectMaxIndex for that row and repaints all buttons.
        if(xplayUI != null) {
            if(kind_ == 0) {            // effect and control tab
                if(pageNumber == 0)
                    xplayUI.SetShowEffectObject(kind_, 0);
                else
                    xplayUI.SetShowEffectObject(kind_, 1);
            }
            else if(kind_ == 1) {       // cancel/ok
                xplayUI.SetShowEffectObject(kind_, 0);
            }
            else if(kind_ == 2) {       // control arrow/touch screen
                xplayUI.SetShowEffectObject(kind_, 0 + tempSettings[0]);
            }
            else if(kind_ == 3) {       // accuracy
                xplayUI.SetShowEffectObject(kind_, 0);
            }
            else if(kind_ == 4) {       // shake none/light/middle/hard
                xplayUI.SetShowEffectObject(kind_, 0 + tempSettings[(tempSettings[0] != 0)? 4 : 7]);
            }
            else if(kind_ == 5) {       // volume
                xplayUI.SetShowEffectObject(kind_, 0);
            }
            else if(kind_ == 6) {       // music
                xplayUI.SetShowEffectObject(kind_, 0);
            }
            else if(kind_ == 7) {       // effect low/high
                // Effect levels 1 and 2 map to entries 0 and 1. Level 0, which the debug panel can
                // set, falls back to entry 0.
                if(tempSettings[3] > 0)
                    xplayUI.SetShowEffectObject(kind_, 0 + (tempSettings[3] - 1));
                else
                    xplayUI.SetShowEffectObject(kind_, 0);
            }

            xplayUI.SetObjectMaxIndex(kind_);
            RestoreOriginalColor();
        }
    }

    /* Restore Orginal Color
     *      Restore the color of the other buttions in the same group.
     */
    public void RestoreOriginalColor () {
        // Repaints every option, page-one and page-two button from tempSettings and pageNumber,
        // replacing focus or click tints. It does nothing when xplayUI is null, so then the
        // handlers' own color calls stand.
        if(xplayUI != null) {
            SetPage1Color(0, (tempSettings[0] != 0)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            SetPage1Color(1, (tempSettings[0] != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            page1Textures_Accuracy.enabled = (tempSettings[0] == 0);
            page1Textures_Shake.enabled = (tempSettings[0] != 0);
            SetPage2Color(0, (tempSettings[3] != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            SetPage2Color(1, (tempSettings[3] != 2)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            setOptionColor(2, ConstParameter.COLOR_NORMAL);
            setOptionColor(3, ConstParameter.COLOR_NORMAL);
            setOptionColor(0, (pageNumber != 0)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            setOptionColor(1, (pageNumber != 1)? ConstParameter.COLOR_DISABLED : ConstParameter.COLOR_NORMAL);
            setPage1SecondOption();
        }
    }

    /// <summary>
    /// Immediate-mode GUI: it can run several times per frame, and each GUILayout.Button returns
    /// true only for the event in which it was clicked.
    /// </summary>
    public void OnGUI () {
        ///////////////////////////////////////////
        // Debug Mode Only
        ///////////////////////////////////////////
        if(debugMode) {
            // The panel shows the system language and bundle version, then rows of toggles and
            // cheats that act on ConstInstance directly.
            GUI.skin.font = testFont;
            GUILayout.Label ("[Debug in All Scenes]["
                                + Application.systemLanguage + "]["
                                + ConstInstance.bundleVersion + "(" + ConstInstance.bundleVersionCode + ")]");
            GUILayout.BeginHorizontal();
            if(GUILayout.Button ("Debug: " + ConstInstance.DebugMode, GUILayout.Height(48)))
                ConstInstance.setDebug(!ConstInstance.DebugMode);
            if(GUILayout.Button ("Unlock AllMap", GUILayout.Height(48)))
                ConstInstance.UnlockAllStage(true);
            if(GUILayout.Button ("Lock AllMap", GUILayout.Height(48)))
                ConstInstance.UnlockAllStage(false);
            GUILayout.EndHorizontal();
            GUILayout.Label ("[ In Game Setting ]");
            GUILayout.BeginHorizontal();
            if(GUILayout.Button ("showFPS: " + ConstInstance.showFPS, GUILayout.Height(48))) {
                ConstInstance.showFPS = !ConstInstance.showFPS;
                if(testFPS)
                    testFPS.SetActiveRecursively(ConstInstance.showFPS);
            }
            if(GUILayout.Button ("showGUI: " + ConstInstance.showGUI, GUILayout.Height(48))) {
                ConstInstance.showGUI = !ConstInstance.showGUI;
                if(testGUI)
                    testGUI.SetActiveRecursively(ConstInstance.showGUI);
            }
            if(GUILayout.Button ("set EffectLevel Low", GUILayout.Height(48))) {
                // Writes level 0 both to the working copy and to ConstInstance.GameSettings,
                // without going through accept.
                tempSettings[3] = 0;
                ConstInstance.GameSettings[3] = 0;
                if(Debug.isDebugBuild) Debug.Log("GameOptionHandler() getEffectLevel = " + ConstInstance.getEffectLevel());
            }
            if(GUILayout.Button ("Call Rating", GUILayout.Height(48))) {
                // Clears the rating counters before storing the rating data.
                ConstInstance.hasRatingBonus = 0;
                ConstInstance.currentPassingCount = 0;
                ConstInstance.storeData(StoreDataType.Rating, true);
            }
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            if(GUILayout.Button ("UnDead: " + ConstInstance.unDeadMode, GUILayout.Height(48)))
                ConstInstance.unDeadMode = !ConstInstance.unDeadMode;
            if(GUILayout.Button ("Reload All Bullets", GUILayout.Height(48))) {
                ConstInstance.playerInfo.bulletCurrentTotal[0] = 999;
                ConstInstance.playerInfo.bulletCurrentTotal[1] = 999;
                ConstInstance.playerInfo.bulletCurrentTotal[2] = 999;
            }
            if(GUILayout.Button ("Add 100000 $", GUILayout.Height(48)))
                ConstInstance.setPlayerMoney(100000);
            if(GUILayout.Button ("Beta Version: " + ConstInstance.isBetaVersion, GUILayout.Height(48)))
                ConstInstance.isBetaVersion = !ConstInstance.isBetaVersion;
            GUILayout.EndHorizontal();

            GUILayout.Label ("[GCM]");
            GUILayout.BeginHorizontal();
            // GUILayout.Button is evaluated first, so the button is drawn even when useGCM is
            // false; a click then does nothing.
            if(GUILayout.Button ("registerGCM", GUILayout.Height(48)) &&
                        ConstInstance.useGCM) {
                GCMFacade.Instance.setDebugMode(ConstInstance.DebugMode);
                GCMFacade.Instance.registerGCM();
            }
            if(GUILayout.Button ("unRegisterGCM", GUILayout.Height(48)) &&
                        ConstInstance.useGCM) {
                GCMFacade.Instance.setDebugMode(ConstInstance.DebugMode);
                GCMFacade.Instance.unregisterGCM();
            }
            GUILayout.EndHorizontal();

            GUILayout.Label ("[Other Setting]");
            GUILayout.BeginHorizontal();
            if(GUILayout.Button ("Delete Current Record", GUILayout.Height(48)))
                PreviewLabs.PlayerPrefs.deleteCurrentRecord();
            if(GUILayout.Button ("Delete ALL Record", GUILayout.Height(48)))
                PreviewLabs.PlayerPrefs.deleteAllRecord();
            GUILayout.EndHorizontal();
            
            
            // Leaving the panel also hides the debug background, and touches are read again from
            // the next frame on.
            if(GUILayout.Button ("<< Exit Debug Page >>", GUILayout.Height(48))) {
                debugMode = false;
                testBG.enabled = debugMode;
            }
        }
    }
}
