/*
 * One row of the leaderboard: it shows rank, flag, id and weekly kills from a UserInfoBBS record,
 * and passes clicks on its row rect to LeaderBoardMain together with its itemIndex.
 * LeaderBoardMain.RunTest sets mainScript and itemIndex, and the row ignores input while the main
 * page is paused.
 */
using UnityEngine;
using Paladin;

[System.Serializable]
public class LeaderBoardData : MonoBehaviour 
{
	public LeaderBoardMain mainScript = null;
	
	public GUIText noText = null;
	public GUITexture flagTexture = null;
	public GUIText idText = null;
	public GUIText killerText = null;
	
	public GUITexture buttonRectTexture;
	
	public 	Material 		fontMaterial = null;
	public 	int	itemIndex;
	Paladin.GUI.CustomButton button;
	
	public virtual void Start () 
	{
		button = new Paladin.GUI.CustomButton(buttonRectTexture);
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(mainScript && mainScript.getPause())
			return;
		
		// Rows hidden by enabledPageData(false) have killerText disabled, so they cannot be
		// chosen.
		if(killerText.enabled 
			&& Paladin.Util.Utility.onButtonFocused_check(button, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED) 
			 && Paladin.Util.Utility.onButtonClicked_check(button, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
		{
			OnButtonChoose();
		}
	}
	
	/// <summary>
	/// true applies fontMaterial and false clears it; LeaderBoardMain passes true for the local
	/// user's row.
	/// </summary>
	public virtual void setColor(bool is_enable)
	{
		if(is_enable)
		{
			noText.material = fontMaterial;
			idText.material = fontMaterial;
			killerText.material = fontMaterial;
		}
		else
		{
			noText.material = null;
			idText.material = null;
			killerText.material = null;
		}
	}
	
	
	public virtual void OnButtonChoose()
	{
		if(mainScript != null)
			mainScript.OnButtonChoose(itemIndex);
	}
	
	public virtual void setPageData(UserInfoBBS user_info)
	{
		noText.text = user_info.weekRank.ToString();
		// Looking up the flag needs mainScript; without it the flag keeps its previous texture.
		if(mainScript)
    	   	flagTexture.texture = mainScript.getFlagPic(user_info.flagIdx);
    	idText.text = user_info.id;
    	killerText.text = user_info.weekKill.ToString();
	}	
	
	public virtual void enabledPageData(bool is_enabled)
	{
		noText.enabled = is_enabled;
    	flagTexture.enabled = is_enabled;
    	idText.enabled = is_enabled;
    	killerText.enabled = is_enabled;
	}		
}
