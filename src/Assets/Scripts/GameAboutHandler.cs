/*
 * Controls an about page that hands control back to the main menu on Back, on its first button, or
 * on a touch that starts outside the gameBG rectangle. setDisplayData must supply the
 * MainMenuHandler first, because PlaySound and showPrePage call into it. Each Update checks Back
 * first, then the page buttons while no drag is held, and then follows the first touch. A touch
 * that begins outside dragSection is held, and the page closes when that touch ends or is
 * cancelled.
 */
using UnityEngine;
using Paladin.Util;
using Paladin.GUI;

[System.Serializable]
public class GameAboutHandler : MonoBehaviour 
{
    public GUITexture gameBG;
    public GUITexture[] buttonTextures;
    private CustomButton[] pageButtons;

    /// <summary>
    /// Set only by setDisplayData; it holds the MainMenuHandler found on the given object, or null
    /// if that object has none.
    /// </summary>
    private object prePageHandler;
    private float dragX_Min = 24.0f;
    private bool isDraging;
    /// <summary>
    /// -1 means that no touch is held; Reset returns to this state whenever no fingers are down.
    /// </summary>
    private int lastFingerId = -1;

    private Rect dragSection;

    public GameAboutHandler()
    {
        // Default array with one slot; Awake builds one CustomButton per slot, and the slot at
        // index 0 acts as the quit button.
        buttonTextures = new GUITexture[1];
    }

    virtual public void Awake() {
        pageButtons = new CustomButton[buttonTextures.Length];
        for(int idx=0; idx< pageButtons.Length; idx++)
            pageButtons[idx] = new CustomButton(buttonTextures[idx]);

        dragX_Min *= ScreenParameter.getCurrentScaleX();
    }

    virtual public void Start() {
        // Taken in Start, after Awake has run, from the background's screen rectangle.
        dragSection = gameBG.pixelInset;
            
        if(Debug.isDebugBuild) Debug.Log("GameAboutHandler Start dragSection="+dragSection);
    }

    /// <summary>
    /// Plaies the sound.
    /// I used this to call the preHandler'a MainMenuHandler.PlaySound
    /// 
    ///   No.	Explain
    ///  idx=0  Quit Button용 = Intro Stage Selecting(pages[1])
    ///  idx=1  Back에 대한 처리용.	
    /// </summary>
    /// <param name="idx">Index.</param>
    virtual public void PlaySound(int idx){
        (prePageHandler as MainMenuHandler).PlaySound(idx);
    }

    virtual public void setDisplayData(GameObject gameObject) {
        prePageHandler = gameObject.GetComponent(typeof(MainMenuHandler)) as MainMenuHandler;
    }


	//!<	@brief GameAboutScreen 화면을 on/off 시키며, Texture와 Button의 Action(Enable/Disable)을 통제한다. 
	virtual public void showPage(bool isShow) {
		// Activating or deactivating the object recursively also stops or resumes this script's
		// Update.
		gameObject.SetActiveRecursively(isShow);
	}

    virtual public void Reset(){
        lastFingerId = -1;
        isDraging = false;
    }

    // Update is called once per frame
    virtual public void Update () {
        if(Utility.onBack_check()){
            PlaySound(1);
            showPrePage();
        } else {
            if(!isDraging){
                for (int idx=0; idx<pageButtons.Length; idx++){
                    if(Utility.onButtonFocused_check(pageButtons[idx], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
                        if(Utility.onButtonClicked_check(pageButtons[idx], false, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED)){
                            if(idx == 0){
                                OnButtonQuit();
                            }
                        }
                        // A focused button ends this frame's handling, so the touch tracking below
                        // is skipped while any button has focus.
                        return;
                    }
                }
            }

            // Count the number of touches
            int count = Input.touchCount;
            if (count == 0){
                Reset();
            } else {
                Touch touch = Input.GetTouch(0);

                //Capture and hold the touch, when it's a touch event outside the dragSection.
                if(lastFingerId == -1 && !dragSection.Contains(touch.position) && touch.phase == TouchPhase.Began){
                    lastFingerId = touch.fingerId;
                    isDraging = true;
                }

                if(isDraging){
                    // Releasing the captured touch closes the page, so a tap outside the panel
                    // returns to the main menu.
                    if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
                        OnButtonQuit();
                        Reset();
                    }
                }
            }
        }
    }

	virtual public void showPrePage(){
		this.showPage(false);
		(prePageHandler as MainMenuHandler).setPause(false);
	}

	virtual public void OnButtonQuit() {
		PlaySound(1);
		this.showPrePage();
	}
}
