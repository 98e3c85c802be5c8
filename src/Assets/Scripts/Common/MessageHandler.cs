/*
 * Shows a popup for incoming push messages and keeps a small message ring buffer. While enabled,
 * and only if GCM is turned on, it listens to GCMAndroidManager's message event. Each message is
 * split on "##" into title, body and value texts, and the popup's textures and texts are enabled.
 * Awake wraps each menu texture in a CustomButton and hides the popup. Update then polls those
 * buttons every frame: OK and CANCEL hide the popup, and OPEN hands the value text to
 * GCMFacade.openWebView. Separately, setMessage and getMessage store up to 20 strings and hand
 * back the newest first.
 */
using UnityEngine;
using Paladin;
using Paladin.GUI;

using Paladin.Util;

[System.Serializable]
public class MessageHandler : MonoBehaviour
{

	/// <summary>
	/// The array index is the button id that Update compares with the MENU_ID constants, so the
	/// order must match them.
	/// </summary>
	public GUITexture[]		menuItems = new GUITexture[3];		// 각각 OK, OPEN, CANCEL
	public GUITexture		gui_bg = null;
	public GUIText			gui_title = null;
	public GUIText			gui_body = null;
	public GUIText			gui_value = null;
	
	CustomButton[]				menuButtons = null;

	int	MENU_ID_OK = 0;
	int	MENU_ID_OPEN = 1;
	int	MENU_ID_CANCEL = 2;

	static int Message_System;
	static int Message_GCM_ITEM = 1;
	static int Message_GCM_URL = 2;

	bool	hasNewMessage = false;
	/// <summary>
	/// This is sized from the static MaxMessageCount. Static initializers run before instance field
	/// initializers, so the size is already 20 here.
	/// </summary>
	string[] MessageQueue = new string[MaxMessageCount];
    int MessageCount = 0;
    /// <summary>
    /// MessageIndex is the next slot to write, and MessageCount is how many slots hold a message,
    /// capped at MaxMessageCount.
    /// </summary>
    int MessageIndex = 0;
	static int	MaxMessageCount = 20;
	
	/// <summary>
	/// These are positions in the array returned by parseGCMMessage: 0 is the type, 1 the title, 2
	/// the body and 3 the value.
	/// </summary>
	static public int	msgNone = -1;
	static public int	msgType = 0;
	static public int	msgTitle = 1;
	static public int	msgBody = 2;
	static public int	msgValue = 3;

	GCMFacade gcmFacade;


	static MessageHandler instance = null;


	public virtual void Awake()
	{
		instance = this;

		menuButtons = new CustomButton[menuItems.Length];
		for(int i=0; i<menuButtons.Length; i++)
			menuButtons[i] = new CustomButton(menuItems[i]);

		// This must come after menuButtons is built, because showUI loops over menuButtons.Length.
		showUI(false);
	}

	public virtual void Start()
	{
		if( ConstInstance.useGCM )
		{
		if(gcmFacade == null )
			gcmFacade = new GCMFacade();
		}
	}

	public virtual void OnEnable()
	{
		// The subscription is paired with the unsubscribe in OnDisable, so a disabled handler
		// stops receiving messages.
		if( ConstInstance.useGCM )
			GCMAndroidManager.getGCMMessageEvent += this.getGCMMessageEvent;
	}
	
	public virtual void OnDisable()
	{
		if( ConstInstance.useGCM )
			GCMAndroidManager.getGCMMessageEvent -= this.getGCMMessageEvent;
	}

	public virtual void getGCMMessageEvent(string message)
	{
		setGCMText(message);
		showUI(true);
	}

	public virtual void Update()
	{		
		// A click is only checked while the button is focused, and the loop index doubles as the
		// menu id.
		for(int i=0; i<menuButtons.Length; i++)
			if( Utility.onButtonFocused_check(menuButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
			{
				if( Utility.onButtonClicked_check(menuButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
				{
				    int id = i;

			   		if( id == MENU_ID_OK )							OnButtonOK();
			   		else if( id == MENU_ID_OPEN )					OnButtonOPEN();
			   		else if( id == MENU_ID_CANCEL )					OnButtonCANCEL();
				}
			}
	}

	public virtual void OnButtonOK()
	{
		showUI(false);	
	}

	public virtual void OnButtonOPEN()
	{
		if( ConstInstance.useGCM && gcmFacade != null)
			gcmFacade.openWebView(gui_value.text); 
	}
		
	public virtual void OnButtonCANCEL()
	{
		showUI(false);
	}

	public  virtual void showUI(bool show)
	{
		for(int i=0; i<menuButtons.Length; i++) 
			menuItems[i].enabled=show;

		gui_bg.enabled=show;
		gui_title.enabled=show;
		gui_body.enabled=show;
		gui_value.enabled=show;
	}

	public virtual void setMessage(string message)
	{
		// The buffer overwrites the oldest slot when full. After 20 messages MessageIndex wraps to
		// 0, so the 21st overwrites slot 0 and MessageCount stays at 20.
		MessageQueue[MessageIndex] = message;

        MessageIndex++;
        MessageIndex %= MaxMessageCount;
        if (MessageCount < MaxMessageCount)
            MessageCount++;

        hasNewMessage = true;
	}

	//queue
	public virtual  string getMessage()
	{
		string  message = null;

        if (hasNewMessage && MessageCount > 0)
        {
            // 가장 최근 메시지 부터 확인 한다.
            MessageIndex--;
            // Adding MaxMessageCount before the modulo keeps the index non-negative. For example,
            // index 0 becomes -1 and then 19.
            MessageIndex = (MessageIndex + MaxMessageCount) % MaxMessageCount;
			message = MessageQueue[MessageIndex];
			// The slot is cleared and MessageIndex stays on it, so the next setMessage writes into
			// this freed slot.
			MessageQueue[MessageIndex] = null;

            MessageCount--;

            if (MessageCount == 0)
                hasNewMessage = false;
        }

		return message;
	}

	public virtual string[] parseGCMMessage(string message)
	{
			string[] seperate = {"##"};
		   // StringSplitOptions.None keeps empty pieces so positions stay fixed. For example,
		   // "1##Title##Body##url" gives ["1","Title","Body","url"].
		   return message.Split(seperate, System.StringSplitOptions.None); // array0 은 타입.

	}
		
	public virtual void setGCMText(string message)
	{
		   // The message needs at least four "##"-separated pieces; with fewer, reading index
		   // msgValue throws IndexOutOfRangeException.
		   string[] strOrgTexts= parseGCMMessage(message);

		   // 제목+ 본문+값
			gui_title.text = strOrgTexts[msgTitle];
			gui_body.text = strOrgTexts[msgBody];
			gui_value.text = strOrgTexts[msgValue];
	}
}
