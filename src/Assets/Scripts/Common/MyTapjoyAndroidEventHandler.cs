/*
 * Converts Tapjoy points into game money. A positive balance is spent in full and remembered in
 * serverPoints, because the spend response only carries a string. The response then credits that
 * remembered amount. Earned-points events and resuming the app request the balance again.
 */
using UnityEngine;
using Paladin;

[System.Serializable]
public class MyTapjoyAndroidEventHandler : TapjoyAndroidEventListener 
{
	
	/// <summary>
	/// Holds the amount between the spend request and its response. It is reset to 0 after
	/// crediting, so a repeated response adds nothing.
	/// </summary>
	public  int  serverPoints = 0;

	public override void getUpdatePointsEvent(int points) 
	{		
		base.getUpdatePointsEvent(points);


		if(points>0)
		{	
		// 0을 보낸다면  동작하지 않지만 안위험하다.
		TapjoyAndroid.spendTapPoints(points); 
		serverPoints = points;

		}
	}
	
	public override void getSpendPointsResponseEvent(string param)
	{
		base.getSpendPointsResponseEvent(param);
	
		changePointtoMoney(serverPoints);
		serverPoints = 0;
	}

	public override void changePointtoMoney(int point)
	{
		ConstInstance.updatePlayerMoney(point);
		ConstInstance.writeFile();
		new TapjoyAndroidManager().getUpdateMoney();
	}
	
	public override void earnedTapPointsEvent(string param)
    {
    	base.earnedTapPointsEvent(param);
    	TapjoyAndroid.getTapPoints();
    }

	public override void OnApplicationPause( bool pause)
	{
		if (Debug.isDebugBuild) Debug.Log("OnApplicationPause():" + pause);

		// 백그라운드 끝났을때 잔여 포인트 확인.
		if(pause== false)
		if( ConstInstance.useTapJoy) TapjoyAndroid.getTapPoints();
	}
}
