/// <summary>
/// Serializable record holding a VIP ID, text, an event number and gold.
/// </summary>
[System.Serializable]
public class GiftDataBBS{
	public string VIPID;
	public string text;
	public int @event;
	public int gold;
}
