/*
 * Displays an unlock notice over a result page. setDisplayData hides the calling result page and
 * fills in a stage thumbnail plus the mode and stage names. showPage registers the quit button
 * with the xplayUI navigation, and Update watches the back key, the X button and pointer input for
 * quitting. OnButtonQuit releases the navigation, hides this page, re-shows the stored result page
 * and asks it to check for further unlock popups. setDisplayData must run before a quit, because
 * it records which result handler to restore.
 */
using UnityEngine;
using System;
using Paladin.GUI;
using Paladin.LanguageLib;
using Paladin.Util;

[System.Serializable]
public class GameUnlockHandler : MonoBehaviour
{
    public GUITexture texture_thumb;

    public GUIText text_GameMode;
    public GUIText text_StageName;

    public GUITexture texture_GameMode;
    public GUITexture texture_StageName;

    public GUITexture quitTexture;

    CustomButton quitButton;

    protected XperiaPlayInput xplayInput;
    protected XperiaPlayUI xplayUI;

    InputControl playSoundScript;

    /// <summary>
    /// Set by setDisplayData and read by OnButtonQuit; prePageOption decides which result handler
    /// type prePageHandler holds and is cast to.
    /// </summary>
    OptionMode prePageOption;
    object prePageHandler;
    public virtual void Awake()
    {
        quitButton = new CustomButton(quitTexture);

        xplayInput = ConstInstance.GetXPlayInputObject();
        xplayUI = ConstInstance.GetXPlayUIObject();
    }

    public virtual void Start()
    {
        GameObject playerObj = GameObject.FindWithTag("Player");
        // Sound playback uses the InputControl found under the Player-tagged object; PlaySound
        // does nothing when none was found.
        playSoundScript = (InputControl)playerObj.GetComponentInChildren(typeof(InputControl));

        if (playSoundScript == null && Debug.isDebugBuild)
            Debug.Log(" InputControl is Empty!!");
    }

    public virtual void PlaySound(int idx)
    {
        if (playSoundScript != null)
            playSoundScript.PlayOtherSound(idx);
    }

    public virtual void setDisplayData(GameObject gameObject, OptionMode mode, int gameMode, int stage)
    {
        prePageOption = mode;

        // The result page is hidden while this page is shown, and OnButtonQuit later re-shows it
        // through the same handler. Other modes store no handler, so quitting restores no page.
        switch (prePageOption)
        {
            case OptionMode.GamePage:
                prePageHandler = (GameResultHandler)gameObject.GetComponent(typeof(GameResultHandler));
                ((GameResultHandler)prePageHandler).showGameResult(false, true);
                break;
            case OptionMode.SmallGamePage1:
                prePageHandler = (SmallGameResultHandler)gameObject.GetComponent(typeof(SmallGameResultHandler));
                ((SmallGameResultHandler)prePageHandler).showGameResult(false, true);
                break;
            case OptionMode.SmallGamePage2:
                prePageHandler = (SmallGameResultHandler2)gameObject.GetComponent(typeof(SmallGameResultHandler2));
                ((SmallGameResultHandler2)prePageHandler).showGameResult(false, true);
                break;
            default:
                break;
        }

        texture_thumb.texture = (Texture2D)Resources.Load("GUI/btn_stage_" + GameLevelSelect.MainLevelEnableTexture[gameMode][stage], typeof(Texture2D));

        // English builds show the names as text, and every other locale shows them as images, so
        // exactly one pair is enabled.
        text_GameMode.enabled = (ConstInstance.buildLocal == Local.en_US);
        text_StageName.enabled = (ConstInstance.buildLocal == Local.en_US);

        texture_GameMode.enabled = (ConstInstance.buildLocal != Local.en_US);
        texture_StageName.enabled = (ConstInstance.buildLocal != Local.en_US);

        if (ConstInstance.buildLocal == Local.en_US)
        {
            text_GameMode.text = LevelData.GameMode_Name[gameMode];
            text_StageName.text = LevelData.Stage_Name[gameMode][stage];
        }
        else
        {
            texture_GameMode.texture = (Texture2D)Resources.Load(LevelData.GameMode_Name_Texture[gameMode], typeof(Texture2D));
            texture_StageName.texture = (Texture2D)Resources.Load(LevelData.Stage_Name_Texture[gameMode][stage], typeof(Texture2D));
        }
    }

    public virtual void showPage(bool isShow)
    {
        // Only showing sets up navigation: the quit button's colour is reset, xplayUI is
        // reinitialised and the quit button's object is registered with it. Hiding just
        // deactivates the hierarchy.
        bool isInit = true;
        this.gameObject.SetActiveRecursively(isShow);

        if (isShow == isInit)
        {
            if (xplayUI != null)
            {
                quitTexture.color = ConstParameter.COLOR_NORMAL;
                
                xplayUI.Init();
                xplayUI.Add(quitTexture.gameObject, 0, 0);
                xplayUI.SetObjectMaxKind();
                xplayUI.SetObjectMaxIndex(0);
                xplayUI.SetShowEffectObject(0, 0);
            }
        }
    }

    public virtual void Update()
    {

        // The back key quits at once; returning skips the rest of the frame so no further input is
        // handled after the page is hidden.
        if (Utility.onBack_check())
        {
            OnButtonQuit();
            return;
        }

        // Without xplayInput the keyboard state is passed to ShowEffect as on.
        bool isKeyboardOn = true;

        if (xplayInput != null)
            isKeyboardOn = xplayInput.GetKeyboardState();

        if (xplayUI != null)
        {
            xplayUI.ShowEffect(isKeyboardOn);

            if (Utility.onXBtn_check())
            {
                // Index 0 is the entry that showPage registers for the quit button.
                if (xplayUI.Index == 0)
                {
                    OnButtonQuit();
                }
            }
        }

        if ((Utility.onButtonFocused_check(quitButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)))
        {
            if (xplayUI != null)
            {
                // Pointer focus moves the xplayUI selection back to the quit button when it was
                // elsewhere, so both input paths agree.
                if (xplayUI.Index != 0)
                {
                    xplayUI.SetShowEffectObject(0, 0);
                    xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;
                    xplayUI.SetObjectMaxIndex(0);
                }
            }

            if ((Utility.onButtonClicked_check(quitButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)))
            {
                OnButtonQuit();
                return;
            }
        }
    }

    public virtual void OnButtonQuit()
    {
        // Navigation is released and the button colour reset before hiding, so a later showPage
        // starts from a normal state. The stored result page is then re-shown and checked for
        // further unlocks.
        PlaySound(1);

        if (xplayUI != null) xplayUI.Release();
        quitButton.reset(ConstParameter.COLOR_NORMAL);
        showPage(false);
        switch (prePageOption)
        {
            case OptionMode.GamePage:
                ((GameResultHandler)prePageHandler).showGameResult(true, true);
                ((GameResultHandler)prePageHandler).checkUnlockPopUp();
                break;
            case OptionMode.SmallGamePage1:
                ((SmallGameResultHandler)prePageHandler).showGameResult(true, true);
                ((SmallGameResultHandler)prePageHandler).checkUnlockPopUp();
                break;
            case OptionMode.SmallGamePage2:
                ((SmallGameResultHandler2)prePageHandler).showGameResult(true, true);
                ((SmallGameResultHandler2)prePageHandler).checkUnlockPopUp();
                break;
            default:
                break;
        }
    }

    public virtual void Main()
    {

    }

}
