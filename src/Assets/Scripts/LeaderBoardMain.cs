/*
 * Runs the leaderboard scene: rows filled from ConstInstance.topRankBBS plus rows for the local
 * user, and a player info page that opens when a row is chosen. Start fills the rows through
 * setLeaderBoardData and hides the info page. A row click comes back through OnButtonChoose, which
 * swaps the pages and sets isInPlayerPage. Back input or the info page's return button then runs
 * returnToLeaderBoardPage; if the picture or flag was changed, it saves the new indices into the
 * local user record, refreshes the rows, stores and writes the data and sends it through
 * connectionPageScript. Rows at index 10 and beyond always show the local user.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LeaderBoardMain : MonoBehaviour 
{
	/// <summary>
	/// Vertical pixel step between rows used by RunTest; the negative default places each row below
	/// the one before it.
	/// </summary>
	public float 	setPosYUnit = -45;
	public LeaderBoardData[] boardDataScript;
	
	/// <summary>
	/// Index of the row chosen last.
	/// </summary>
	public int buttonIndex = 0;
	
	//------------------------------------------------
	// LeaderBoard Page & Player info page
	//------------------------------------------------
  public GameObject leaderBoardPage = null;
   
  public PlayerInfoPage playerInfoPageScript = null;
  public GameObject playerInfoPage = null;
	
  public 	GUITexture exitTexture = null;
  
  // button define.
	Paladin.GUI.CustomButton exitButton;
	
	//--------------------------------------------
	// common parameter for object 
	//--------------------------------------------
	public string backlevelName = "";	// backlevel'sname for exit use. 
	//-----------------------------------
	// sound control 
	//-----------------------------------
	AudioDynamicObject 	playSoundScript = null;
	AudioSource myAudioSource = null;
     
     public Texture2D[] flagPics = null;
     
     /// <summary>
     /// Decides what back input does in Update: go back to the list when true, leave the scene when
     /// false.
     /// </summary>
     public bool isInPlayerPage = false;

	private bool isPause = false;		// for network connecting use...//
	
	//---------------------------------------------------------
	// Server connection Page
	//---------------------------------------------------------
	public ConnectionPage connectionPageScript = null;
			
			
//---------------------------------------------------------
// protected member function
//---------------------------------------------------------
	public virtual void Awake()
	{
		if(ConstInstance.beforeSceneName != string.Empty)
		{
			string[] _levelName = ConstInstance.beforeSceneName.Split("_"[0]);
			if(_levelName.Length > 0)
				backlevelName = _levelName[0];
			else
				backlevelName = ConstInstance.beforeSceneName;
		}
		else
		{
			if(Debug.isDebugBuild)
				Debug.LogError("beforeSceneName is Empty!");
		}
	}
			
	public virtual void Start () 
  	{
		playSoundScript = GetComponent("AudioDynamicObject") as AudioDynamicObject;
		
		exitButton = new Paladin.GUI.CustomButton(exitTexture);

		setLeaderBoardData();
		
		enablePlayerInfoPage(false);
	}
	
	[ContextMenu ("Set Pos")]
  	public virtual void RunTest()
  	{
  		int _idx = 0;
  		
  		// LeaderBoardData[]...
		for(_idx = 0;_idx < boardDataScript.Length;_idx ++)
		{
			if(boardDataScript[_idx])
			{
				boardDataScript[_idx].mainScript = this;
				boardDataScript[_idx].itemIndex = _idx;
				
				if(_idx > 0)
				{
					// noText..
					boardDataScript[_idx].noText.pixelOffset = boardDataScript[0].noText.pixelOffset +
																new Vector2(0, _idx*setPosYUnit);
					// The label is the 1-based position; row 0 keeps its own text.
					boardDataScript[_idx].noText.text = (_idx+1) + ".";
					
					// flagTexture..
					Rect	flag_inset = boardDataScript[0].flagTexture.pixelInset;
					boardDataScript[_idx].flagTexture.pixelInset = new Rect(
						flag_inset.x, flag_inset.y + _idx*setPosYUnit,
						flag_inset.width, flag_inset.height);
					
					// idText...
					boardDataScript[_idx].idText.pixelOffset = boardDataScript[0].idText.pixelOffset +
																new Vector2(0, _idx*setPosYUnit);
					
					// killerText...
					boardDataScript[_idx].killerText.pixelOffset = boardDataScript[0].killerText.pixelOffset +
																new Vector2(0, _idx*setPosYUnit);
					
					// buttonRectTexture..
					Rect	button_inset = boardDataScript[0].buttonRectTexture.pixelInset;
					boardDataScript[_idx].buttonRectTexture.pixelInset = new Rect(
						button_inset.x, button_inset.y + _idx*setPosYUnit,
						button_inset.width, button_inset.height);
					
					// Row 10, the first local-user row, gets the highlight material.
					if(_idx == 10)
						boardDataScript[_idx].setColor(true);
				}	
			}
		}
	}
	
	public virtual void Update () 
  	{
  		if(isPause)
			return;
  	  	
  	  	// Back input closes the info page if it is open, and otherwise leaves the scene.
  	  	if(Paladin.Util.Utility.onBack_check())
		{
			if(isInPlayerPage)
			{
				StartCoroutine(returnToLeaderBoardPage());
			}
			else
			{
				OnButtonReturn();
			}
		}
		else
		{
			// Exit
			if (Paladin.Util.Utility.onButtonFocused_check(exitButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(exitButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				OnButtonReturn();
			}	
		}
  	}

	public virtual void PlaySound(int idx)
	{
		if (playSoundScript != null)
		{
			if (myAudioSource == null)
			{
				myAudioSource = playSoundScript.PlaySound(idx);
			}
			else
			{
				playSoundScript.PlaySound(myAudioSource, idx);
			}
		}			
	}

	public virtual bool getPause()
	{
		return isPause;
	}

	public virtual void setPause(bool pause)
	{
		isPause = pause;
	}
		
//---------------------------------------------------------
// public member function
//---------------------------------------------------------
	public virtual void OnButtonReturn()
	{
		PlaySound(3);
		Application.LoadLevel(LevelLoadFade.GetSceneVersion("MainMenu"));
	} 
	
	public virtual void enableLeaderBoardPage(bool is_enable)
	{
		if(leaderBoardPage)
			leaderBoardPage.SetActiveRecursively(is_enable);
	}
	
	public virtual void enablePlayerInfoPage(bool is_enable)
	{
		if(playerInfoPage)
			playerInfoPage.SetActiveRecursively(is_enable);
	}
	
	public virtual void OnButtonChoose(int _idx)
	{
		PlaySound(0);

		buttonIndex = _idx;
		
		enableLeaderBoardPage(false);
		enablePlayerInfoPage(true);
	
		if(playerInfoPageScript)
		{
			// Rows below 10 come from the top-rank table and can be edited only if their id
			// matches the local user; other rows show the local user's own record and can always
			// be edited.
			if(_idx < 10)
			{
				playerInfoPageScript.setPageData(ConstInstance.topRankBBS[_idx]);
				playerInfoPageScript.setIsPlayerSelf(ConstInstance.userIDBBS == ConstInstance.topRankBBS[_idx].id);
			}
			else
			{
				playerInfoPageScript.setPageData(ConstInstance.getUserInfoData());
				playerInfoPageScript.setIsPlayerSelf(true);
			}
		}
		
		isInPlayerPage = true;
	}
	
	public virtual IEnumerator returnToLeaderBoardPage()
  	{
  		PlaySound(3);
  		
  		enableLeaderBoardPage(true);
		enablePlayerInfoPage(false);
		
		isInPlayerPage = false;
		
		// Nothing is saved or sent unless the info page reports a changed picture or flag index.
		if(playerInfoPageScript && playerInfoPageScript.checkChangeIdx())
		{
			// With no local id the changes are dropped; the pages have already been switched back.
			if(ConstInstance.userIDBBS == string.Empty)
			{
				if(Debug.isDebugBuild)
					Debug.Log("BBSSetInfo id is empty!");
				yield break;
			}
			
			// The record is updated and written back before the rows are refreshed, so
			// updatePlayerPageData sees the new indices.
			UserInfoBBS get_info = ConstInstance.getUserInfoData();
			get_info.playerIdx = playerInfoPageScript.playerPicIndex;
			get_info.flagIdx = playerInfoPageScript.flagPicIndex;
			ConstInstance.setUserInfoData(get_info);
			
		   	updatePlayerPageData();
		   	
		   	ConstInstance.storeData(StoreDataType.UserInfoBBS, true);
		   	ConstInstance.writeFile();
		   	
			// The flag index is sent first and the picture index second, both as strings.
			connectionPageScript.BBSSetInfo(playerInfoPageScript.flagPicIndex.ToString(), 
											playerInfoPageScript.playerPicIndex.ToString());
			// The coroutine waits one second after the request before it ends.
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// Replaces any top-rank entry that has the local id with the updated local record, so both the
	/// table and the rows show the new flag.
	/// </summary>
	public virtual void updatePlayerPageData()
	{
		int _idx;
		for(_idx = 0; _idx < boardDataScript.Length; _idx++)
		{
			if(_idx < 10)
			{
				if(ConstInstance.topRankBBS[_idx].id == ConstInstance.userIDBBS)
					 ConstInstance.topRankBBS[_idx] = ConstInstance.getUserInfoData();
				
				boardDataScript[_idx].setPageData(ConstInstance.topRankBBS[_idx]);
			}
			else
			{
				boardDataScript[_idx].setPageData(ConstInstance.getUserInfoData());
			}
		}
	}
	
	public virtual void setLeaderBoardData()
	{
		int _idx;
		for(_idx = 0; _idx < boardDataScript.Length; _idx++)
		{
			if(_idx < 10)
			{
				UserInfoBBS user_info = ConstInstance.topRankBBS[_idx];
				// Entries with weekRank 0 get their texts hidden, and because LeaderBoardData
				// checks killerText.enabled, their rows cannot be clicked either.
				if(user_info.weekRank == 0)
					boardDataScript[_idx].enabledPageData(false);
				else
					boardDataScript[_idx].enabledPageData(true);
					
				// Highlights the row whose id matches the local user.
				boardDataScript[_idx].setColor(user_info.id == ConstInstance.userIDBBS);
				boardDataScript[_idx].setPageData(user_info);
			}
			else
			{
				// Local-user rows are neither hidden nor recoloured here.
				boardDataScript[_idx].setPageData(ConstInstance.getUserInfoData());
			}
		}
	}
	
	/// <summary>
	/// Rows use this to turn a record's flagIdx into the flag texture.
	/// </summary>
	public virtual Texture2D getFlagPic(int _idx)
	{
		return flagPics[_idx];
	}
}
