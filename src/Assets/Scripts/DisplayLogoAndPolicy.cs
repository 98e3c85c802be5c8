/*
 * Runs a splash sequence as a stage machine driven by status and a shared showTime timer that each
 * stage resets. Stage 0 animates the ImageGroup_3rdParty frames on the attached GUITexture, and
 * stage 1 shows Image_Paladin for pauseTime. Stage 2 loads the "Main" scene, unless displayPolicy
 * is set and ConstInstance.acceptGamePolicy is false; in that case it opens a terms popup. While
 * the popup is open, Update handles touch scrolling and the OK and Cancel buttons, and OnGUI draws
 * the scrollable text. Accepting records the flag before loading the main scene, and cancelling
 * quits.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class DisplayLogoAndPolicy : MonoBehaviour
{
    //1. 제3자 제품 이미지들, 제3자 제품 로고화면 이미지와 Backgroud 색상
    public Color bgColor_3rdParty = Color.white;
    public Texture2D[] ImageGroup_3rdParty;
    public float frameTime = 0.1f;
    public float pauseTime = 2.0f;
    //2. 서비스 제품 이미지들,서비스 제품 로고화면 이미지와 Backgroud 색상
    public Color bgColor_Paladin = Color.black;
    /// <summary>
    /// Second-stage image: hidden in Awake and enabled only when the third-party frames have
    /// finished and their pause has run out.
    /// </summary>
    public GUITexture Image_Paladin;
    //3.게임내 약관 이미지, 게임내 약관 적용여부, 게임 이용약관 rect_policy_bg
    public GUITexture BG_Policy;
    /// <summary>
    /// When false, Awake leaves the policy textures as they are set in the scene, and stage 2 goes
    /// straight to the main scene.
    /// </summary>
    public bool displayPolicy = true;
    //4.게임내 약관 이미지용 GUISKin
    //설정은  Assets/GUISkin/skin_gamepolicy.guiskin
    public GUISkin policyGUISkin;
    public GUITexture gui_policy_bg;
    /// <summary>
    /// Never enabled by this class; its pixelInset only gives the popup's layout area in OnGUI and
    /// the region where touches scroll the text.
    /// </summary>
    public GUITexture gui_policy_textfield;
    public GUITexture gui_policy_ok;
    public GUITexture gui_policy_cancel;

    private CustomButton button_OK;
    private CustomButton button_Cancel;
    /// <summary>
    /// Size of the text field's pixelInset, taken when the popup opens; OnGUI uses it for the
    /// scroll view size and the label width.
    /// </summary>
    private Rect rec_policy_textField;

    /// <summary>
    /// Seconds since the current frame or stage began; it is reset to 0 on each frame change and on
    /// each stage change.
    /// </summary>
    private float showTime;
    private int textureIdex;
    private bool showPolicy;

    /// <summary>
    /// Stage values for status; once the popup opens, status becomes 3, which none of these names
    /// match.
    /// </summary>
    private int STATUS_3RDPARTY = 0;
    private int STATUS_PALADIN = 1;
    private int STATUS_POLICY = 2;
    private int status = 0;

    /// <summary>
    /// Base font sizes that Start scales by the screen's vertical scale; the (int) cast truncates,
    /// so 28 at a scale of 1.25 becomes 35.
    /// </summary>
    private int Font_Size_Title = 32;
    private int Font_Size_Button = 28;
    private int Font_Size_TextField = 36;

    private string str_title = "게임 이용 약관";
    private string str_ok = "동의 합니다";
    private string str_cancel = "동의 하지 않음";
    private string str_policy =
            "1.개인정보 항목 및 수집방법" +
            "\r\n회사는 원활한 고객상담, 각종 게임 서비스 제공, 데이터 통계를 위해 다음과 같은 개인정보를 수집합니다." +
            "\r\n가. 수집항목" +
            "\r\n기기전화번호, 게임이용기록, 접속기록, 결제기록, 게임버전, 통신사정보, 단말기정보" +
            "\r\n나.수집방법" +
            "\r\n회사는 게임 구매후 최초 실행 시, 게임 이용중, 네트워크 접속시 개인정보를 수집합니다." +
            "\r\n" +
            "\r\n2. 개인정보의 수집 및 이용목적" +
            "\r\n회사는 수집한 개인정보를 다음의 목적을 위해 고지한 범위 내에서 사용 및 활용하며, 원칙적으로 이용자의 사전 동의 없이는 동 범위를 초과하여 이용하거나 이용자의 개인정보를 외부에 공개하지 않습니다." +
            "\r\n(단, 이용자가 사전에 개인정보 공개에 대하여 동의한 경우와 법령의 규정에 의거하거나 수사 목적으로 법령에 정해진 절차와 방법에 따라 수사기관의 요구가 있는 경우에는 외부에 공개합니다.)" +
            "\r\n가.고객관리" +
            "\r\n고객 서비스이용에 따른 본인확인, 개인식별, 게임내의 데이터 임의수정과 크렉방지, 분쟁조정을 위한 기록보존, 불만처리등 민원처리, 고지사항 전달." +
            "\r\n나. 마케팅 광고의 활용" +
            "\r\n신규 서비스 개발, 이벤트 및 당사의 광고성 정보의 제공 및 참여의 기회 제공" +
            "\r\n접속 빈도 파악, 고객 서비스 이용에 대한 통계" +
            "\r\n" +
            "\r\n3. 3자 정보제공의 대한 건" +
            "\r\n회사는 수집한 개인정보를 고객의 혜택 및 서비스 제공 목적으로 3자에게 제공할 수 있으며 이때 발생하는 문제에 대해 근본적인 책임을 진다." +
            "\r\n" +
            "\r\n4. 개인정보의 보유 및 이용기간" +
            "\r\n원칙적으로 개인 정보 수집 및 이용목적이 달성된 후에는 해당 정보를 지체없이 파기합니다." +
            "\r\n단, 관계법령의 규정에 의하여 보존할 필요가 있는 경우 회사는 아래와 같이 관례법령에서 정한 일정한 기간동안 개인정보를 보관합니다." +
            "\r\n가. 관계법령에 의한 정보 보유 사유" +
            "\r\n상법, 전자상거래 등에서 소비자 보호에 관한 법률등 관계법령의 규정에 의하여 보존할 필요가 있는 경우 회사는 보관하는 정보를 그 보관의 목적으로만 이용하며 보존기간은 아래와 같습니다." +
            "\r\n" +
            "\r\n계약 또는 청약 철회등에 관한 기록" +
            "\r\n보존이유: 전자 상거래 등에서의 소비자 보호에 관한 법률" +
            "\r\n소비자 보호에 관한 법률" +
            "\r\n보존기간 : 5년" +
            "\r\n대금 결제 및 재화등의 공급에 관한 기록" +
            "\r\n보존이유: 전자상거래 등에서의 소비자 보호에 관한 법률" +
            "\r\n보존기간 : 5년" +
            "\r\n소비자의 불만 또는 분쟁처리에 관한 기록" +
            "\r\n보존이유 : 전자 상거래 등에서의 소비자 보호에 관한 법률" +
            "\r\n보존기간 : 3년" +
            "\r\n방문에 관한 기록" +
            "\r\n보존이유 : 전자상거래 등에서의 소비자 보호에 관한 법률" +
            "\r\n보존기간 : 3개월" +
            "\r\n" +
            "\r\n5. 이용약관" +
            "\r\n가. 네트워크 접속시 가입하신 요금제에 따라 데이터 통화료가 발생할 수 있습니다." +
            "\r\n나.게임내의 데이터를 임의로 수정할 경우 비정상 작동할 수 있습니다." +
            "\r\n다. 네트워크 접속을 통해 게임데이터를 저장하지 않고 게임을 삭제 시 게임데이터를 복원 할수 없습니다." +
            "\r\n" +
            "\r\n6. 수집회사 및 연락처" +
            "\r\n-회사명: (주)예시컴퍼니" +
            "\r\n-E-mail : support@company.example" +
            "\r\n-연락처: 02-0000-0000" +
            "\r\n-상담시간:월~금요일(10:00~17:00)(토,일, 공휴일 휴무)" +
            "\r\n-점심시간(12:00~14:00) 상담이 제한됩니다.";

    /// <summary>
    /// Scroll offset of the policy text; OnGUI's scroll view and the touch drags in Update both
    /// change it.
    /// </summary>
    private Vector2 scrollPosition;

    virtual public void Awake(){
        // The buttons wrap the OK and Cancel textures so that Update can test them for focus and
        // clicks through Utility.
        button_OK = new CustomButton(gui_policy_ok);
        button_Cancel = new CustomButton(gui_policy_cancel);

        // Everything except the stage-0 GUITexture starts hidden; the policy parts are hidden only
        // when the popup can appear.
        Image_Paladin.enabled = false;
        if(displayPolicy) {
            BG_Policy.enabled = false;
            gui_policy_bg.enabled = false;
            gui_policy_textfield.enabled = false;
            gui_policy_ok.enabled = false;
            gui_policy_cancel.enabled = false;
        }
    }

    // Use this for initialization
    virtual public void Start () {
        // Stage-0 background; Update switches it to bgColor_Paladin when stage 1 begins.
        Camera.main.backgroundColor = bgColor_3rdParty;
        // Shows the first frame at once, so textureIdex is already 1 when Update first runs.
        refreshImage();

        if(displayPolicy) {
            //2.팝업창에 표시될 텍스트를 지정한다. 
            Paladin.Util.ScreenParameter.updateScale(1);

            // The fonts are set once on the shared skin, after the screen scale has been refreshed
            // on the line above.
            policyGUISkin.label.fontSize = (int)(Font_Size_Title * Paladin.Util.ScreenParameter.getCurrentScaleY());
            policyGUISkin.textField.fontSize = (int)(Font_Size_TextField * Paladin.Util.ScreenParameter.getCurrentScaleY());
            policyGUISkin.button.fontSize = (int)(Font_Size_Button * Paladin.Util.ScreenParameter.getCurrentScaleY());
        }
    }

    //! @brief SplashScreen화면에서, IMAGE간 time slicing을 통과 한 뒤 Main 화면으로 loading.
    virtual public void Update () {
        showTime += Time.deltaTime;
        if(status == STATUS_3RDPARTY) {
            // Each frame stays up for at least frameTime. With 5 images and 0.1 s, the last image
            // appears about 0.4 s after Start and is then held for pauseTime.
            if(textureIdex < ImageGroup_3rdParty.Length) {
                if(showTime >= frameTime) {    
                    refreshImage();
                    showTime = 0;
                }
            } else
            if(showTime >= pauseTime) {
                // Swaps the third-party image for Image_Paladin and resets the timer so that stage
                // 1 gets its full pauseTime.
                guiTexture.enabled = false;
                Image_Paladin.enabled = true;

                showTime = 0;
                status = STATUS_PALADIN;
                Camera.main.backgroundColor = bgColor_Paladin;
            }
        } else
        if(status == STATUS_PALADIN) {
             if(showTime >= pauseTime) {
                showTime = 0;
                status = STATUS_POLICY;
            }
        } else
        if(status == STATUS_POLICY) {
            // Players who already accepted, and scenes with displayPolicy off, skip the popup
            // entirely.
            if(displayPolicy && !ConstInstance.acceptGamePolicy) {
                Image_Paladin.enabled =false;

                BG_Policy.enabled = true;
                gui_policy_bg.enabled = true;
                gui_policy_ok.enabled = true;
                gui_policy_cancel.enabled = true;
                showPolicy = true;
                // Moves status to 3, which no branch above matches, so the stages stop here and
                // only the showPolicy block runs on later frames.
                status ++;

                // Only the size is kept, because OnGUI places the area from the pixelInset itself
                // and the scroll view starts at that area's origin.
                rec_policy_textField = new Rect(0, 0, 
                    gui_policy_textfield.pixelInset.width, gui_policy_textfield.pixelInset.height);

            } else {
                loadMainMenu();
            }
        }

        if(showPolicy) {
            // Only the first touch scrolls, and only while it lies inside the text field's
            // rectangle; a drag of 10 pixels adds 40 to the scroll offset.
            if (Input.touchCount > 0) {
                Touch touch = Input.GetTouch(0);
                if(gui_policy_textfield.pixelInset.Contains(touch.position)){
                    if (touch.phase == TouchPhase.Moved) {
                        scrollPosition.y += touch.deltaPosition.y * 4;
                    }
                }
            }

            //3.게임 이용약관에 대한 동의처리.
            if(Utility.onButtonFocused_check(button_OK, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)) {
                // The button must have focus this frame before a click on it is tested.
                if(Utility.onButtonClicked_check(button_OK, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                { 
                    // The same flag that gates the popup in stage 2 is set here, then passed to
                    // storeData and written out before the scene changes.
                    ConstInstance.acceptGamePolicy = true;
                    ConstInstance.storeData(StoreDataType.GamePolicy, true);
                    ConstInstance.writeFile();
                    loadMainMenu();
                }
            }

            //4.게임 이용약관에 대한 거부처리.
            if(Utility.onButtonFocused_check(button_Cancel, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)){
                if(Utility.onButtonClicked_check(button_Cancel, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    // Declining closes the application without recording anything.
                    Application.Quit();
                }
            }
        }
    }

    virtual public void refreshImage(){
        // Shows the image at textureIdex and then advances the index; Update calls this only while
        // textureIdex is below the array length.
        guiTexture.texture = ImageGroup_3rdParty[textureIdex];
        textureIdex++;
    }

    virtual public void loadMainMenu(){
        Application.LoadLevel("Main");
    }

    //5.게임내 이용약관 정보 팝업창을 띄운다.
    //GUISkin 은 Assets/GUISkin/skin_gamepolicy.guiskin 을 이용함.
    virtual public void OnGUI() {
        // Draws nothing until stage 2 has opened the popup.
        if(!showPolicy) return;

        GUI.skin = policyGUISkin;
        GUILayout.BeginArea(gui_policy_textfield.pixelInset);

        GUILayout.BeginHorizontal();
        // Flexible spaces on both sides of the scroll view center it horizontally inside the area.
        GUILayout.FlexibleSpace();

        scrollPosition = GUILayout.BeginScrollView(scrollPosition, "box", GUILayout.Width(rec_policy_textField.width), GUILayout.Height(rec_policy_textField.height));
        GUILayout.FlexibleSpace();

        // The label is 24 pixels narrower than the scroll view, which leaves room for the vertical
        // scrollbar, and it uses the skin's textField style.
        GUILayout.Label(str_policy, "textField", GUILayout.Width(rec_policy_textField.width - 24));
        GUILayout.FlexibleSpace();

        GUILayout.EndScrollView();

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.EndArea();

    }
}
