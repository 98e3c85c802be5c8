/// <summary>
/// Serializable user profile; VIPRKMain updates playerIdx and flagIdx from picture choices.
/// </summary>
[System.Serializable]
public class UserInfoBBS{
	public string id;
	
	public int playerIdx;
	public int flagIdx;
	
	public int friends;
	public int totalKill;
	public int weekKill;
	
	public int oldRank;
	public int weekRank;
}
