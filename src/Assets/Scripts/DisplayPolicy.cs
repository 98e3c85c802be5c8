/*
 * Draws a full-screen terms-of-use dialog with immediate-mode GUILayout on every OnGUI call: a
 * title box, a scrollable block of wrapped text and a row of two buttons. Flexible spaces center
 * each row and spread the rows vertically. All sizes follow the current screen. The area keeps a
 * 10-pixel margin, the title and text span three quarters of the screen width, and the text view
 * takes three quarters of the area's height.
 */
using UnityEngine;

[System.Serializable]
public class DisplayPolicy : MonoBehaviour
{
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
        "\r\n라. 청약철회가 불가능 합니다." +
        "\r\n" +
        "\r\n6. 수집회사 및 연락처" +
        "\r\n-회사명: (주)예시컴퍼니" +
        "\r\n-E-mail : support@company.example" +
        "\r\n-연락처: 02-0000-0000" +
        "\r\n-상담시간:월~금요일(10:00~17:00)(토,일, 공휴일 휴무)" +
        "\r\n-점심시간(12:00~14:00) 상담이 제한됩니다.";

    /// <summary>
    /// Scroll offset carried between OnGUI calls; BeginScrollView returns the updated value each
    /// time.
    /// </summary>
    private Vector2 scrollPosition;
    /// <summary>
    /// Built once, lazily, inside OnGUI, because GUI.skin can only be read during OnGUI; it copies
    /// the skin's textField style with word wrap and top-left alignment.
    /// </summary>
    private GUIStyle helpStyle;

    virtual public void OnGUI() {

        // Leaves a 10-pixel margin on every side; an 800x480 screen gives a 780x460 area at
        // (10,10).
        GUILayout.BeginArea(new Rect(10, 10, Screen.width-20, Screen.height-20));

        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // Integer arithmetic multiplies before dividing, so an 800-pixel-wide screen gives 800*3/4
        // = 600 pixels.
        GUILayout.Label(str_title, "Box", GUILayout.Width(Screen.width*3/4), GUILayout.MinHeight(32));
        GUILayout.FlexibleSpace();

        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();

        GUILayout.FlexibleSpace();
        // The height is three quarters of the area height; on a 480-pixel screen that is
        // (480-20)*3/4 = 345 pixels.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, "box", GUILayout.Width(Screen.width*3/4), GUILayout.Height((Screen.height-20) *3/4));
        GUILayout.FlexibleSpace();

        if(helpStyle == null){
            helpStyle = new GUIStyle(GUI.skin.textField);
            helpStyle.wordWrap = true;
            helpStyle.alignment = TextAnchor.UpperLeft;
        }

        // The label is 24 pixels narrower than the scroll view so that the wrapped text fits
        // beside the vertical scrollbar.
        GUILayout.Label(str_policy, helpStyle, GUILayout.Width(Screen.width*3/4-24));
        GUILayout.FlexibleSpace();

        GUILayout.EndScrollView();
       GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();

        GUILayout.FlexibleSpace();
        if (GUILayout.Button(str_ok, GUILayout.MinHeight(32))){
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(str_cancel, GUILayout.MinHeight(32))){
        }
        GUILayout.FlexibleSpace();

        GUILayout.EndHorizontal();

        // Each Begin call above is paired with an End call in reverse order; GUILayout reports an
        // error if the nesting is unbalanced.
        GUILayout.EndArea();
    }
}
