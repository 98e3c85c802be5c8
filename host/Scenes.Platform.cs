// Platform parts: the offer-wall and push listeners of the Main scene (CheckPlugin removes those the build does not
// use; the others stay, as their SDKs keep them), the push message popup and the survey notice on the main menu, and
// the small switches (phone or tablet objects, the Pushwoosh check, the save's record handler).
using UnityEngine;

public static partial class Scenes
{
    static partial void AddMainScenePlatformObjects()
    {
        Object.DontDestroyOnLoad(Plugin("MyTapjoyAndroidEventHandler", pluginType.TapJoy, typeof(MyTapjoyAndroidEventHandler)));
        Object.DontDestroyOnLoad(Plugin("MyTNKAndroidEventHandler", pluginType.TNKOfferWall, typeof(MyTNKAndroidEventHandler)));
        Object.DontDestroyOnLoad(Plugin("MyYijifenAndroidEventHandler", pluginType.YijifenOfferWall, typeof(MyYijifenAndroidEventHandler)));
        Object.DontDestroyOnLoad(Plugin("MyDianJinAndroidEventHandler", pluginType.DianJinOfferBanner, typeof(MyDianJinAndroidEventHandler)));
        Object.DontDestroyOnLoad(Plugin("MyGCMAndroidEventHandler", pluginType.GCM, typeof(MyGCMAndroidEventHandler)));
        Object.DontDestroyOnLoad(Plugin("GPGSHandler", pluginType.GoogleGamePlay, typeof(GPGSHandler)));
        Object.DontDestroyOnLoad(Obj("Pushwoosh").AddComponent<PushwooshCheck>());
        Object.DontDestroyOnLoad(Obj("RecordHandler").AddComponent<RecordHandler>());
    }

    /// The push message popup (hidden until a message comes; OK, OPEN, CANCEL clear of the menu's buttons), the
    /// survey notice, and a tablet background beside the phone's, each removed on the other kind of device.
    static partial void AddMainMenuPlatformObjects()
    {
        GameObject popup = Obj("MessagePopup");
        MessageHandler message = popup.AddComponent<MessageHandler>();
        message.gui_bg = Tex("Message_Background", 200, 160, 560, 330, popup.transform);
        message.gui_title = Text("Message_Title", 480, 450, "", popup.transform);
        message.gui_body = Text("Message_Body", 480, 400, "", popup.transform);
        message.gui_value = Text("Message_Value", 480, 350, "", popup.transform);
        message.menuItems = new[]
        {
            Tex("Message_OK", 230, 260, 130, 60, popup.transform),
            Tex("Message_Open", 600, 180, 130, 60, popup.transform),
            Tex("Message_Cancel", 230, 180, 130, 60, popup.transform),
        };

        SurveyInfo survey = Obj("SurveyInfo").AddComponent<SurveyInfo>();
        survey.surveyInfo_BG = Tex("SurveyInfo_Background", 0, 600, 960, 40, survey.transform);
        survey.surveyInfo_Text = Text("SurveyInfo_Text", 480, 620, "", survey.transform);
        survey.surveyInfo_BG.enabled = survey.surveyInfo_Text.enabled = false;

        GameObject.Find("MainMenu_Background").AddComponent<PlatformSetActive>();
        Tex("MainMenu_Background_Tablet", 0, 0, 960, 640).gameObject.AddComponent<PlatformSetActive>().isTablet = true;
    }
}
