// Stand-in for the KakaoLink plugin (sends an invitation message through KakaoTalk): KakaoTalk is not signed in
// on this machine, so nothing is sent.
using UnityEngine;

public class KaKaoLink
{
	static KaKaoLink link;

	public static KaKaoLink instance()
	{
		if (link == null)
			link = new KaKaoLink();
		return link;
	}

	public void sendAppData(int operatorChannel, int locale, bool isPaidVersion, string url, string message, bool debug)
	{
		Debug.Log("KakaoLink: not signed in, message not sent");
	}
}
