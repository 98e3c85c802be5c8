/*
 * Detail page for one leaderboard record, with arrow buttons that cycle the player picture and the
 * flag through their texture arrays when the record belongs to the local user. setPageData fills
 * the texts and pictures and remembers the starting indices. checkChangeIdx compares against those
 * indices, so LeaderBoardMain.returnToLeaderBoardPage knows whether to save and send.
 * setIsPlayerSelf shows or hides the four arrows, and Update polls them only while isPlayerSelf is
 * true; the return button hands control back to mainScript's coroutine.
 */
using UnityEngine;
using Paladin;

[System.Serializable]
public class PlayerInfoPage : MonoBehaviour 
{
	public LeaderBoardMain mainScript = null;
	
	public GUITexture 	playerPicTexture = null;
	public GUITexture 	playerArrowLTexture = null;
	public GUITexture 	playerArrowRTexture = null;
	Paladin.GUI.CustomButton playerArrowLButton;
	Paladin.GUI.CustomButton playerArrowRButton;
	
	public GUIText			idDataText = null;
	
	public GUITexture 	flagPicTexture = null;
	public GUITexture 	flagArrowLTexture = null;
	public GUITexture 	flagArrowRTexture = null;
	Paladin.GUI.CustomButton flagArrowLButton;
	Paladin.GUI.CustomButton flagArrowRButton;
	
	public GUIText			friendNumDataText = null;
	public GUIText			totalKillDataText = null;
	public GUIText			weekKillDataText = null;
	public GUIText			oldRabkDataText = null;
	public GUIText			weekRankDataText = null;
	
	public GUITexture 	returnTexture = null;
	Paladin.GUI.CustomButton returnButton;
	
	/// <summary>
	/// Current indices into playerPics and flagPics; LeaderBoardMain reads them when saving.
	/// </summary>
	public int playerPicIndex = 0;
	public int flagPicIndex = 0;
	public Texture2D[] 	playerPics;
	public Texture2D[] 	flagPics;
	
	/// <summary>
	/// Indices as loaded by setPageData; checkChangeIdx compares against them.
	/// </summary>
	private int savePlayerPicIdx = 0;
	private int saveFlagPicIex = 0;
	
	public bool isPlayerSelf = true;
	private bool isPause = false;
	
	//-----------------------------------
	// sound control 
	//-----------------------------------
	AudioDynamicObject 	playSoundScript = null;
	AudioSource myAudioSource = null;
	
	public virtual void Start () 
  	{
		playSoundScript = GetComponent("AudioDynamicObject") as AudioDynamicObject;

		playerArrowLButton = new Paladin.GUI.CustomButton(playerArrowLTexture);
		playerArrowRButton = new Paladin.GUI.CustomButton(playerArrowRTexture);
		flagArrowLButton = new Paladin.GUI.CustomButton(flagArrowLTexture);
		flagArrowRButton = new Paladin.GUI.CustomButton(flagArrowRTexture);
		
		// Applies the inspector value of isPlayerSelf to the arrow textures at start.
		setIsPlayerSelf(isPlayerSelf);
		
		// The return button is optional; Update skips it when it was never created.
		if(returnTexture)
      		returnButton = new Paladin.GUI.CustomButton(returnTexture);
	}
	
	public virtual void Update () 
  	{
		if(isPause)
			return;
		
		// The arrows react only for the local user's record; other records can only be viewed.
		if(isPlayerSelf)
		{
			// for player pageArrowLeft 
			if (Paladin.Util.Utility.onButtonFocused_check(playerArrowLButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(playerArrowLButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				choosePlayerPic(false);
			}
				
			if (Paladin.Util.Utility.onButtonFocused_check(playerArrowRButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(playerArrowRButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				choosePlayerPic(true);
			}	
			
			// for flag pageArrowLeft 
			if (Paladin.Util.Utility.onButtonFocused_check(flagArrowLButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(flagArrowLButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				chooseFlagPic(false);
			}
				
			if (Paladin.Util.Utility.onButtonFocused_check(flagArrowRButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(flagArrowRButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				chooseFlagPic(true);
			}
		}
			
		// return button
		if (returnButton != null 
				&& Paladin.Util.Utility.onButtonFocused_check(returnButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED)
				&& Paladin.Util.Utility.onButtonClicked_check(returnButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
		{
			OnButtonReturn();
		}
  	}
	
	public virtual void setPause(bool pause)
	{
		isPause = pause;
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
	
	public virtual void choosePlayerPic(bool idx_add)
	{
		PlaySound(0);
		
		if(idx_add)
		{
			playerPicIndex ++;
			// Wraps in both directions, e.g. with 4 pictures, forward from 3 goes to 0 and back
			// from 0 goes to 3.
			if(playerPicIndex >= playerPics.Length)
			{
				playerPicIndex = 0;
			}
		}
		else
		{
			playerPicIndex --;
			if(playerPicIndex < 0)
			{
				playerPicIndex = playerPics.Length - 1; 
			}
		}
		
		playerPicTexture.texture = playerPics[playerPicIndex];
		
	}
	
	public virtual void chooseFlagPic(bool idx_add)
	{
		PlaySound(0);
		
		if(idx_add)
		{
			flagPicIndex ++;
			if(flagPicIndex >= flagPics.Length)
			{
				flagPicIndex = 0;
			}
		}
		else
		{
			flagPicIndex --;
			if(flagPicIndex < 0)
			{
				flagPicIndex = flagPics.Length - 1; 
			}
		}
		
		// The same wrap as for the picture. The rows later look the chosen index up in
		// LeaderBoardMain.flagPics, which is a separate array from this one.
		flagPicTexture.texture = flagPics[flagPicIndex];
	}
	
	public virtual void OnButtonReturn()
	{
		PlaySound(3);
		
		// Started on mainScript rather than here; without mainScript the click only plays the
		// sound.
		if(mainScript)
			mainScript.StartCoroutine(mainScript.returnToLeaderBoardPage());
	}
	
	//------------------------------------------------
	// public member function
	//------------------------------------------------
	public virtual bool checkChangeIdx()
	{
		// True if either index differs from what setPageData loaded; cycling back to the starting
		// picture counts as no change.
		return (savePlayerPicIdx != playerPicIndex
				|| saveFlagPicIex != flagPicIndex);
	}
	
	public virtual void setPageData(UserInfoBBS user_info)
	{
		idDataText.text = user_info.id;
		
		// The record's indices are used directly as positions in playerPics and flagPics.
		playerPicIndex = user_info.playerIdx;
		playerPicTexture.texture = playerPics[playerPicIndex];
		
		flagPicIndex = user_info.flagIdx;
		flagPicTexture.texture = flagPics[flagPicIndex];
		
		friendNumDataText.text = user_info.friends.ToString();
		totalKillDataText.text = user_info.totalKill.ToString();
		weekKillDataText.text = user_info.weekKill.ToString();
		oldRabkDataText.text = user_info.oldRank.ToString();
		weekRankDataText.text = user_info.weekRank.ToString();
	
		// Saved after the indices are set, so a freshly loaded record reports no change.
		savePlayerPicIdx = playerPicIndex;
		saveFlagPicIex = flagPicIndex;
	}
	
	public virtual void setIsPlayerSelf(bool isSelf)
	{
		// Only toggles the arrow textures; Update separately gates the arrow buttons on
		// isPlayerSelf.
		isPlayerSelf = isSelf;
		
		// for player pageArrowLeft 
		playerArrowLTexture.enabled = isPlayerSelf;
		playerArrowRTexture.enabled = isPlayerSelf;
		
		flagArrowLTexture.enabled = isPlayerSelf;
		flagArrowRTexture.enabled = isPlayerSelf;
	}
}
