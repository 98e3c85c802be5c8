/*
 * Runs the Game Center page of the main menu. Three buttons either go back or ask the
 * MainMenuHandler for leaderboards or achievements, and a tap that starts outside the background
 * also goes back. setDisplayData must run before showPage or Update, because every action casts
 * prePageHandler to MainMenuHandler and calls through it. Showing the page starts authentication,
 * and leaving it unpauses the main menu and flushes pending file data.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;
[System.Serializable]
public class GameCenterHandler : MonoBehaviour
{
	public GUITexture gameCenterBG;
	public GUITexture[] buttonTextures=new GUITexture[3];
	
	private CustomButton[] pageButtons;
	
	/// <summary>
	/// Holds the MainMenuHandler found by setDisplayData and stays null until then, so any action
	/// before that call throws.
	/// </summary>
	private object prePageHandler;
	
	float dragX_Min=24;
	bool isDraging=false;
	int lastFingerId=-1;
		
	Rect dragSection; 
	
	public virtual void Awake()
	{
		pageButtons=new CustomButton[buttonTextures.Length];
        for(var i=0;i<pageButtons.Length;i++)
        	pageButtons[i]=new CustomButton(buttonTextures[i]);
	    dragX_Min*=ScreenParameter.getCurrentScaleX(); 
	    
		dragSection = gameCenterBG.pixelInset;
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		
	}

	public virtual void setDisplayData(GameObject gameObject) 
	{
		prePageHandler = gameObject.GetComponent(typeof(MainMenuHandler)) as MainMenuHandler;
	}

	public virtual void showPage(bool isShow) 
	{
		this.gameObject.SetActiveRecursively(isShow);

		if(isShow) (prePageHandler as MainMenuHandler).AuthenticateGameCenter();
	}
	
	public virtual void Reset()
	{
		lastFingerId=-1;
		isDraging=false;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(Utility.onBack_check())
		{
			showPrePage();

			return;
		}
		
		if(!isDraging)
		{
			for(var j=0;j<pageButtons.Length;j++)
			{
				// A focused button ends this frame's handling at the return below, whether or not
				// it was clicked, so the touch dismissal is not checked while a button holds
				// focus.
				if( Utility.onButtonFocused_check(pageButtons[j],ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED) )
				{
					if( Utility.onButtonClicked_check(pageButtons[j],false,ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					{
						var buttonIndex=j;
						switch(buttonIndex)
						{
							case 0:
                                (prePageHandler as MainMenuHandler).PlaySound(1);
								showPrePage();
								break; 
							case 1:
                                (prePageHandler as MainMenuHandler).PlaySound(0);
                                (prePageHandler as MainMenuHandler).ShowGameCenterLeaderboards();
								break; 
							case 2:
                                (prePageHandler as MainMenuHandler).PlaySound(0);
                                (prePageHandler as MainMenuHandler).ShowGameCenterAchievements();
								break; 
						}
					}
					return;
				}
			}
		}
		
		int touchNum = Input.touchCount;
		
		if (touchNum == 0)
		{
			Reset();
		}
		else
		{
			Touch touch = Input.GetTouch(0);
			// -1 means no finger is tracked; only the first touch, in its Began phase, can start
			// tracking.
			if(lastFingerId ==-1)
			{
				if(!dragSection.Contains(touch.position) )
				{
					if(touch.phase == TouchPhase.Began)
	    			{
	    				lastFingerId=touch.fingerId;
	    				isDraging=true;
	    			}
				}
			}
			
			if(isDraging)
			{
				// Dismissal happens on release, so a tap outside the background closes the page
				// once the finger lifts or the touch is cancelled.
				if(touch.phase == TouchPhase.Canceled|| touch.phase == TouchPhase.Ended)
				{
                    (prePageHandler as MainMenuHandler).PlaySound(1);
					showPrePage();
					Reset();
				}
			}	
		}
	}
	
	public virtual void showPrePage() 
	{
		showPage(false);
    	(prePageHandler as MainMenuHandler).setPause(false);
    	
    	// The flag is cleared only after writeFile returns, so an exception there leaves it set
    	// for the next exit.
    	if(ConstInstance.needWriteFile)
    	{
    		ConstInstance.writeFile();
    		ConstInstance.needWriteFile=false;
    	}
	}
	
	public virtual void Main () 
	{
	}
}
