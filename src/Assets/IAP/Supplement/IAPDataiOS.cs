/*
 * Holds static lookup data for iOS in-app purchases. Each purchase message is stored in four
 * languages. Two parallel eight-entry arrays, productID and isConsumable, are read through the
 * index constants below.
 */
using UnityEngine;

public class IAPDataiOS : MonoBehaviour
{
	public static int removeADIdx = 0;
	
	/// <summary>
	/// All four message arrays list their languages in the same order, so one language index
	/// selects the matching entry from any of them.
	/// </summary>
	public static string [] buyFinishInfoTxt = new string[]{"Purchase Successful!",
																						"購入しました！",
																						"购买成功!",
																						"購買成功!"};
	
	public static string [] buyFailedInfoTxt = new string[]{"Can't connect to the iTunes Store, Please try again later!",
																						"iTunes Storeに接続できません。後でもう一度やり直してください!",
																						"无法连结到 itunes store，请稍候再试！",
																						"無法連結到 itunes store，請稍候再試！"};
	
	public static string [] restoreInfoTxt = new string[]{"Click OK to restore the transaction receipt of Non-Consumable IAP items?",
																						"クリックして非消耗IAPプロダクトのトランザクションをリストアする？",
																						"按下OK取回非消耗性IAP项目的交易收据？",
																						"按下OK取回非消耗性IAP項目的交易收據？"};
	
	public static string [] restoreFinishInfoTxt = new string[]{"Restore IAP Successful!",
																						"購入記録を復元しました!",
																						"恢复购买成功",
																						"恢復購買成功"};
	
	/// <summary>
	/// Each index constant selects the same slot in productID and isConsumable; for example
	/// money1Idx is 1, which gives productID[1] with isConsumable[1] true.
	/// </summary>
	public static int money1Idx = 1;
	public static int money2Idx = 2;
	public static int money3Idx = 3;
	public static int money4Idx = 4;
	public static int passAllStageIdx = 5;

	public static int freeBulletIdx = 6;
	public static int freeGrenadeIdx = 7;

	
	public static string [] productID = new string[]{
										  "GSIAP0001",
										  "GSIAP0002",
										  "GSIAP0003",
										  "GSIAP0007",
										  "",
										  "GSIAP0004",
										  "GSIAP0008",
										  "GSIAP0006"
										};
	
	/// <summary>
	/// This array must stay the same length and order as productID, because both are read with the
	/// same index.
	/// </summary>
	public static bool[] isConsumable = new bool[]{false,
										  true,
										  true,
										  true,
										  true,
										  false,
										  false,
										  false
										};
	
}
