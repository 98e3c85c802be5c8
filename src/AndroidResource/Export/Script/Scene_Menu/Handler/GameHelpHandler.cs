/*
 * Pages through help images with a "current/total" caption, and pages wrap in both directions.
 * Page changes come from swipes on the image, the on-screen buttons, or arrow and X keys through
 * XperiaPlayUI when ConstInstance supplies one. In that key-driven selection, kind 0 is the page
 * row, where left and right turn pages, and kind 1 holds the quit button, which X activates.
 * Quitting by Back, X or button 0 reloads the main menu scene instead of hiding this object.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class GameHelpHandler : MonoBehaviour
{
	public GUITexture gui_help;
	public GUIText gui_page;

	/// <summary>
	/// Awake reads element 0 and takes the length as the page count, so at least one texture is
	/// required.
	/// </summary>
	public  Texture2D[] helpTextures=new Texture2D[1];
	public  GUITexture[] buttonTextures=new GUITexture[3];
	
	private CustomButton[] pageButtons;
	
	/// <summary>
	/// The per-frame horizontal movement a swipe must exceed; after Awake's scaling, a scale of 1.5
	/// makes it 36 pixels.
	/// </summary>
	float dragX_Min=24;
	bool isDraging=false;
	int lastFingerId=-1;
		
	Rect dragSection; 
	
	int  totalPage;
	int  currentPage;
	
	public bool isShowPage;
	
	protected XperiaPlayInput xplayInput;
	protected XperiaPlayUI xplayUI; 
	/// <summary>
	/// For each on-screen button j, the {Index, Kind} pair the key-driven highlight must show when
	/// that button gets pointer focus. Button 0 is Index 0 Kind 1, button 1 is Index 0 Kind 0, and
	/// button 2 is Index 1 Kind 0.
	/// </summary>
	protected int[][] xplayFocusedList = new int[][]{new int[]{0,1},new int[]{0,0},new int[]{1,0}}; 
	
	AudioDynamicObject playSoundScript;
	AudioSource myAudioSource;
	
	public virtual void Awake()
	{
		pageButtons=new CustomButton[buttonTextures.Length];
        for(var i=0;i<pageButtons.Length;i++)
        	pageButtons[i]=new CustomButton(buttonTextures[i]);
	    dragX_Min*=ScreenParameter.getCurrentScaleX(); 
	    
		gui_help.texture=helpTextures[0];
		dragSection = gui_help.pixelInset;
		
		totalPage=helpTextures.Length;
		currentPage=0;
		
		setPageText();
		
		xplayInput = ConstInstance.GetXPlayInputObject();
		xplayUI = ConstInstance.GetXPlayUIObject();

	}
	public virtual void Start()
	{
		playSoundScript=GetComponent("AudioDynamicObject") as AudioDynamicObject; 
		if(xplayUI!=null)
          {
          	xplayUI.Init(); 
          	for (var i = 0; i < buttonTextures.Length; i++)
          	{
          		buttonTextures[i].color = ConstParameter.COLOR_NORMAL;
          	}

          	// Add takes kind then index, as SetShowEffectObject does, so buttons 1 and 0 match
          	// their xplayFocusedList pairs; button 2 gets no key-driven slot.
          	xplayUI.Add(buttonTextures[1].gameObject,0,0);
          	xplayUI.Add(buttonTextures[0].gameObject,1,0);

          	xplayUI.SetObjectMaxKind();
          	xplayUI.SetObjectMaxIndex(0);

            xplayUI.SetShowEffectObject(0,0);
      	}
	}
	public virtual void setDisplayData(GameObject gameObject)
	{
		
	}
	
	public virtual void showPage(bool isShow)
	{
		this.gameObject.SetActiveRecursively(isShow);
    	
    	if(isShow &&xplayUI!=null) 
      	{

          	xplayUI.Init(); 

          	for (var i = 0; i < buttonTextures.Length; i++)
          	{
          		buttonTextures[i].color = ConstParameter.COLOR_NORMAL;
          	}

          	xplayUI.Add(buttonTextures[1].gameObject,0,0);
          	xplayUI.Add(buttonTextures[0].gameObject,1,0);

          	xplayUI.SetObjectMaxKind();
          	xplayUI.SetObjectMaxIndex(0);

            xplayUI.SetShowEffectObject(0,0);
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
			OnButtonQuit();
				
			return;
		}
		

		bool hasinput = true;   
		
		if(xplayInput != null)
        	hasinput = xplayInput.GetKeyboardState();

		if(xplayUI!=null)
		{
			xplayUI.ShowEffect(hasinput);	
			
			if(Utility.onXBtn_check())
			{
				// X does nothing on the page row and quits only from kind 1, index 0.
				if(xplayUI.Kind == 0){}
				else if(xplayUI.Index == 0)
					OnButtonQuit();
			}
      		
			if(Utility.onUpArrow_check())
			{
          		PlaySound(0);
				xplayUI.NextKindShowEffectObject(false);
        	} 							
			else if(Utility.onDownArrow_check())
			{
          		PlaySound(0);
				xplayUI.NextKindShowEffectObject(true);
        	}
       	  	
			// Left and right turn pages only on the page row; on other kinds they move within the
			// row. Left goes through OnButtonUpPage, which shows the next page.
			if(Utility.onLeftArrow_check())
				if(xplayUI.Kind == 0)
					OnButtonUpPage();
				else
					xplayUI.NextIndexShowEffectObject(false);
			else if(Utility.onRightArrow_check())
				if(xplayUI.Kind == 0)
					OnButtonDownPage();
				else
					xplayUI.NextIndexShowEffectObject(true);
					       	
		}

		if(!isDraging)
		{
			for(var j=0;j<pageButtons.Length;j++)
			{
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
						else if(buttonIndex==1)
						{
							OnButtonUpPage();
						}
						else if(buttonIndex==2)
						{
							OnButtonDownPage();
						}
	
					}
					// Returning whenever a button is focused keeps a tap on a button from also
					// starting a swipe this frame.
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
			if(lastFingerId ==-1)
			{
				// Unlike the other menu pages, a drag here must begin inside the help image.
				if(dragSection.Contains(touch.position) )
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
				if(lastFingerId == touch.fingerId)
				{
					// deltaPosition is the move since the previous frame, so a slow drag never
					// turns a page. A rightward swipe shows the previous page and a leftward one
					// the next, and Reset keeps one swipe from turning two pages.
					if(touch.deltaPosition.x>0)
						if(touch.deltaPosition.x>dragX_Min)
						{
							setPreTexture();
							Reset();
							
							return;
						}

					if(touch.deltaPosition.x<0)
						if(touch.deltaPosition.x<-dragX_Min)
						{
							setNextTexture();
							Reset();						
						}
				}
				else if(touch.phase == TouchPhase.Canceled|| touch.phase == TouchPhase.Ended)
					Reset();
			}
			
			
		} 
		
	}
	
	public virtual void setPreTexture()
	{
		// Adding totalPage before the modulo keeps the result non-negative: with 3 pages, page 0
		// becomes (0-1+3)%3 = 2.
		currentPage=(currentPage-1+totalPage)%totalPage;
		if(Debug.isDebugBuild)
			Debug.Log("setPreTexture() currentPage = "+currentPage);
		
		gui_help.texture=helpTextures[currentPage];
		setPageText();
	}
	
	public virtual void setNextTexture()
	{
		// Wraps from last to first: with 3 pages, page 2 becomes (2+1)%3 = 0.
		currentPage=(currentPage+1)%totalPage;
		if(Debug.isDebugBuild)
			Debug.Log("setPreTexture() currentPage = "+currentPage);
		
		gui_help.texture=helpTextures[currentPage];
		setPageText();
	}
	
	public virtual void setPageText()
	{
		// The caption is 1-based, so index 1 of 3 reads 2/3.
		gui_page.text=(currentPage+1)+"/"+totalPage;
	}
	
	public virtual void showPrePage()
	{
		showPage(false);
	}
	
	
	
	public virtual void OnButtonQuit()
	{
		PlaySound(1);

		Application.LoadLevel(LevelLoadFade.GetSceneVersion("MainMenu"));
	}
	public virtual void OnButtonDownPage()
	{
		PlaySound(0);
	    setPreTexture();
	}
	
	public virtual void OnButtonUpPage()
	{
		PlaySound(0);
	    setNextTexture();	
	}
	
	public virtual void PlaySound(int idx)
	{
		if(playSoundScript!=null)
         {
            // The AudioSource returned by the first play is kept and reused later; without an
            // AudioDynamicObject component, nothing plays.
            if(myAudioSource==null)
                  myAudioSource=playSoundScript.PlaySound(idx);
             else              
                  playSoundScript.PlaySound(myAudioSource ,idx);	
         }  
	}
	
	public virtual void Main()
	{
		
	}
}
