/*
 * Shows up to four link buttons and a quit button. Link button n (1 to 4) opens
 * ConstInstance.webURL[n-1], and a link with an empty URL is greyed, skipped by pointer input and
 * disabled in the key-driven selection. Keys use kind 0 for the link column, indexed like webURL,
 * and kind 1 for quit, and up and down hop over empty links, wrapping through quit. setDisplayData
 * must run first, because sounds, closing and unpausing go through the MainMenuHandler it stores.
 */
using UnityEngine;
using System.Collections.Generic;
using Paladin.GUI;
using Paladin.Util;


[System.Serializable]
public class GameWebHandler : MonoBehaviour
{
	public GUITexture gameBG;
	public GUITexture[] buttonTextures=new GUITexture[5];
	private CustomButton[] pageButtons;
	
	private object prePageHandler;
	public GameObject gameRatingObject;
	private GameRatingHandler gameRatingHandler;
	
	float dragX_Min=24;
	bool isDraging=false;
	int lastFingerId=-1;
		
	Rect dragSection; 
	
	/// <summary>
	/// Marks a disabled link; showPage and the key registration test a button's colour against it.
	/// </summary>
	public Color greyBtnColor = new Color(0.1f,0.1f,0.1f,0.5f); 


	protected XperiaPlayInput xplayInput;
	protected XperiaPlayUI xplayUI; 
	
	/// <summary>
	/// For each button j, the {Index, Kind} pair used on pointer focus: quit is Index 0 of Kind 1,
	/// and link button j is Index j-1 of Kind 0.
	/// </summary>
	protected int[][] xplayFocusedList = new int[][]{new int[]{0,1},new int[]{0,0},new int[]{1,0},new int[]{2,0},new int[]{3,0}}; 
	
	public virtual void Awake()
	{
		gameRatingHandler=gameRatingObject.GetComponent(typeof(GameRatingHandler)) as GameRatingHandler;
		
		pageButtons=new CustomButton[buttonTextures.Length];
        for(var i=0;i<pageButtons.Length;i++)
        	pageButtons[i]=new CustomButton(buttonTextures[i]);
	    dragX_Min*=ScreenParameter.getCurrentScaleX(); 
	    
		dragSection = gameBG.pixelInset;
		
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();

	}
	public virtual void Start()
	{
	}
	public virtual void PlaySound(int idx)
	{
		(prePageHandler as MainMenuHandler).PlaySound(idx);
	}
	public virtual void setDisplayData(GameObject gameObject) 
	{
		prePageHandler = gameObject.GetComponent(typeof(MainMenuHandler)) as MainMenuHandler;
	}
	
	public virtual void showPage(bool isShow) 
	{
		GameObject gameObject = this.gameObject;
		gameObject.SetActiveRecursively(isShow);
		
		if(isShow)
		{
			Transform[] childTransforms = gameObject.GetComponentsInChildren<Transform>();

			for(var i=0;i<childTransforms.Length;i++)
			{
				if(childTransforms[i].gameObject == gameObject)
					continue;

				// Names are split on '_' and the second part is read as a 1-based link number, so
				// a child whose name ends in _3 is greyed when webURL[2] is empty. A second part
				// that is not a number makes int.Parse throw.
				string[] splitNames = childTransforms[i].name.Split("_"[0]);
				if(splitNames.Length>1 && ConstInstance.webURL[int.Parse(splitNames[1])-1]==string.Empty)		
					childTransforms[i].guiTexture.color = greyBtnColor;
			}
		}
		
    	if(isShow &&xplayUI!=null) 
      	{
          	xplayUI.Init(); 

          	for (var i = 0; i < buttonTextures.Length; i++)
          	{
          		if(buttonTextures[i].color == greyBtnColor)
          			continue;
          		else
          			buttonTextures[i].color = ConstParameter.COLOR_NORMAL;
          	}
          	// Links take kind 0, indices 0 to 3, and are enabled only if not greyed; quit takes
          	// kind 1, index 0.
          	xplayUI.Add(buttonTextures[1].gameObject,0,0, buttonTextures[1].color != greyBtnColor);
          	xplayUI.Add(buttonTextures[2].gameObject,0,1, buttonTextures[2].color != greyBtnColor);
          	xplayUI.Add(buttonTextures[3].gameObject,0,2, buttonTextures[3].color != greyBtnColor);
          	xplayUI.Add(buttonTextures[4].gameObject,0,3, buttonTextures[4].color != greyBtnColor);

          	xplayUI.Add(buttonTextures[0].gameObject,1,0);
 
          	xplayUI.SetObjectMaxKind();
          	xplayUI.SetObjectMaxIndex(0);
          	
          	// The highlight starts on the first non-empty link; if every URL is empty, the
          	// position left by the calls above is kept.
          	for(var i = 0 ; i<ConstInstance.webURL.Length ; i++)
          		if(ConstInstance.webURL[i]!=string.Empty)
          		{
          			xplayUI.Index = 0 + i;
          			xplayUI.Kind = 0;
          			break;
          		}

            xplayUI.SetShowEffectObject(xplayUI.Kind,xplayUI.Index);
       }
	}
	
	public virtual void Reset()
	{
		lastFingerId=-1;
		isDraging=false;
	}
	
	public virtual void Update()
	{
		if(Utility.onBack_check())
		{
          	PlaySound(1);
			showPrePage();
				
			return;
		}
		
		bool hasinput = true;   
		
		if(xplayInput != null)
        	hasinput = xplayInput.GetKeyboardState();
        	
		bool _break;
		int i;
		
		if(xplayUI!=null)
		{
			xplayUI.ShowEffect(hasinput);	
			
			if(Utility.onXBtn_check())
			{
				// On the link column, Index i maps to button i+1 and therefore to webURL[i].
				if(xplayUI.Kind == 0)
					OnButtonBtn(xplayUI.Index+1);
				else if(xplayUI.Index == 0)
					OnButtonQuit();
			}
      		
			// true means no jump was made and the ordinary one-step move runs; false means Kind
			// and Index were set directly and are applied below.
			_break = true;
			
			if(Utility.onUpArrow_check())
			{
          		PlaySound(0);
				if(xplayUI.Kind == 0)
				{
					if(xplayUI.Index == 0)
					{
						_break = false;

						xplayUI.Kind = 1;
						xplayUI.Index = 0;
					}
					else
					{
						// Scans upward for the nearest non-empty link; ending at i = -1 means
						// there is none, so the selection jumps to quit.
						for(i = xplayUI.Index-1 ;i>=0;i--)
							if(ConstInstance.webURL[i]!=string.Empty)
								break;
						if(i < 0)
						{
							_break=false;
							
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}
					}
				}
				else if(xplayUI.Kind == 1 && xplayUI.Index == 0)
				{
					// From quit, up wraps to the last non-empty link; with webURL non-empty,
					// empty, non-empty, empty, it lands on Index 2.
					for(i = ConstInstance.webURL.Length-1 ; i>=0 ; i--)
						if(ConstInstance.webURL[i]!=string.Empty)
						{
							xplayUI.Index = 0 + i;
							xplayUI.Kind = 0;
							_break = false;
							break;
						}
				}
               
              if(!_break)     
              {
              	xplayUI.SetShowEffectObject(xplayUI.Kind,xplayUI.Index);
							xplayUI.SetObjectMaxIndex(xplayUI.Kind);
              }
              else
              	xplayUI.NextIndexShowEffectObject(false);
              	
          	} 							
			else if(Utility.onDownArrow_check())
			{
          		PlaySound(0);           
				if(xplayUI.Kind == 0)
				{
					if(xplayUI.Index == ConstInstance.webURL.Length-1)
					{
						_break = false;

						xplayUI.Kind = 1;
						xplayUI.Index = 0;
					}
					else
					{
						// The same scan runs downward: from Index 2 in that example, i = 3 is
						// empty and i reaches the length, so the selection drops to quit.
						for(i = xplayUI.Index+1 ;i<ConstInstance.webURL.Length;i++)
							if(ConstInstance.webURL[i]!=string.Empty)
								break;
						if(i == ConstInstance.webURL.Length)
						{
							_break=false;
														
							xplayUI.Kind = 1;
							xplayUI.Index = 0;
						}
					}
				}
				else if(xplayUI.Kind == 1 && xplayUI.Index == 0)
				{
					for(i = 0 ; i<ConstInstance.webURL.Length ; i++)
						if(ConstInstance.webURL[i]!=string.Empty)
						{
							xplayUI.Index = 0 + i;
							xplayUI.Kind = 0;
							_break = false;
							break;
						}
				}	
				
              if(!_break)     
              {
              	xplayUI.SetShowEffectObject(xplayUI.Kind,xplayUI.Index);
							xplayUI.SetObjectMaxIndex(xplayUI.Kind);
	            }
              else
              	xplayUI.NextIndexShowEffectObject(true);
              	               
        	}
       	  	
			// Left and right switch between the link column and quit.
			if(Utility.onLeftArrow_check())
			{
          		PlaySound(0);
				xplayUI.NextKindShowEffectObject(false);
        	} 							
			else if(Utility.onRightArrow_check())
			{
          		PlaySound(0);  
				xplayUI.NextKindShowEffectObject(true);
        	} 
				       	
		}

		if(!isDraging)
		{
			for(var j=0;j<pageButtons.Length;j++)
			{
		        // Links with an empty URL get neither focus nor clicks; quit (j = 0) is always
		        // checked.
		        if(j>0 && ConstInstance.webURL[j-1]==string.Empty)
		        	continue;
					
				if( Utility.onButtonFocused_check(pageButtons[j],ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED) )
				{
					if(xplayUI!=null)
					if(xplayUI.Index!=xplayFocusedList[j][0] ||
					 xplayUI.Kind != xplayFocusedList[j][1])
					{
						xplayUI.SetShowEffectObject(xplayFocusedList[j][1],xplayFocusedList[j][0]);
						xplayUI.OriginalColor = ConstParameter.COLOR_NORMAL;			
						xplayUI.SetObjectMaxIndex(xplayFocusedList[j][1]);
					}
	
				
				
					if( Utility.onButtonClicked_check(pageButtons[j],false,ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
					{
						var buttonIndex=j;
							
				            if(buttonIndex==0)
								OnButtonQuit();
							else if(buttonIndex == 1 || 
									buttonIndex == 2 || 
									buttonIndex == 3 ||
									buttonIndex == 4)
								OnButtonBtn(buttonIndex);	
	
					}
					// Any focused button ends the frame here, so the dismiss tap below is skipped.
					return;
				}
			}
		}
		
		var touchNum = Input.touchCount;
		
		if (touchNum == 0)
		{
			Reset();
		}
		else
		{
			Touch touch = Input.GetTouch(0);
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
				// A touch that began outside the background closes the page through OnButtonQuit
				// when it ends or is cancelled.
				if(touch.phase == TouchPhase.Canceled|| touch.phase == TouchPhase.Ended)
				{
					OnButtonQuit();
					Reset();
				}
			}	
		}
		
	}
	
	public virtual void showPrePage()
	{
		showPage(false);
    	(prePageHandler as MainMenuHandler).setPause(false);
	}
	
	public virtual void OnButtonQuit()
	{
          PlaySound(1);
		showPrePage();
	}
	
	public virtual void OnButtonBtn(int i)
	{
		// For button 4, the rating page replaces the link only when no bonus was given, rewards
		// aren't switched off, getRatingReward returns true and the URL is non-empty. && stops at
		// the first false, so getRatingReward runs only if the first two checks pass.
		if( i == 4 && 
			ConstInstance.hasRatingBonus==0 && 
			!ConstInstance.isNoRatingReward &&
			ConstInstance.getRatingReward() && 
			ConstInstance.webURL[i-1] != string.Empty)
		{
			gameRatingHandler.setDisplayData(this.gameObject ,OptionMode.MainPage);
			gameRatingHandler.showPage(true);	
		}
		else if (ConstInstance.webURL[i-1] !=string.Empty)
		{
		    // An empty URL reaches neither branch, so nothing happens and no sound plays.
		    PlaySound(0);
		    // In the ko_KR build, button 4 loads the MainMenuHelp scene instead of opening its
		    // URL.
		    if(ConstInstance.buildLocal == Local.ko_KR && i==4)
		    {
				Application.LoadLevel(LevelLoadFade.GetSceneVersion("MainMenuHelp"));
		    }
		    else
		    {
		    		// When enabled, a MyLinks event carrying the URL under Website is logged
		    		// before the URL opens.
		    		if(ConstInstance.useFlurry)
			    	{
			            Dictionary<string, string> flurryParams = new Dictionary<string, string>();     					
			            flurryParams.Add("Website",ConstInstance.webURL[i-1]);     					
			            FlurryAndroid.logEvent("MyLinks", flurryParams);
			       }
					Application.OpenURL(ConstInstance.webURL[i-1]);
			}
		}
	}
	
	public virtual void Main()
	{
		
	}
	
}
