/*
 * Drives a level-select screen: a horizontally scrolling strip of main-level buttons for each game
 * mode, tabs that switch modes, a grid page of up to ten sub-levels, store and back buttons, ads,
 * and a key-driven focus cursor. Awake wraps the buttons and decides whether the store button or
 * the store banner is visible. Start scales the layout constants, positions the strip, builds the
 * sub-level grid, selects the tab for ConstInstance.gameMode and registers focus targets with
 * xplayUI. Each Update reads keys, buttons and the first touch and turns drags and flicks into
 * ScrollingTotalShift; recalcButtonPositionX then applies that shift to the shared buttons and to
 * base_position_x until the strip settles on a slot, and choosing a level copies the local
 * selection back into ConstInstance before fading to another scene.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Paladin.GUI;
using Paladin.Purchase;
using Paladin.Util;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameLevelSelect : MonoBehaviour
{
    /// <summary>
    /// Main-level button roots, shared by every game mode. Only the first
    /// MainLevelData[gameMode].Length stay active, and their child GUITextures are moved and scaled
    /// as the strip scrolls. The constructor defaults this to seven slots.
    /// </summary>
    public GameObject[] mainLevelButtons;
    /// <summary>
    /// The GUIText versions of the stage name and description are enabled only in Local.en_US
    /// builds. The texture versions replace them for every other locale (see Start and
    /// setStageInfo).
    /// </summary>
    public GUIText stageName;
    public GUIText stageNameShadow;
    public GUITexture stageNameTexture;
    public GUIText stageDescription;
    public GUIText stageDescriptionShadow;
    public GUITexture stageDescriptionTexture;
    public GUITexture backTexture;
    /// <summary>
    /// Filled once in Start from ConstInstance.CheckTotalStar.
    /// </summary>
    public GUIText totalStar;
    public GUITexture storeTexture;

    private CustomButton storeButton;
    /// <summary>
    /// Three tab textures. Index i is also the GameMode value that setTabItem assigns when tab i is
    /// chosen.
    /// </summary>
    public GUITexture[] tabTextures;
    /// <summary>
    /// Two images per tab: tabImages[i*2] when tab i is the current mode, tabImages[i*2+1]
    /// otherwise, so three tabs need six entries.
    /// </summary>
    public Texture2D[] tabImages;

    private CustomButton[] tabButtons;
    /// <summary>
    /// Current tab. It starts at -1 so the first setTabItem call in Start is never skipped by its
    /// same-index check.
    /// </summary>
    private int tabIndex;

    /// <summary>
    /// Touch thresholds in pixels, multiplied by the screen X scale in Start, plus the hold time in
    /// seconds after which a press counts as focusing the centred button instead of starting a
    /// drag.
    /// </summary>
    private float MinmumMoveDistance;
    private float FastMoveDistance;
    private float MinmumAnimateDistance;
    private float MinmumButtonFocusTime;

    /// <summary>
    /// Strip layout: each slot is groupWidth + groupOffset wide, which is 284 px at scale 1.
    /// Buttons scale from groupMaxScaleRate near the centre down to groupMinScaleRate once they are
    /// past ScaleRangeMax + ScaleRangeDynamic.
    /// </summary>
    private float groupWidth;
    private float groupOffset;
    private float groupMaxScaleRate;
    private float groupMinScaleRate;
    private float ScaleRangeMax;
    private float ScaleRangeDynamic;
    private float DragSpeed;
    /// <summary>
    /// Accumulated horizontal shift of the strip for each game mode. A value of 0 shows slot 0
    /// centred and -k × slot width shows slot k. Only the current mode's entry moves, because all
    /// modes share the same buttons.
    /// </summary>
    private float[] base_position_x;

    /// <summary>
    /// isDragging means a finger is moving the strip, and isFocusing means a long press on the
    /// strip. isScrolling means a shift is pending for recalcButtonPositionX, and isSmooth means
    /// that shift is eased over several frames rather than applied at once.
    /// </summary>
    private bool isDragging;
    private bool isFocusing;
    private bool isScrolling;
    private bool isSmooth;

    /// <summary>
    /// ScrollingTotalShift is the shift still to apply, and ScrollingCurrentShift is the part
    /// applied in the current frame. DragBoundMin and DragBoundMax limit base_position_x so the
    /// strip cannot scroll more than about half a slot past its first or last button.
    /// </summary>
    private float ScrollingTotalShift;
    private float ScrollingCurrentShift;
    private float DragBoundMin;
    private float DragBoundMax;

    /// <summary>
    /// Screen rect of the centred main-level stage texture, taken from slot 0 in setButtonProfile
    /// while the strip is at rest. Touches inside it target the selected level.
    /// </summary>
    private Rect FocusButtonsRect;

    /// <summary>
    /// A lastFingerId of -1 means no finger is tracked. lastPosition is the press point until a
    /// drag starts, then the previous frame's position. lastdetaPosition is the offset from
    /// lastPosition, and lastdeltaTime sums the hold time.
    /// </summary>
    private int lastFingerId;
    private Vector2 lastPosition;
    private Vector2 lastdetaPosition;
    private float lastdeltaTime;

    /// <summary>
    /// Containers for the main strip and the sub-level grid. Only one is active at a time;
    /// handleBack and OnButtonMainLevel switch between them.
    /// </summary>
    public GameObject MainLevelObject;
    public GameObject SubLevelObject;

    private CustomButton backButton;

    /// <summary>
    /// Grid capacity: ten sub-level groups, laid out in rows of five.
    /// </summary>
    private int MaxSubLevelTotalCount;
    private int MaxSubLevelRowCount;
    private GameObject[] subLevelGroups;
    private CustomButton[] subLevelButtons;
    /// <summary>
    /// Grid origin and per-column/per-row spacing in pixels. Start multiplies both by the screen X
    /// scale; the Y components use the X scale as well.
    /// </summary>
    public Vector2 subLevelButtonStartPos = new Vector2(0, 0);
    public Vector2 subLevelButtonOffset = new Vector2(184, 200);

    /// <summary>
    /// Values for level_status. The main page is the default value 0.
    /// </summary>
    [NonSerialized] private static int STATUS_LEVEL_SELECT_MAIN_PAGE;
    [NonSerialized] private static int STATUS_LEVEL_SELECT_SUB_PAGE = 1;

    /// <summary>
    /// Texture name suffixes under "GUI/btn_stage_", indexed [gameMode][level]. The enable set is
    /// used when MainLevelData is 1; the disable set, with its "l" suffix, is used otherwise.
    /// </summary>
    [NonSerialized]
    public static string[][] MainLevelEnableTexture = new string[][]
    {
        new string[] {"01", "02", "03", "04", "05", "06", "07", "08"},
        new string[] {"01", "02", "03", "04", "05", "06", "07", "08"},
        new string[] {"S01", "S02"}
    };

    private int level_status;

    private int[] mainLevelSelectIndex;

    private Rect touchRect;

    private string[][] MainLevelDisableTexture = new string[][]
    {
        new string[] {"01l", "02l", "03l", "04l", "05l", "06l", "07l", "08l"},
        new string[] {"01l", "02l", "03l", "04l", "05l", "06l", "07l", "08l"},
        new string[] {"S01l", "S02l"}
    };

    /// <summary>
    /// Star-requirement badge suffixes, shown on locked levels in every mode except Survival.
    /// </summary>
    private string[][] MainLevelStarTexture = new string[][]
    {
        new string[] {"star_12", "star_12", "star_25", "star_40", "star_58", "star_80", "star_108", "star_120"},
        new string[] {"star_12", "star_12", "star_25", "star_40", "star_58", "star_80", "star_108", "star_120"},
        new string[] {"star_16", "star_32"}
    };

    /// <summary>
    /// The star and lock names feed the StatusBar child in setButtonProfile: the star bar is used
    /// for locked levels outside Survival, and the lock bar in Survival.
    /// </summary>
    private string MainLevelStarBarTexture = "star";
    private string MainLevelLockBarTexture = "lock";
    private string MainLevelBuyBarTexture = "fullgame";

    /// <summary>
    /// Wrap width passed to Utility.lineWrap for the en_US stage description.
    /// </summary>
    public int chars_per_Line = 36;

    /// <summary>
    /// While true, Update returns immediately. It is set around scene changes, purchases and the
    /// daily gift page.
    /// </summary>
    private bool isPause;

    public DailyGiftPage dailyGiftPage;
    public TeachingPage teachingPage;
    /// <summary>
    /// Indices passed to PlaySound. Navigation and confirmation use 0, and quitting uses 1.
    /// </summary>
    public enum eSoundEffectList { eSoundEffect_Confirm = 0, eSoundEffect_PageDown = 1 }
    public GUITexture storeBannerTexture;
    private CustomButton storeBannerButton;

    /// <summary>
    /// Key-driven focus cursor. Kind 0 is the tab row, 1 the main-level strip, 2 the sub-level grid
    /// and 3 the back/store row; Index selects within a kind. When xplayUI is null, all cursor code
    /// is skipped.
    /// </summary>
    protected XperiaPlayInput xplayInput;
    protected XperiaPlayUI xplayUI;
    /// <summary>
    /// Maps tab i to {Index, Kind} for xplayUI: tab 0 → index 0, tab 1 → index 2, tab 2 → index 1.
    /// This matches the order in which InitXPlayUI registers the tabs.
    /// </summary>
    protected int[][] xplayTapFocusedList = new int[][] {new int[2], new int[2] {2, 0}, new int[2] {1, 0}};
    /// <summary>
    /// {Index, Kind} pairs for the ten main-level slots (kind 1); the next table holds the ten
    /// sub-level slots (kind 2).
    /// </summary>
    protected int[][] xplayMainFocusedList = new int[][]
    {
        new int[2] {0, 1}, new int[2] {1, 1}, new int[2] {2, 1}, new int[2] {3, 1}, new int[2] {4, 1}, new int[2] {5, 1},
        new int[2] {6, 1}, new int[2] {7, 1}, new int[2] {8, 1}, new int[2] {9, 1}
    };
    protected int[][] xplaySubFocusedList = new int[][]
    {
        new int[2] {0, 2}, new int[2] {1, 2}, new int[2] {2, 2}, new int[2] {3, 2}, new int[2] {4, 2}, new int[2] {5, 2},
        new int[2] {6, 2}, new int[2] {7, 2}, new int[2] {8, 2}, new int[2] {9, 2}
    };

    /// <summary>
    /// Ad viewer, created lazily by showAD. It is held as object because its type depends on which
    /// ad flag is set.
    /// </summary>
    private object adViewer;

    /// <summary>
    /// The first PlaySound call keeps the AudioSource it returns, and later calls replay sounds
    /// through that same source.
    /// </summary>
    private AudioDynamicObject playSoundScript;
    private AudioSource myAudioSource;

    /// <summary>
    /// Field defaults are in unscaled pixels. Start later multiplies the distances and group sizes
    /// by the screen X scale, so ScaleRangeDynamic (2) and DragSpeed stay unscaled.
    /// </summary>
    public GameLevelSelect()
    {
        mainLevelButtons = new GameObject[7];
        tabTextures = new GUITexture[3];
        tabImages = new Texture2D[6];
        tabIndex = -1;
        MinmumMoveDistance = 8f;
        FastMoveDistance = 20f;
        MinmumAnimateDistance = 32f;
        MinmumButtonFocusTime = 0.75f;
        groupWidth = 252;
        groupOffset = 32;
        groupMaxScaleRate = 1f;
        groupMinScaleRate = 0.6f;
        ScaleRangeDynamic = 2;
        DragSpeed = 1f;
        base_position_x = new float[3];
        lastFingerId = -1;
        lastPosition = Vector2.zero;
        lastdetaPosition = Vector2.zero;
        MaxSubLevelTotalCount = 10;
        MaxSubLevelRowCount = 5;
        level_status = STATUS_LEVEL_SELECT_MAIN_PAGE;
    }

    public virtual void Awake()
    {
        // Wraps each tab texture in a CustomButton so Update can poll focus and clicks by tab
        // index.
        tabButtons = new CustomButton[UnityScript.Lang.Extensions.get_length(tabTextures)];
        for (var i = 0; i < UnityScript.Lang.Extensions.get_length(tabTextures); i++)
            tabButtons[i] = new CustomButton(tabTextures[i]);

        backButton = new CustomButton(backTexture);

        // The touch area for dragging the strip is this object's own GUITexture inset.
        touchRect = guiTexture.pixelInset;

        xplayInput = ConstInstance.GetXPlayInputObject();
        xplayUI = ConstInstance.GetXPlayUIObject();

        // In ko_KR builds the BBS connection is turned off, the regular store button is hidden and
        // the store banner is used instead. The banner shows only in non-beta builds, and only
        // while not every stage has been passed.
        if (ConstInstance.buildLocal == Local.ko_KR)
        {
            ConstInstance.hasConnectBBS = false;

            if (storeTexture)
                storeTexture.gameObject.active = false;

            storeBannerButton = new CustomButton(storeBannerTexture);

            if (!ConstInstance.isBetaVersion)
            {
                if (ConstInstance.GetIsPassAllStages())
                    storeBannerTexture.gameObject.active = false;
                else
                    storeBannerTexture.gameObject.active = true;
            }
            else
            {
                storeBannerTexture.gameObject.active = false;
            }
        }
        else
        {
            if (storeBannerTexture)
                storeBannerTexture.gameObject.active = false;

            // Other builds show the store button only when useIAPStore is set and none of the FENC
            // purchase flags are, because those flags are the ones OnButtonStageUnlock acts on. If
            // the inspector link is missing, the button is looked up by the name "Button_Store".
            if (ConstInstance.useIAPStore && !ConstInstance.useFENC_CMIAP && !ConstInstance.useFENC_MMIAP &&
                !ConstInstance.useFENC_CTIAP)
            {
                if (storeTexture == null)
                {
                    storeTexture = GameObject.Find("Button_Store").guiTexture;
                    if (Debug.isDebugBuild)
                        Debug.LogWarning("storeTexture is not to link!");
                }

                storeButton = new CustomButton(storeTexture);
                if (ConstInstance.GetIsPassAllStages())
                    storeTexture.gameObject.active = false;
                else
                    storeTexture.gameObject.active = true;
            }
            else
            {
                storeTexture.gameObject.active = false;
            }
        }
    }

    public virtual void Start()
    {
        totalStar.text = string.Empty + ConstInstance.CheckTotalStar();

        // Pixel distances are scaled before anything uses them, because setButtonProfile(true)
        // below spaces the buttons by the scaled slot width. At scale 1 the slot is 252 + 32 =
        // 284, ScaleRangeMax is 142 and DragBoundMax is 141.
        MinmumMoveDistance *= ScreenParameter.getCurrentScaleX();
        FastMoveDistance *= ScreenParameter.getCurrentScaleX();
        MinmumAnimateDistance *= ScreenParameter.getCurrentScaleX();
        groupWidth *= ScreenParameter.getCurrentScaleX();
        groupOffset *= ScreenParameter.getCurrentScaleX();
        ScaleRangeMax = (groupWidth + groupOffset) / 2;
        DragBoundMax = (groupWidth + groupOffset) / 2 - 1;

        // Runs once with calcPosition true. It moves button i right by i slots so the strip starts
        // with slot 0 centred, and it captures FocusButtonsRect.
        setButtonProfile(true);

        subLevelButtonStartPos.x = subLevelButtonStartPos.x * ScreenParameter.getCurrentScaleX();
        subLevelButtonStartPos.y = subLevelButtonStartPos.y * ScreenParameter.getCurrentScaleX();
        subLevelButtonOffset.x = subLevelButtonOffset.x * ScreenParameter.getCurrentScaleX();
        subLevelButtonOffset.y = subLevelButtonOffset.y * ScreenParameter.getCurrentScaleX();

        // Local copy of the per-mode selection. Scrolling edits only this copy, and it is written
        // back to ConstInstance only when a level is entered.
        mainLevelSelectIndex = new int[UnityScript.Lang.Extensions.get_length(ConstInstance.mainLevelSelectIndex)];
        for (var i = 0; i < UnityScript.Lang.Extensions.get_length(ConstInstance.mainLevelSelectIndex); i++)
            mainLevelSelectIndex[i] = ConstInstance.mainLevelSelectIndex[i];

        if (Debug.isDebugBuild)
            Debug.Log("mainLevelSelectIndex=" + ConstInstance.mainLevelSelectIndex[(int) ConstInstance.gameMode]);

        // The grid groups are instantiated under SubLevelObject first; then the whole page is
        // hidden until a Campaign level opens it.
        InitSubMenu();
        SubLevelObject.SetActiveRecursively(false);

        showAD(true);

        playSoundScript = GetComponent("AudioDynamicObject") as AudioDynamicObject;

        // en_US builds show the stage name and description as GUIText with shadows. Other locales
        // show prerendered textures instead.
        stageName.enabled = (ConstInstance.buildLocal == Local.en_US);
        stageNameShadow.enabled = (ConstInstance.buildLocal == Local.en_US);
        stageNameTexture.enabled = !(ConstInstance.buildLocal == Local.en_US);
        stageDescription.enabled = (ConstInstance.buildLocal == Local.en_US);
        stageDescriptionShadow.enabled = (ConstInstance.buildLocal == Local.en_US);
        stageDescriptionTexture.enabled = !(ConstInstance.buildLocal == Local.en_US);

        // Applies the saved mode: it sets the tab images and DragBoundMin, then starts a smooth
        // scroll to the saved main-level index.
        setTabItem((int) ConstInstance.gameMode);

        // When a daily gift is due, the gift page is shown and the screen is paused, which also
        // hides the ad, until setPause(false) is called.
        if (dailyGiftPage)
        {
            if (ConstInstance.getDailyGift())
            {
                dailyGiftPage.gameObject.SetActiveRecursively(true);
                dailyGiftPage.enableOpenGameObject(false);
                setPause(true);
            }
            else
            {
                dailyGiftPage.gameObject.SetActiveRecursively(false);
            }
        }

        // Registered last because it needs the tabs, the main buttons and the instantiated
        // sub-level groups.
        InitXPlayUI();
    }

    /// <summary>
    /// Does nothing when the object has no AudioDynamicObject component.
    /// </summary>
    public virtual void PlaySound(int idx)
    {
        if (playSoundScript != null)
        {
            if (myAudioSource == null)
                myAudioSource = playSoundScript.PlaySound(idx);
            else
                playSoundScript.PlaySound(myAudioSource, idx);
        }
    }

    /// <summary>
    /// Lazily creates one ad viewer from the first set flag, checking useAdMob, useAdwo, useUmeng
    /// and useDianJinOfferBanner in that order. It then shows or hides that viewer at the bottom
    /// centre through the same flag order. With no flag set, nothing happens.
    /// </summary>
    public virtual void showAD(bool isShow)
    {
        if (object.Equals(adViewer, null))
        {
            if (ConstInstance.useAdMob)
                adViewer = new AdMobViewer((int) ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false);
            else if (ConstInstance.useAdwo)
                adViewer = new AdwoViewer((int) ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false);
            else if (ConstInstance.useUmeng)
                adViewer = new UmengViewer((int) ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false);
            else if (ConstInstance.useDianJinOfferBanner)
                adViewer = new DianJinViewer();
        }

        if (!object.Equals(adViewer, null))
        {
            if (ConstInstance.useAdMob)
                (adViewer as AdMobViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
            else if (ConstInstance.useAdwo)
                (adViewer as AdwoViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
            else if (ConstInstance.useUmeng)
                (adViewer as UmengViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
            else if (ConstInstance.useDianJinOfferBanner)
                (adViewer as DianJinViewer).setupAds(isShow, AdsProperty.BOTTOM_CENTER, ConstInstance.showAdMobDebug);
        }
    }

    /// <summary>
    /// Clears touch tracking. Update calls this every frame with no touches, and ReleaseKeyHandle
    /// calls it after each release.
    /// </summary>
    public virtual void Reset()
    {
        lastFingerId = -1;
        lastPosition = Vector2.zero;
        lastdetaPosition = Vector2.zero;
        isDragging = false;
        lastdeltaTime = 0;
        isFocusing = false;
    }

    /// <summary>
    /// Ends a touch gesture: any pending shift is applied at once, the strip snaps smoothly to the
    /// nearest slot if a drag happened, and tracking is cleared.
    /// </summary>
    public virtual void ReleaseKeyHandle()
    {
        recalcButtonPositionX(false);

        if (isDragging)
            FixedButtonPositionX();

        Reset();
    }

    /// <summary>
    /// On the sub page this returns to the main strip. On the main page it hides the ad and fades
    /// to "MainMenu" over 0.5 s.
    /// </summary>
    public virtual void handleBack()
    {
        if (level_status == STATUS_LEVEL_SELECT_SUB_PAGE)
        {
            level_status = STATUS_LEVEL_SELECT_MAIN_PAGE;
            MainLevelObject.SetActiveRecursively(true);
            SubLevelObject.SetActiveRecursively(false);
        }
        else
        {
            showAD(false);
            LevelLoadFade.FadeAndLoadLevel("MainMenu", 0.5f);
        }
    }

    /// <summary>
    /// Per-frame order: pause/fade/back-key exits, cursor keys, back and store buttons, tabs (only
    /// while the strip is still), touch gestures, and finally the pending scroll step.
    /// </summary>
    public virtual void Update()
    {
        Touch touch = default(Touch);

        if (isPause)
            return;
        if (ConstInstance.isFadeLoadingLevel)
            return;

        if (Utility.onBack_check())
        {
            OnButtonQuit();
            return;
        }

        // When no input object exists, the keyboard state defaults to true.
        var xperiaPlayOn = true;
        if (xplayInput != null)
            xperiaPlayOn = xplayInput.GetKeyboardState();

        if (!object.Equals(xplayUI, null))
        {
            xplayUI.ShowEffect(xperiaPlayOn);

            xplayUI.ShowEffect(xplayInput.GetKeyboardState());

            // The X key acts on the cursor. Kind 1 opens the selected main level; kind 2 opens or
            // buys the focused sub-level depending on its unlock flag; kind 3 quits at index 0 and
            // opens the store otherwise. Kind 0 does nothing, since left/right already switch
            // tabs.
            if (Utility.onXBtn_check())
            {
                switch (xplayUI.Kind)
                {
                    case 0:
                        break;
                    case 1:
                        OnButtonMainLevel();
                        break;
                    case 2:
                        if (ConstInstance.SubLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]][
                            xplayUI.Index][0] == 1)
                        {
                            OnButtonSubLevel(xplayUI.Index);
                        }
                        else
                        {
                            StartCoroutine_Auto(OnButtonStageUnlock(false));
                        }
                        break;
                    default:
                        switch (xplayUI.Index)
                        {
                            case 0:
                                OnButtonQuit();
                                break;
                            default:
                                OnButtonStore();
                                break;
                        }
                        break;
                }
            }

            // On the main page, up and down cycle through tabs → strip → back/store row. Entering
            // the tab row focuses the current mode's tab: Campaign 0, Survival 2, otherwise 1.
            if (Utility.onUpArrow_check())
            {
                PlaySound(0);
                if (level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
                {
                    switch (xplayUI.Kind)
                    {
                        case 0:
                            xplayUI.Kind = 3;
                            xplayUI.Index = 0;
                            break;
                        case 1:
                            xplayUI.Kind = 0;
                            if (ConstInstance.gameMode == GameMode.Campaign)
                                xplayUI.Index = 0;
                            else if (ConstInstance.gameMode == GameMode.Survival)
                                xplayUI.Index = 2;
                            else
                                xplayUI.Index = 1;
                            break;
                        case 3:
                            xplayUI.Kind = 1;
                            break;
                    }
                }
                else
                {
                    // On the sub page the grid is two rows of five. Up from row 0 (indices 0–4)
                    // goes to the back row, and up from row 1 subtracts 5; up from the back row
                    // lands on index 5.
                    if (xplayUI.Kind == 3)
                    {
                        xplayUI.Kind = 2;
                        xplayUI.Index = 5;
                    }
                    else if (xplayUI.Kind == 2)
                    {
                        if (xplayUI.Index >= 0 && xplayUI.Index < 5)
                        {
                            xplayUI.Kind = 3;
                            xplayUI.Index = 0;
                        }
                        else
                        {
                            xplayUI.Index = xplayUI.Index - 5;
                        }
                    }
                }

                // Before focusing the strip, the active state of each main-level button is
                // mirrored into xplayUI. UINext then places the cursor on the selected level for
                // kind 1.
                if (xplayUI.Kind == 1)
                    UICheckMainLevelBtn(1);

                UINext(xplayUI.Kind, xplayUI.Index);
            }
            else if (Utility.onDownArrow_check())
            {
                PlaySound(0);
                if (level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
                {
                    switch (xplayUI.Kind)
                    {
                        case 0:
                            xplayUI.Kind = 1;
                            break;
                        case 1:
                            xplayUI.Kind = 3;
                            xplayUI.Index = 0;
                            break;
                        case 3:
                            xplayUI.Kind = 0;
                            if (ConstInstance.gameMode == GameMode.Campaign)
                                xplayUI.Index = 0;
                            else if (ConstInstance.gameMode == GameMode.Survival)
                                xplayUI.Index = 2;
                            else
                                xplayUI.Index = 1;
                            break;
                    }
                }
                else
                {
                    // Down mirrors up. From the back row it goes to index 0, from row 1 (indices
                    // 5–9) to the back row, and from row 0 it adds 5, so index 3 becomes 8.
                    if (xplayUI.Kind == 3)
                    {
                        xplayUI.Kind = 2;
                        xplayUI.Index = 0;
                    }
                    else if (xplayUI.Kind == 2)
                    {
                        if (xplayUI.Index > 4 && xplayUI.Index <= 9)
                        {
                            xplayUI.Kind = 3;
                            xplayUI.Index = 0;
                        }
                        else
                        {
                            xplayUI.Index = xplayUI.Index + 5;
                        }
                    }
                }

                if (xplayUI.Kind == 1)
                    UICheckMainLevelBtn(1);

                UINext(xplayUI.Kind, xplayUI.Index);
            }

            // Left/right move between buttons in the back row. In the tab row they move the cursor
            // and switch to the tab it lands on. On the strip they move the cursor, store it as
            // the selection and scroll there smoothly.
            if (Utility.onLeftArrow_check())
            {
                if (xplayUI.Kind == 3)
                {
                    xplayUI.NextIndexShowEffectObject(false);
                }
                else if (level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
                {
                    switch (xplayUI.Kind)
                    {
                        case 0:
                            xplayUI.NextIndexShowEffectObject(false);
                            if (xplayUI.Index == 0)
                                OnButtonTab(0);
                            else if (xplayUI.Index == 2)
                                OnButtonTab(1);
                            else if (xplayUI.Index == 1)
                                OnButtonTab(2);
                            UICheckMainLevelBtn(1);
                            break;
                        case 1:
                            PlaySound(0);
                            xplayUI.NextIndexShowEffectObject(false);
                            mainLevelSelectIndex[(int) ConstInstance.gameMode] = xplayUI.Index;
                            FixedButtonPositionX(xplayUI.Index);
                            break;
                    }
                }
                else
                {
                    if (xplayUI.Kind == 2)
                    {
                        PlaySound(0);
                        // Horizontal moves wrap within a row. Left from column 0 (index 0 or 5)
                        // adds 4, and right from column 4 (index 4 or 9) subtracts 4.
                        if (xplayUI.Index == 0 || xplayUI.Index == 5)
                            xplayUI.Index = xplayUI.Index + 4;
                        else
                            xplayUI.Index = xplayUI.Index - 1;

                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                    }
                }
            }
            else if (Utility.onRightArrow_check())
            {
                if (xplayUI.Kind == 3)
                {
                    xplayUI.NextIndexShowEffectObject(true);
                }
                else if (level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
                {
                    switch (xplayUI.Kind)
                    {
                        case 0:
                            xplayUI.NextIndexShowEffectObject(true);
                            if (xplayUI.Index == 0)
                                OnButtonTab(0);
                            else if (xplayUI.Index == 2)
                                OnButtonTab(1);
                            else if (xplayUI.Index == 1)
                                OnButtonTab(2);
                            UICheckMainLevelBtn(1);
                            break;
                        case 1:
                            PlaySound(0);
                            xplayUI.NextIndexShowEffectObject(true);
                            mainLevelSelectIndex[(int) ConstInstance.gameMode] = xplayUI.Index;
                            FixedButtonPositionX(xplayUI.Index);
                            break;
                    }
                }
                else
                {
                    if (xplayUI.Kind == 2)
                    {
                        PlaySound(0);
                        if (xplayUI.Index == 4 || xplayUI.Index == 9)
                            xplayUI.Index = xplayUI.Index - 4;
                        else
                            xplayUI.Index = xplayUI.Index + 1;

                        xplayUI.SetShowEffectObject(xplayUI.Kind, xplayUI.Index);
                    }
                }
            }
        }

        // Pointer focus on the back or store buttons also moves the key cursor to the matching
        // kind-3 slot (back 0, banner 1, store 2), so the two focus systems agree.
        if (Utility.onButtonFocused_check(backButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
        {
            if (!object.Equals(xplayUI, null))
            {
                if (xplayUI.Index != 0 || xplayUI.Kind != 3)
                {
                    xplayUI.SetShowEffectObject(3, 0);
                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                    xplayUI.SetObjectMaxIndex(3);
                }
            }

            if (Utility.onButtonClicked_check(backButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
            {
                OnButtonQuit();
                return;
            }
        }
        else
        {
            if (Utility.onButtonFocused_check(storeButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
            {
                if (!object.Equals(xplayUI, null))
                {
                    if (xplayUI.Index != 2 || xplayUI.Kind != 3)
                    {
                        xplayUI.SetShowEffectObject(3, 2);
                        xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                        xplayUI.SetObjectMaxIndex(3);
                    }
                }

                if (Utility.onButtonClicked_check(storeButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    OnButtonStore();
                    return;
                }
            }

            if (Utility.onButtonFocused_check(storeBannerButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
            {
                if (!object.Equals(xplayUI, null))
                {
                    if (xplayUI.Index != 1 || xplayUI.Kind != 3)
                    {
                        xplayUI.SetShowEffectObject(3, 1);
                        xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                        xplayUI.SetObjectMaxIndex(3);
                    }
                }

                if (Utility.onButtonClicked_check(storeBannerButton, ConstParameter.COLOR_FOCUSED,
                    ConstParameter.COLOR_CLICKED))
                {
                    OnButtonStore();
                    return;
                }
            }
        }

        // Tabs are ignored while the strip moves, so a mode change cannot start mid-scroll.
        if (!(isDragging || isScrolling || isSmooth))
            for (var i = 0; i < UnityScript.Lang.Extensions.get_length(tabButtons); i++)
                if (Utility.onButtonFocused_check(tabButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
                {
                    if (!object.Equals(xplayUI, null))
                    {
                        if (xplayUI.Index != xplayTapFocusedList[i][0] || xplayUI.Kind != xplayTapFocusedList[i][1])
                        {
                            xplayUI.SetShowEffectObject(xplayTapFocusedList[i][1], xplayTapFocusedList[i][0]);
                            xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                            xplayUI.SetObjectMaxIndex(xplayTapFocusedList[i][1]);
                        }
                    }

                    if (Utility.onButtonClicked_check(tabButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                    {
                        OnButtonTab(i);
                        return;
                    }
                }

        // With no touches, tracking is cleared. Everything below needs at least one touch,
        // including the sub-page buttons.
        var touchCount = Input.touchCount;
        if (touchCount == 0)
        {
            Reset();
        }
        else
        {
            // Only the first touch is examined, because the loop breaks at i > 0. It is handled
            // only on the main page while no scroll is pending.
            if (!(isScrolling || isSmooth) && level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
                for (var i = 0; i < touchCount; i++)
                {
                    if (i > 0)
                    {
                        break;
                    }

                    touch = Input.GetTouch(i);

                    if (touchRect.Contains(touch.position))
                    {
                        // Adopts this touch's finger when none is tracked, or when it is the last
                        // touch and differs from the tracked finger.
                        if (lastFingerId == -1 || (i == touchCount - 1 && lastFingerId != touch.fingerId))
                            lastFingerId = touch.fingerId;

                        if (lastFingerId == touch.fingerId)
                        {
                            // While the finger holds still, time accumulates, and after
                            // MinmumButtonFocusTime (0.75 s) the press becomes a focus on the
                            // centred button. A press also moves the key cursor to the strip.
                            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                            {
                                if (!isDragging)
                                {
                                    lastdeltaTime += Mathf.Abs(Time.deltaTime);
                                    if (!(lastdeltaTime <= MinmumButtonFocusTime))
                                        isFocusing = true;

                                    if (!object.Equals(xplayUI, null))
                                        if (xplayUI.Kind != 1)
                                        {
                                            UICheckMainLevelBtn(1);
                                            UINext(1, 0);
                                            xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                                        }
                                }

                                lastPosition = touch.position;
                            }
                            else
                            {
                                // lastPosition stays at the press point until dragging starts, so
                                // the 8 px threshold is measured from where the finger went down,
                                // not from frame to frame.
                                lastdetaPosition = touch.position - lastPosition;

                                if (touch.phase == TouchPhase.Moved)
                                {
                                    if (!(isFocusing || isDragging))
                                        if (!(Mathf.Abs(lastdetaPosition.x) <= MinmumMoveDistance))
                                        {
                                            isDragging = true;
                                            lastPosition = touch.position;
                                        }
                                }

                                // While dragging, each frame's offset becomes ScrollingTotalShift,
                                // clamped by checkMoveBound. recalcButtonPositionX(false) applies
                                // it at once at the end of Update.
                                if (isDragging)
                                {
                                    lastPosition = touch.position;

                                    ScrollingTotalShift = lastdetaPosition.x * DragSpeed;
                                    checkMoveBound();

                                    lastFingerId = touch.fingerId;
                                    lastdeltaTime = 0;
                                    isScrolling = true;
                                    isSmooth = false;
                                }

                                // A quick release with no hold or drag is treated as a flick when
                                // its last offset exceeds FastMoveDistance (20 px scaled). The
                                // offset is applied and isDragging is set, so ReleaseKeyHandle
                                // snaps to a slot.
                                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                                {
                                    if (!(isFocusing || isDragging))
                                    {
                                        if (!(Mathf.Abs(lastdetaPosition.x) <= FastMoveDistance))
                                        {
                                            ScrollingTotalShift = lastdetaPosition.x * DragSpeed;
                                            checkMoveBound();
                                            isDragging = true;
                                        }
                                    }

                                    ReleaseKeyHandle();

                                    if (!object.Equals(xplayUI, null))
                                        UINext(1, 0);
                                }
                            }

                            break;
                        }
                    }
                    else if (lastFingerId == touch.fingerId)
                    {
                        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            ReleaseKeyHandle();
                            if (!object.Equals(xplayUI, null))
                                UINext(1, 0);
                        }
                    }
                }

            // With the strip at rest, a touch inside FocusButtonsRect highlights the centred level
            // once focusing has begun, and Utility.hasAnyKeyDown then opens it. A touch elsewhere
            // restores the level's normal colour.
            if (level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
            {
                if (!(isDragging || isScrolling || isSmooth))
                    if (FocusButtonsRect.Contains(touch.position))
                    {
                        if (isFocusing)
                        {
                            setButtonColor(mainLevelSelectIndex[(int) ConstInstance.gameMode], ConstParameter.COLOR_FOCUSED);

                            if (!object.Equals(xplayUI, null))
                            {
                                if (xplayUI.Index != 0 || xplayUI.Kind != 3)
                                {
                                    xplayUI.SetShowEffectObject(3, 0);
                                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                                    xplayUI.SetObjectMaxIndex(3);
                                }
                            }
                        }

                        if (Utility.hasAnyKeyDown())
                            OnButtonMainLevel();
                    }
                    else
                    {
                        setButtonColor(mainLevelSelectIndex[(int) ConstInstance.gameMode], ConstParameter.COLOR_NORMAL);
                    }
            }
            else
            {
                // On the sub page, flag [i][0] of SubLevelData is 1 for unlocked levels. Clicking
                // an unlocked level starts it; clicking a locked one starts the unlock purchase
                // and resets the frame colour. The first focused button ends Update.
                for (var i = 0;
                    i < UnityScript.Lang.Extensions.get_length(ConstInstance.SubLevelData[(int) ConstInstance.gameMode][
                        mainLevelSelectIndex[(int) ConstInstance.gameMode]]);
                    i++)
                {
                    if (ConstInstance.SubLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]][i][0] ==
                        1)
                    {
                        if (Utility.onButtonFocused_check(subLevelButtons[i], ConstParameter.COLOR_NORMAL,
                            ConstParameter.COLOR_FOCUSED))
                        {
                            if (!object.Equals(xplayUI, null))
                            {
                                if (xplayUI.Index != xplaySubFocusedList[i][0] || xplayUI.Kind != xplaySubFocusedList[i][1])
                                {
                                    xplayUI.SetShowEffectObject(xplaySubFocusedList[i][1], xplaySubFocusedList[i][0]);
                                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                                }
                            }

                            if (Utility.onButtonClicked_check(subLevelButtons[i], ConstParameter.COLOR_FOCUSED,
                                ConstParameter.COLOR_CLICKED))
                                OnButtonSubLevel(i);

                            return;
                        }
                    }
                    else
                    {
                        if (Utility.onButtonFocused_check(subLevelButtons[i], ConstParameter.COLOR_NORMAL,
                            ConstParameter.COLOR_FOCUSED))
                        {
                            if (!object.Equals(xplayUI, null))
                            {
                                if (xplayUI.Index != xplaySubFocusedList[i][0] || xplayUI.Kind != xplaySubFocusedList[i][1])
                                {
                                    xplayUI.SetShowEffectObject(xplaySubFocusedList[i][1], xplaySubFocusedList[i][0]);
                                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                                }
                            }

                            if (Utility.onButtonClicked_check(subLevelButtons[i], ConstParameter.COLOR_FOCUSED,
                                ConstParameter.COLOR_CLICKED))
                            {
                                StartCoroutine_Auto(OnButtonStageUnlock(false));
                                subLevelButtons[i].guiTexture.color = ConstParameter.COLOR_NORMAL;
                            }

                            return;
                        }
                    }
                }
            }
        }

        // Advances the pending shift: all at once while dragging, or eased over frames after a
        // snap.
        if (isScrolling)
            recalcButtonPositionX(isSmooth);
    }

    /// <summary>
    /// Tints every child GUITexture of main-level button index.
    /// </summary>
    public virtual void setButtonColor(int index, Color color)
    {
        setTextureColor(mainLevelButtons[index].transform, color);
    }

    public virtual void setTextureColor(Transform transform, Color color)
    {
        Transform child;

        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object obj = enumerator.Current;
            if (!(obj is Transform)) obj = RuntimeServices.Coerce(obj, typeof(Transform));
            child = (Transform) obj;

            if (child.guiTexture)
            {
                child.guiTexture.color = color;
                UnityRuntimeServices.Update(enumerator, child);
            }
        }
    }

    /// <summary>
    /// Clamps the pending shift so base_position_x stays within [DragBoundMin, DragBoundMax]. For
    /// example, with base -100, shift +300 and max 141, the shift becomes 241.
    /// </summary>
    public virtual void checkMoveBound()
    {
        if (ScrollingTotalShift > 0)
        {
            if (base_position_x[(int) ConstInstance.gameMode] + ScrollingTotalShift > DragBoundMax)
                ScrollingTotalShift = DragBoundMax - base_position_x[(int) ConstInstance.gameMode];
        }
        else
        {
            if (base_position_x[(int) ConstInstance.gameMode] + ScrollingTotalShift < DragBoundMin)
                ScrollingTotalShift = DragBoundMin - base_position_x[(int) ConstInstance.gameMode];
        }
    }

    /// <summary>
    /// Scales a child by its horizontal distance from the screen centre, computed as the X offset
    /// plus texCenterX scaled. At scale 1, ScaleRangeMax is 142 and ScaleRangeDynamic is 2: a
    /// distance of 100 gives 1.0, 143 gives Lerp(1, 0.6, 0.5) = 0.8, and 144 or more gives 0.6.
    /// </summary>
    public virtual void CaleScale(Transform child)
    {
        var adjustGUIOnScreenScript = (AdjustGUIOnScreenScript) child.GetComponent(typeof(AdjustGUIOnScreenScript));

        var distanceToCenter = Mathf.Abs(child.guiTexture.pixelInset.x + child.guiTexture.pixelInset.width / 2 -
                                              (ScreenParameter.getCurrentOffsetX() +
                                               adjustGUIOnScreenScript.texCenterX * ScreenParameter.getCurrentScaleX()));

        var rate = 0f;
        if (distanceToCenter >= ScaleRangeMax)
            rate = distanceToCenter >= ScaleRangeMax + ScaleRangeDynamic
                ? groupMinScaleRate
                : Mathf.Lerp(groupMaxScaleRate, groupMinScaleRate, (distanceToCenter - ScaleRangeMax) / ScaleRangeDynamic);
        else
            rate = groupMaxScaleRate;

        adjustGUIOnScreenScript.setScale(rate);
    }

    /// <summary>
    /// Keeps resetFocus true, so FocusButtonsRect is retaken from slot 0.
    /// </summary>
    public virtual void setButtonProfile(bool calcPosition)
    {
        setButtonProfile(calcPosition, true);
    }

    /// <summary>
    /// For each slot, this hides slots beyond the mode's level count, optionally spaces children i
    /// slots to the right, rescales them and loads textures. MainLevelData 1 means unlocked:
    /// enabled stage texture, no status bar and no star badge. Otherwise it uses the disabled
    /// texture plus a star or lock bar, and a star badge except in Survival.
    /// </summary>
    public virtual void setButtonProfile(bool calcPosition, bool resetFocus)
    {
        for (var i = 0; i < UnityScript.Lang.Extensions.get_length(mainLevelButtons); i++)
        {
            mainLevelButtons[i].gameObject.SetActiveRecursively(i < UnityScript.Lang.Extensions.get_length(ConstInstance.MainLevelData[
                (int) ConstInstance.gameMode]));

            Transform child;
            var transform = mainLevelButtons[i].transform;

            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);

            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is Transform)) obj = RuntimeServices.Coerce(obj, typeof(Transform));
                child = (Transform) obj;

                if (child.guiTexture)
                {
                    if (calcPosition)
                    {
                        float x;
                        Rect inset;

                        // Offset from the prefab position: slot 3 at scale 1 moves 3 × 284 = 852
                        // px right. This is done only once, in Start, because repeating it would
                        // add the offset again.
                        x = child.guiTexture.pixelInset.x + (groupWidth + groupOffset) * i;
                        inset = child.guiTexture.pixelInset;
                        inset.x = x;
                        child.guiTexture.pixelInset = inset;
                        UnityRuntimeServices.Update(enumerator, child);
                    }

                    if (i < UnityScript.Lang.Extensions.get_length(ConstInstance.MainLevelData[(int) ConstInstance.gameMode]))
                    {
                        CaleScale(child);
                        UnityRuntimeServices.Update(enumerator, child);

                        if (child.name == "GameStageTexture")
                        {
                            // Slot 0's stage texture is centred only while base_position_x is 0.
                            // That holds in Start, and in setTabItem after the old offset has been
                            // undone.
                            if (resetFocus && i == 0)
                            {
                                FocusButtonsRect = child.guiTexture.pixelInset;
                                UnityRuntimeServices.Update(enumerator, child);
                            }

                            child.guiTexture.texture = (Texture2D) Resources.Load("GUI/btn_stage_" +
                                                                                  (ConstInstance.MainLevelData[(int) ConstInstance.gameMode][i] !=
                                                                                   1
                                                                                      ? MainLevelDisableTexture[
                                                                                      (int) ConstInstance.gameMode][i]
                                                                                      : MainLevelEnableTexture[
                                                                                      (int) ConstInstance.gameMode][i]),
                                typeof(Texture2D));
                            UnityRuntimeServices.Update(enumerator, child);
                        }
                        else if (child.name == "StatusBar")
                        {
                            if (ConstInstance.MainLevelData[(int) ConstInstance.gameMode][i] == 1)
                            {
                                child.guiTexture.enabled = false;
                                UnityRuntimeServices.Update(enumerator, child);
                            }
                            else
                            {
                                child.guiTexture.enabled = true;
                                UnityRuntimeServices.Update(enumerator, child);

                                child.guiTexture.texture =
                                    (Texture2D)
                                    Resources.Load("GUI/btn_stage_" + (ConstInstance.gameMode != GameMode.Survival
                                                        ? MainLevelStarBarTexture
                                                        : MainLevelLockBarTexture),
                                        typeof(Texture2D));
                                UnityRuntimeServices.Update(enumerator, child);
                            }
                        }
                        else if (child.name == "StarNum")
                        {
                            if (ConstInstance.MainLevelData[(int) ConstInstance.gameMode][i] == 1 ||
                                ConstInstance.gameMode == GameMode.Survival)
                            {
                                child.guiTexture.enabled = false;
                                UnityRuntimeServices.Update(enumerator, child);
                            }
                            else
                            {
                                child.guiTexture.enabled = true;
                                UnityRuntimeServices.Update(enumerator, child);

                                child.guiTexture.texture =
                                    (Texture2D)
                                    Resources.Load("GUI/btn_stage_" + MainLevelStarTexture[(int) ConstInstance.gameMode][i],
                                        typeof(Texture2D));
                                UnityRuntimeServices.Update(enumerator, child);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies ScrollingCurrentShift to every child of the mode's active buttons and to
    /// base_position_x. Smooth mode moves Lerp(0, remaining, 25 × fixedDeltaTime) per frame; with a
    /// 0.02 s fixed step t is 0.5, so 32 px goes 16, 8, 4 and so on, and any remainder under 0.1 px
    /// is taken whole. Scrolling state resets once the remainder reaches zero, or at once when not
    /// smooth.
    /// </summary>
    public virtual void recalcButtonPositionX(bool smoothMove)
    {
        if (smoothMove)
        {
            if (ScrollingTotalShift > 0)
            {
                if (ScrollingTotalShift < 0.1f)
                    ScrollingCurrentShift = ScrollingTotalShift;
                else
                    ScrollingCurrentShift = Mathf.Lerp(0, ScrollingTotalShift, 25 * Time.fixedDeltaTime);
            }
            else
            {
                if (ScrollingTotalShift > -0.1f)
                    ScrollingCurrentShift = ScrollingTotalShift;
                else
                    ScrollingCurrentShift = -Mathf.Lerp(0, Mathf.Abs(ScrollingTotalShift), 25 * Time.fixedDeltaTime);
            }
        }
        else
        {
            ScrollingCurrentShift = ScrollingTotalShift;
        }

        for (var i = 0; i < UnityScript.Lang.Extensions.get_length(ConstInstance.MainLevelData[(int) ConstInstance.gameMode]); i++)
        {
            Transform child;
            var transform = mainLevelButtons[i].transform;

            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is Transform)) obj = RuntimeServices.Coerce(obj, typeof(Transform));
                child = (Transform) obj;

                if (child.guiTexture)
                {
                    float x;
                    Rect inset;

                    x = child.guiTexture.pixelInset.x + ScrollingCurrentShift;
                    inset = child.guiTexture.pixelInset;
                    inset.x = x;
                    child.guiTexture.pixelInset = inset;
                    UnityRuntimeServices.Update(enumerator, child);

                    CaleScale(child);
                    UnityRuntimeServices.Update(enumerator, child);
                }
            }
        }

        // Keeps the per-mode offset in step with the pixels actually moved, so
        // FixedButtonPositionX can derive the slot from it.
        base_position_x[(int) ConstInstance.gameMode] = base_position_x[(int) ConstInstance.gameMode] + ScrollingCurrentShift;

        if (smoothMove)
        {
            if (ScrollingTotalShift > 0)
            {
                ScrollingTotalShift -= ScrollingCurrentShift;
                if (ScrollingTotalShift <= 0)
                    resetScrollingStatus();
            }
            else
            {
                ScrollingTotalShift -= ScrollingCurrentShift;
                if (ScrollingTotalShift >= 0)
                    resetScrollingStatus();
            }
        }
        else
        {
            resetScrollingStatus();
        }
    }

    /// <summary>
    /// Ends any pending scroll; this clears both flags, so isSmooth and the remaining shift are
    /// gone as well.
    /// </summary>
    public virtual void resetScrollingStatus()
    {
        isScrolling = false;
        isSmooth = false;
        ScrollingTotalShift = 0;
    }

    /// <summary>
    /// Snaps to the nearest slot. At scale 1, a base of -600 gives round(-600 / 284) = -2, so the
    /// selection is 2 and the shift is -568 + 600 = +32, eased in. Abs turns the negative slot
    /// offset into the level index.
    /// </summary>
    public virtual void FixedButtonPositionX()
    {
        var index = (int) Mathf.Round(base_position_x[(int) ConstInstance.gameMode] / (groupWidth + groupOffset));
        mainLevelSelectIndex[(int) ConstInstance.gameMode] = Mathf.Abs(index);

        ScrollingTotalShift = (index) * (groupWidth + groupOffset) - base_position_x[(int) ConstInstance.gameMode];
        isScrolling = true;
        isSmooth = true;

        setStageInfo();
    }

    /// <summary>
    /// Scrolls smoothly so that slot index is centred: the target base is -index × slot width.
    /// </summary>
    public virtual void FixedButtonPositionX(int index)
    {
        ScrollingTotalShift = (-index) * (groupWidth + groupOffset) - base_position_x[(int) ConstInstance.gameMode];
        isScrolling = true;
        isSmooth = true;

        setStageInfo();
    }

    /// <summary>
    /// Shows the name and description of the selected level; description entry 0 is used when the
    /// level is unlocked and entry 1 otherwise. en_US text is wrapped at chars_per_Line, while
    /// other locales load the entries as texture paths.
    /// </summary>
    public virtual void setStageInfo()
    {
        if (ConstInstance.buildLocal == Local.en_US)
        {
            stageName.text = LevelData.Stage_Name[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]];
            stageNameShadow.text = LevelData.Stage_Name[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]];
        }
        else
        {
            stageNameTexture.texture =
                (Texture2D)
                Resources.Load(LevelData.Stage_Name_Texture[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]],
                    typeof(Texture2D));
        }

        var description = (string) null;
        if (ConstInstance.buildLocal == Local.en_US)
        {
            var array = LevelData.Stage_Description[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]];
            var index =
                ConstInstance.MainLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]] == 1 ? 0 : 1;
            description = Utility.lineWrap(array[index], chars_per_Line, true);
        }
        else
        {
            var array = LevelData.Stage_Description_Texture[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]];
            var index =
                ConstInstance.MainLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]] == 1 ? 0 : 1;
            description = array[index];
        }

        if (ConstInstance.buildLocal == Local.en_US)
        {
            stageDescription.text = description;
            stageDescriptionShadow.text = description;
        }
        else
        {
            stageDescriptionTexture.texture = (Texture2D) Resources.Load(description, typeof(Texture2D));
        }
    }

    /// <summary>
    /// Must run after SubLevelObject is activated. Groups past the selected level's sub-level count
    /// are hidden, and the rest are refreshed.
    /// </summary>
    public virtual void setSubMenu()
    {
        for (var i = 0; i < MaxSubLevelTotalCount; i++)
        {
            if (
                i <
                UnityScript.Lang.Extensions.get_length(ConstInstance.SubLevelData[(int) ConstInstance.gameMode][
                    mainLevelSelectIndex[(int) ConstInstance.gameMode]]))
                updateSubMenuItem(i);
            else
                subLevelGroups[i].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// SubLevelData[mode][main][index] holds [0], an unlocked flag, and [1], a star count. The lock
    /// icon shows when [0] is 0, and star k shows when the count exceeds k - 1, so 2 stars shows
    /// LevelStar1 and LevelStar2.
    /// </summary>
    public virtual void updateSubMenuItem(int index)
    {
        Transform child;
        var transform = subLevelGroups[index].transform;

        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object obj = enumerator.Current;
            if (!(obj is Transform)) obj = RuntimeServices.Coerce(obj, typeof(Transform));
            child = (Transform) obj;

            if (child.guiTexture)
            {
                if (child.name == "LevelLock")
                {
                    child.guiTexture.enabled =
                        ConstInstance.SubLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]][index][
                            0] == 0;
                    UnityRuntimeServices.Update(enumerator, child);
                }
                else if (child.name == "LevelStar1")
                {
                    child.guiTexture.enabled =
                        ConstInstance.SubLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]][index][
                            1] > 0;
                    UnityRuntimeServices.Update(enumerator, child);
                }
                else if (child.name == "LevelStar2")
                {
                    child.guiTexture.enabled =
                        ConstInstance.SubLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]][index][
                            1] > 1;
                    UnityRuntimeServices.Update(enumerator, child);
                }
                else if (child.name == "LevelStar3")
                {
                    child.guiTexture.enabled =
                        ConstInstance.SubLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]][index][
                            1] > 2;
                    UnityRuntimeServices.Update(enumerator, child);
                }
            }
            else if (child.guiText && child.name == "LevelName")
            {
                child.guiText.enabled =
                    (ConstInstance.SubLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]][index][0] ==
                     0
                        ? false
                        : true);
                UnityRuntimeServices.Update(enumerator, child);
            }
        }
    }

    /// <summary>
    /// Instantiates ten "Prefab/SubLevelGroup" copies under SubLevelObject and offsets each child
    /// to its grid cell: column i % 5 to the right, row i / 5 downward. For example, i = 7 at scale
    /// 1 is column 2 (+368 px) and row 1 (-200 px), labelled "8".
    /// </summary>
    public virtual void InitSubMenu()
    {
        subLevelGroups = new GameObject[MaxSubLevelTotalCount];
        subLevelButtons = new CustomButton[MaxSubLevelTotalCount];
        for (var i = 0; i < MaxSubLevelTotalCount; i++)
        {
            subLevelGroups[i] = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefab/SubLevelGroup"));
            subLevelGroups[i].name = "subLevelGroup" + i;
            subLevelGroups[i].transform.parent = SubLevelObject.transform;

            Transform child;
            var transform = subLevelGroups[i].transform;

            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is Transform)) obj = RuntimeServices.Coerce(obj, typeof(Transform));
                child = (Transform) obj;

                float x;
                Rect inset;

                float offsetTextX;
                Vector2 offsetPosition;

                if (child.guiTexture)
                {
                    x = child.guiTexture.pixelInset.x + subLevelButtonOffset.x * (i % MaxSubLevelRowCount) + subLevelButtonStartPos.x;
                    inset = child.guiTexture.pixelInset;
                    inset.x = x;
                    child.guiTexture.pixelInset = inset;
                    UnityRuntimeServices.Update(enumerator, child);

                    var textureY = child.guiTexture.pixelInset.y - subLevelButtonOffset.y * (i / MaxSubLevelRowCount) +
                                   subLevelButtonStartPos.y;
                    var insetY = child.guiTexture.pixelInset;
                    insetY.y = textureY;
                    child.guiTexture.pixelInset = insetY;
                    UnityRuntimeServices.Update(enumerator, child);

                    if (child.name == "LevelFrame")
                    {
                        // The LevelFrame texture is the group's clickable area.
                        subLevelButtons[i] = new CustomButton(child.guiTexture);
                        UnityRuntimeServices.Update(enumerator, child);
                    }
                }
                else if (child.guiText)
                {
                    offsetTextX = child.guiText.pixelOffset.x + subLevelButtonOffset.x * (i % MaxSubLevelRowCount) + subLevelButtonStartPos.x;
                    offsetPosition = child.guiText.pixelOffset;
                    offsetPosition.x = offsetTextX;
                    child.guiText.pixelOffset = offsetPosition;
                    UnityRuntimeServices.Update(enumerator, child);

                    var offsetTextY = child.guiText.pixelOffset.y - subLevelButtonOffset.y * (i / MaxSubLevelRowCount) +
                                      subLevelButtonStartPos.y;
                    var offsetPositionY = child.guiText.pixelOffset;
                    offsetPositionY.y = offsetTextY;
                    child.guiText.pixelOffset = offsetPositionY;
                    UnityRuntimeServices.Update(enumerator, child);

                    child.guiText.text = string.Empty + (i + 1);
                    UnityRuntimeServices.Update(enumerator, child);
                }
            }
        }
    }

    /// <summary>
    /// Pausing hides the ad and unpausing shows it. Unpausing also re-registers the cursor targets.
    /// </summary>
    public virtual void setPause(bool pause)
    {
        isPause = pause;
        showAD(!pause);

        if (Debug.isDebugBuild)
            Debug.Log(" setPause() - pause : " + pause);

        if (!isPause)
            InitXPlayUI();
    }

    /// <summary>
    /// The buttons are shared across modes, so the old mode's offset is first undone at once, which
    /// leaves its base_position_x at 0. Only then is the mode switched, the textures reloaded, and
    /// the strip scrolled to the new mode's saved selection.
    /// </summary>
    public virtual void setTabItem(int index)
    {
        if (tabIndex == index)
            return;

        ScrollingTotalShift = -base_position_x[(int) ConstInstance.gameMode];
        ReleaseKeyHandle();

        tabIndex = index;
        ConstInstance.gameMode = (GameMode) index;

        for (var i = 0; i < UnityScript.Lang.Extensions.get_length(tabTextures); i++)
            tabTextures[i].texture = i != (int) ConstInstance.gameMode ? tabImages[i * 2 + 1] : tabImages[i * 2];

        setButtonProfile(false);

        // Lets the last slot reach the centre plus just under half a slot. With 8 levels at scale
        // 1 this is -(284 × 7 + 142 - 1) = -2129.
        DragBoundMin = -((groupWidth + groupOffset) *
                         (UnityScript.Lang.Extensions.get_length(ConstInstance.MainLevelData[(int) ConstInstance.gameMode]) - 1) +
                         (groupWidth + groupOffset) / 2 - 1);

        FixedButtonPositionX(mainLevelSelectIndex[(int) ConstInstance.gameMode]);
    }

    /// <summary>
    /// Registers focus targets by kind and index: tabs in kind 0 (tab 1 at index 2, tab 2 at index
    /// 1), main buttons in kind 1, sub-level groups in kind 2, and the back button plus one store
    /// control in kind 3. The store control's enable argument is false in beta builds, and the
    /// cursor starts on the current mode's tab.
    /// </summary>
    public virtual void InitXPlayUI()
    {
        if (!object.Equals(xplayUI, null))
        {
            int i = 0;
            xplayUI.Init();

            xplayUI.Add(tabTextures[0].gameObject, 0, 0);
            xplayUI.Add(tabTextures[1].gameObject, 0, 2);
            xplayUI.Add(tabTextures[2].gameObject, 0, 1);

            for (i = 0; i < UnityScript.Lang.Extensions.get_length(mainLevelButtons); i++)
                xplayUI.Add(mainLevelButtons[i], 1, 0 + i);

            for (i = 0; i < UnityScript.Lang.Extensions.get_length(subLevelGroups); i++)
                xplayUI.Add(subLevelGroups[i], 2, 0 + i);

            xplayUI.Add(backTexture.gameObject, 3, 0);
            if (ConstInstance.buildLocal == Local.ko_KR)
            {
                xplayUI.Add(storeBannerTexture.gameObject, 3, 1, !ConstInstance.isBetaVersion);
            }
            else
            {
                xplayUI.Add(storeTexture.gameObject, 3, 2, !ConstInstance.isBetaVersion);
            }

            xplayUI.SetObjectMaxKind();
            xplayUI.SetObjectMaxIndex(0);

            if (ConstInstance.gameMode == GameMode.Campaign)
                xplayUI.Index = 0;
            else if (ConstInstance.gameMode == GameMode.Survival)
                xplayUI.Index = 2;
            else
                xplayUI.Index = 1;

            xplayUI.SetShowEffectObject(0, xplayUI.Index);
        }
    }

    /// <summary>
    /// For kind 1 the cursor always lands on the current selection, and idx_ is ignored.
    /// </summary>
    public virtual void UINext(int kind_, int idx_)
    {
        if (!object.Equals(xplayUI, null))
        {
            if (kind_ == 1)
                xplayUI.SetShowEffectObject(kind_, mainLevelSelectIndex[(int) ConstInstance.gameMode]);
            else
                xplayUI.SetShowEffectObject(kind_, idx_);

            xplayUI.SetObjectMaxIndex(kind_);
        }
    }

    /// <summary>
    /// Passes each main-level button's active state to xplayUI for the given kind.
    /// </summary>
    public virtual void UICheckMainLevelBtn(int kind_)
    {
        if (!object.Equals(xplayUI, null))
        {
            for (var i = 0; i < mainLevelButtons.Length; i++)
                xplayUI.ChangeObjectEnable(kind_, i, mainLevelButtons[i].active);
        }
    }

    public virtual void OnButtonTab(int i)
    {
        PlaySound(0);
        setTabItem(i);
    }

    /// <summary>
    /// Leaving from the main page pauses and releases the cursor before the scene change. Returning
    /// from the sub page refocuses the strip.
    /// </summary>
    public virtual void OnButtonQuit()
    {
        PlaySound(1);
        if (!object.Equals(xplayUI, null) && level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
        {
            isPause = true;
            xplayUI.Release();
        }

        handleBack();

        if (!object.Equals(xplayUI, null))
            if (level_status == STATUS_LEVEL_SELECT_MAIN_PAGE)
                UINext(1, 0);
    }

    /// <summary>
    /// VersionLevelCheck can veto the selection, and locked levels (MainLevelData 0) start the
    /// unlock purchase. Campaign opens the sub-level page. Other modes save the selection, reset
    /// the sub-level index, and load "StoreMenu" for Survival or the level's scene from
    /// mainLevelName.
    /// </summary>
    public virtual void OnButtonMainLevel()
    {
        if (ConstInstance.VersionLevelCheck(mainLevelSelectIndex[(int) ConstInstance.gameMode]) == false)
            return;

        if (ConstInstance.MainLevelData[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]] == 0)
        {
            StartCoroutine_Auto(OnButtonStageUnlock(true));
        }
        else
        {
            PlaySound(0);
            setButtonColor(mainLevelSelectIndex[(int) ConstInstance.gameMode], ConstParameter.COLOR_NORMAL);

            if (Debug.isDebugBuild)
                Debug.Log("Clicked Button Index = " + mainLevelSelectIndex[(int) ConstInstance.gameMode]);

            if (ConstInstance.gameMode != GameMode.Campaign)
            {
                isPause = true;
                if (!object.Equals(xplayUI, null))
                    xplayUI.Release();

                ConstInstance.mainLevelSelectIndex[(int) ConstInstance.gameMode] = mainLevelSelectIndex[(int) ConstInstance.gameMode];
                ConstInstance.subLevelSelectIndex = 0;
                showAD(false);

                if (ConstInstance.gameMode == GameMode.Survival)
                {
                    ConstInstance.openStorefromGame = false;
                    LevelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
                }
                else
                {
                    LevelLoadFade.FadeAndLoadLevel(
                        ConstInstance.mainLevelName[(int) ConstInstance.gameMode][
                            ConstInstance.mainLevelSelectIndex[(int) ConstInstance.gameMode]], 0.5f);
                }
            }
            else
            {
                // The page is activated before setSubMenu runs, so the hiding of unused groups is
                // not undone.
                level_status = STATUS_LEVEL_SELECT_SUB_PAGE;
                MainLevelObject.SetActiveRecursively(false);
                SubLevelObject.SetActiveRecursively(true);
                setSubMenu();
                if (!object.Equals(xplayUI, null))
                    if (level_status == STATUS_LEVEL_SELECT_SUB_PAGE)
                        if (ConstInstance.gameMode == GameMode.Campaign)
                            UINext(2, 0);
            }
        }
    }

    /// <summary>
    /// Saves the chosen main and sub level to ConstInstance. It then either shows the teaching
    /// page, when that page exists and hasTeaching is 0, handing it this object, or fades to
    /// "StoreMenu".
    /// </summary>
    public virtual void OnButtonSubLevel(int i)
    {
        PlaySound(0);
        isPause = true;
        if (!object.Equals(xplayUI, null))
            xplayUI.Release();

        ConstInstance.subLevelSelectIndex = i;
        ConstInstance.mainLevelSelectIndex[(int) ConstInstance.gameMode] = mainLevelSelectIndex[(int) ConstInstance.gameMode];
        showAD(false);

        ConstInstance.openStorefromGame = false;

        if (teachingPage && ConstInstance.hasTeaching == 0)
        {
            teachingPage.setDisplayData(gameObject);
            teachingPage.showPage(true);
            return;
        }

        LevelLoadFade.FadeAndLoadLevel("StoreMenu", 0.5f);
    }

    /// <summary>
    /// Pauses input, releases the cursor and hides the ad before recording iapDefaultIdx 5 and the
    /// current scene name in ConstInstance and fading to "ProductStore".
    /// </summary>
    public virtual void OnButtonStore()
    {
        PlaySound(0);
        isPause = true;
        if (!object.Equals(xplayUI, null))
            xplayUI.Release();
        showAD(false);

        ConstInstance.iapDefaultIdx = 5;
        ConstInstance.beforeSceneName = Application.loadedLevelName;
        LevelLoadFade.FadeAndLoadLevel("ProductStore", 0.5f);
    }

    /// <summary>
    /// Acts only when one of the FENC purchase flags is set; otherwise the coroutine ends without
    /// doing anything. It pauses input and buys the item mapped from the current mode and main
    /// selection, which is the same item for every sub-level of that stage. On success it applies
    /// the item and refreshes either the main strip, without moving FocusButtonsRect, or the sub
    /// grid.
    /// </summary>
    public virtual IEnumerator OnButtonStageUnlock(bool isMainLevel)
    {
        if (ConstInstance.useFENC_CMIAP || ConstInstance.useFENC_MMIAP || ConstInstance.useFENC_CTIAP)
        {
            PlaySound(0);
            isPause = true;

            var itemIdx = IAPData.Stage2ItemIndex[(int) ConstInstance.gameMode][mainLevelSelectIndex[(int) ConstInstance.gameMode]];
            // Waits for the purchase coroutine on the IAPData instance to finish before reading
            // its result.
            yield return IAPData.instance.StartCoroutine_Auto(IAPData.instance.doItemPurchase(itemIdx));
            if (Debug.isDebugBuild)
                Debug.Log("GameLevelSelect OnButtonStageUnlock, isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());

            if (IAPData.instance.isPurchaseSucceeded())
            {
                IAPData.instance.PurchaseWork(itemIdx);
                ReleaseKeyHandle();
                if (isMainLevel)
                    setButtonProfile(false, false);
                else
                    setSubMenu();
            }

            // Input resumes whether or not the purchase succeeded.
            isPause = false;
        }
    }

    public virtual void Main()
    {
    }
}
