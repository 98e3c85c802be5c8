/*
 * Converts TNK offer-wall points into game money. A positive balance is consumed, and the spend
 * response adds the points to the player's money and saves it. Resuming from background rechecks
 * the balance when the TNK wall is enabled.
 */
using UnityEngine;
using Paladin;

[System.Serializable]
public class MyTNKAndroidEventHandler : TNKAndroidEventListener 
{
	public override void getUpdatePointsEvent(int points) 
	{		
		base.getUpdatePointsEvent(points);
		

		if(points>0)
		{	
			TNKViewer.Instance.consume(points, Debug.isDebugBuild);
		}


	}
	
	public override void getSpendPointsResponseEvent(int points)
	{
		base.getSpendPointsResponseEvent(points);
			
		changePointtoMoney(points);
	}

	public override void changePointtoMoney(int points)
	{

				
		// The update happens before writeFile so the save includes it.
		ConstInstance.updatePlayerMoney(points);
		ConstInstance.writeFile();

		new TNKAndroidManager().getUpdateMoney();
	}
	
	public override void OnApplicationPause( bool pause)
	{
		if (Debug.isDebugBuild) Debug.Log("OnApplicationPause():" + pause);

		// 백그라운드 끝났을때 잔여 포인트 확인.
		if(pause== false)
		if( ConstInstance.useTNKOfferWall) TNKViewer.Instance.getBalance(Debug.isDebugBuild);
	}
}
