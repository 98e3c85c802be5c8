/*
 * Declares eight enums; all but SM_UI number their members one by one from zero.
 */
using UnityEngine;

public enum SM_KIND        { Play, BuyGun, SelectTab, BuyBullet, Return}
/// <summary>
/// Play, BuyGun, PrimaryGun, BuyBullet and Quit all equal 0, so ToString on zero may return any of
/// them; SecondaryGun, Grenade and Equipment are 1, 2 and 3.
/// </summary>
public enum SM_UI          { Play = 0, BuyGun = 0, PrimaryGun = 0, SecondaryGun, Grenade, Equipment, BuyBullet = 0, Quit = 0 }
/// <summary>
/// Max is 6, one past Armor at 5.
/// </summary>
public enum SM_SOUND_LIST  { Button = 0, Error, BuyBullet, Back, Buy, Armor, Max }
public enum TP_UI          { No, Yes}
public enum TextConnectionState { Start, FailToPlay, FailTryAgain, VIPIDError, GetMoney, Authorize, Max }
public enum smallLocalTexturesID { Point =  0, Accuracy , HIWave ,TotalScore , CashBonus , BestScore , StageName}
public enum localTexturesID  { Hurt = 0, Accuracy , Kill,TotalScore , CashBonus , BestScore ,StageName , HiWave}
/// <summary>
/// None comes last, at 14.
/// </summary>
public enum pluginType { AdMob = 0, GoogleIAB, DianJinOfferBanner, GCM, LGIAP, KTIAP, TStoreIAP, TapJoy, TNKOfferWall, YijifenOfferWall, GoogleGamePlay,FENC_CMIAP,FENC_MMIAP, FENC_CTIAP, None}
