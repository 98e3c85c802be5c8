using UnityEngine;

// The Korean game server's data (ko_KR builds): the player's server record, the weekly top ten, the gift box,
// the recommend (VIP) code and the kills not yet sent; and the platform switches read by the common scripts.
public partial class ConstInstance
{
	// The Main scene's server client, on its own object kept with this one (it destroys itself outside ko_KR).
	public BBServerAPI bbServerAPI = null;

	public static string userIDBBS = "";
	private static UserInfoBBS userInfoBBS = newUserInfoBBS();
	public static UserInfoBBS[] topRankBBS = newTopRankBBS();
	public static int giftNumber = 0;
	public static GiftDataBBS[] giftDataBBS = new GiftDataBBS[0];
	// 1 once a recommend ID was registered on the server.
	public static int hasVIPRK = 0;
	// Kills made since the last upload the server accepted.
	public static int userKillNumber = 0;
	public static bool hasConnectBBS = false;

	// Survey builds show forSurveyText on the screens holding a SurveyInfo.
	public static bool isForSurvey = false;
	public static string forSurveyText = "";

	private static UserInfoBBS newUserInfoBBS()
	{
		UserInfoBBS info = new UserInfoBBS();
		info.id = "";
		return info;
	}

	private static UserInfoBBS[] newTopRankBBS()
	{
		UserInfoBBS[] ranks = new UserInfoBBS[10];
		for (int i = 0; i < ranks.Length; i++)
			ranks[i] = new UserInfoBBS();
		return ranks;
	}

	public static UserInfoBBS getUserInfoData()
	{
		return userInfoBBS;
	}

	public static void setUserInfoData(UserInfoBBS info)
	{
		userInfoBBS = info;
	}

	// UserInfoBBS record: playerIdx,flagIdx,friends,totalKill,weekKill,oldRank,weekRank,hasVIPRK,userKillNumber,id
	static partial void storeServerData(StoreDataType type, bool save)
	{
		if (type != StoreDataType.UserInfoBBS)
			return;
		UserInfoBBS info = userInfoBBS;
		if (save)
		{
			PreviewLabs.PlayerPrefs.SetString(type.ToString(), string.Join(",", new string[] {
				info.playerIdx.ToString(), info.flagIdx.ToString(), info.friends.ToString(),
				info.totalKill.ToString(), info.weekKill.ToString(), info.oldRank.ToString(), info.weekRank.ToString(),
				hasVIPRK.ToString(), userKillNumber.ToString(), info.id ?? "" }));
			return;
		}
		string[] values = PreviewLabs.PlayerPrefs.GetString(type.ToString()).Split(new char[] { ',' }, 10);
		if (values.Length < 10)
			return;
		info = new UserInfoBBS();
		info.playerIdx = parseRecordInt(values[0]);
		info.flagIdx = parseRecordInt(values[1]);
		info.friends = parseRecordInt(values[2]);
		info.totalKill = parseRecordInt(values[3]);
		info.weekKill = parseRecordInt(values[4]);
		info.oldRank = parseRecordInt(values[5]);
		info.weekRank = parseRecordInt(values[6]);
		hasVIPRK = parseRecordInt(values[7]);
		userKillNumber = parseRecordInt(values[8]);
		info.id = values[9];
		userInfoBBS = info;
		userIDBBS = info.id;
	}

	private static int parseRecordInt(string text)
	{
		int value;
		return int.TryParse(text, out value) ? value : 0;
	}
}
