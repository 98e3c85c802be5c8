/*
 * Overlay that sends requests to the board server, tracks each request's outcome and then hands
 * control back to whichever host screen is assigned. The set…ConnectStat methods reset the static
 * connectState array, show or hide the overlay, set inScene and queue requests on bbServerManager.
 * Update then takes one reply per frame from the manager's receive queue, stores its data in
 * userInfo or ConstInstance, and records success or failure for that API slot. Once nothing is
 * left to send, checkConnectState decides whether to resume the host through CanToPlay or to show
 * a failure message with the exit and try-again buttons.
 */
using System;
using System.Collections;
using UnityEngine;
using Paladin;
using ConstParameter = Paladin.Util.ConstParameter;
using Utility = Paladin.Util.Utility;
using CustomButton = Paladin.GUI.CustomButton;

[Serializable]
public class ConnectionPage : MonoBehaviour
{
	public MainMenuHandler mainScript;
	public VIPRKMain VIPRKMainScript;
	public LeaderBoardMain leaderBoardMainScript;
	public GiftReceiveMain giftReceiveMainScript;
	public GameControl gameControlScript;
	/// <summary>
	/// Tells Update where to route after success: 0 login or main menu, 1 VIP code, 2 leaderboard,
	/// 3 gift screens, 4 kill-point upload.
	/// </summary>
	private int inScene;
	public BBServerManager bbServerManager;
	public GUITexture loadingTexture;
	public GUITexture textInfoTexture;
	public GUITexture exitTexture;
	public GUITexture tryAgainTexture;
	public GUITexture frameTexture;
	private CustomButton exitButton;
	private CustomButton tryAgainButton;
	public Texture2D[] textInfoPics;
	public TextConnectionState connectionState;
	public bool initGetData;
	public string webBannerURL = String.Empty;
	[NonSerialized]
	public static int[] connectState = ((ConstInstance.buildLocal != Local.ko_KR) ? new int[]{ 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 } : new int[]{ 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 1, 0, 1 });
	public string vipKinInID;
	public bool isReady;
	public UserInfoBBS userInfo = new UserInfoBBS();
	public UserInfoBBS[] topRankUserInfo = new UserInfoBBS[10];
	public bool setLoginConnectStat (string id)
	{
		// An empty id marks a new player: the first slot stays pending and a new id is requested.
		// A known id is given to the manager and the overlay stays hidden.
		bool isNewPlayer = (id == string.Empty);
		connectState = new int[13] { ((!isNewPlayer) ? 1 : 0), 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		userInfo = ConstInstance.getUserInfoData();
		if (isNewPlayer) {
			bbServerManager.getID();
			enabledGameObject(true);
			enableConnectButton(false);			
		}
		else {
			bbServerManager.setID(userInfo.id);
			enabledGameObject(false);			
		}		
		initUserInfo();
		inScene = 0;
		return isNewPlayer;
	}	
	public void setRankConnectStat ()
	{
		// Only the rank slot is left pending, so only the rank reply decides the outcome; the info
		// request's result lands in a slot already at 1 and is ignored.
		connectState = new int[13] { 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1 };
		enabledGameObject(true);
		enableConnectButton(false);
		isReady = false;
		inScene = 2;		
		userInfo = ConstInstance.getUserInfoData();
		if(userInfo.id != string.Empty)
			bbServerManager.setID(userInfo.id);
		bbServerManager.SendTo(new SendData(BBServerManager.API_getInfo));
		bbServerManager.SendTo(new SendData(BBServerManager.API_getRank));
	}
	public void setVIPRKConnectStat (string key_in)
	{
		connectState = new int[13] { 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		enabledGameObject(true);
		enableConnectButton(false);
		isReady = false;
		inScene = 1;
		vipKinInID = key_in;		
		userInfo = ConstInstance.getUserInfoData();
		if(userInfo.id != string.Empty)
			bbServerManager.setID(userInfo.id);
		// vipKinInID is kept so OnButtonTryAgain can resend the same code.
		bbServerManager.SendTo(new SendData(BBServerManager.API_setRecommand, vipKinInID));
	}	
	public void setGiftConnectStat ()
	{
		connectState = new int[13] { 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1 };
		enabledGameObject(true);
		enableConnectButton(false);
		isReady = false;
		inScene = 3;		
		userInfo = ConstInstance.getUserInfoData();
		if(userInfo.id != string.Empty)
			bbServerManager.setID(userInfo.id);
		bbServerManager.SendTo(new SendData(BBServerManager.API_getRecommand));
	}	
	public void setReceiveGiftConnectStat ()
	{
		connectState = new int[13] { 1, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1 };
		enabledGameObject(true);
		enableConnectButton(false);
		isReady = false;
		// Uses scene 3 like setGiftConnectStat, so success also routes the main menu to the gift
		// screen.
		inScene = 3;		
		userInfo = ConstInstance.getUserInfoData();
		if(userInfo.id != string.Empty)
			bbServerManager.setID(userInfo.id);
		bbServerManager.SendTo(new SendData(BBServerManager.API_setSaveItem));
	}	
	public void setKillPointConnectStat (int _point)
	{
		// Every slot starts at 1 and setConnectState never changes it, so this upload can never
		// show a failure; the overlay is not shown either.
		connectState = new int[13] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		isReady = false;
		inScene = 4;
		userInfo = ConstInstance.getUserInfoData();
		if(userInfo.id != string.Empty)
			bbServerManager.setID(userInfo.id);
		bbServerManager.SendTo(new SendData(BBServerManager.API_setPoint, _point.ToString()));
	}
	public void setGiftCountConnectStat ()
	{
		connectState = new int[13] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0 };
		enabledGameObject(true);
		enableConnectButton(false);
		isReady = false;
		inScene = 0;		
		userInfo = ConstInstance.getUserInfoData();
		if(userInfo.id != string.Empty)
			bbServerManager.setID(userInfo.id);
		bbServerManager.SendTo(new SendData(BBServerManager.API_getGift));
	}	
	public void setAuthorizeFailState ()
	{
		enabledGameObject(true);
		connectionState = TextConnectionState.Authorize;
		changeTextInfoTexture(true);
		// The try-again button is hidden, so after an authorization failure only exit is offered.
		if(tryAgainTexture)
			tryAgainTexture.active = false;
	}
	public void Awake ()
	{        
		if (ConstInstance.buildLocal != Local.ko_KR)
			UnityEngine.Object.Destroy(this.gameObject);
	}
	public void Start ()
	{
		if(exitTexture)
			exitButton = new CustomButton(exitTexture);
		if(tryAgainTexture)
			tryAgainButton = new CustomButton(tryAgainTexture);
		// Replaces the 10-entry default so there is one entry per slot in
		// ConstInstance.topRankBBS; the rank reply fills at most this many.
		topRankUserInfo = new UserInfoBBS[ConstInstance.topRankBBS.Length];
		for(int i = 0 ; i < topRankUserInfo.Length ; ++i)
			topRankUserInfo[i] = new UserInfoBBS();
		// At most one host script is expected; with more, the routing and message choices in
		// Update would act for several hosts at once.
		int ref_count = 0;
		if(mainScript)
			++ref_count;
		if(VIPRKMainScript)
			++ref_count;
		if(leaderBoardMainScript)
			++ref_count;
		if(giftReceiveMainScript)
			++ref_count;
		if(gameControlScript)
			++ref_count;
		if(ref_count > 1 && Debug.isDebugBuild)
			Debug.LogError(" *ConnectPage  mainScript | VIPRKMainScript | leaderBoardMainScript | giftReceiveMainScript | gameControlScript are true");
	}
	public void Update () 
	{        
		// In the Authorize state no replies are processed and only the buttons are checked.
		if(connectionState != TextConnectionState.Authorize) {
			if (bbServerManager.receiverDataArray.length > 0) {
					int i = 0;
					// Only the oldest reply is handled each frame; it is removed below whatever
					// its state.
					SendData tempData = (SendData)bbServerManager.receiverDataArray[0];
					if(tempData.state == ConnectState.TimeUp) {
						if(Debug.isDebugBuild) Debug.Log(" *ConnectState.TimeUp - tryCnt : " + tempData.tryCnt);
						// TryAgain is called first and the slot is marked failed only once tryCnt
						// has reached 0 or less.
						bbServerManager.TryAgain(tempData);
						if(tempData.tryCnt <= 0)
							setConnectState(tempData.apiID, -1);
					}
					else if(tempData.state == ConnectState.Fail) {
						if(Debug.isDebugBuild) Debug.Log(" *ConnectState.Fail - tryCnt : " + tempData.tryCnt);
						bbServerManager.TryAgain(tempData);
						if(tempData.tryCnt <= 0)
							setConnectState(tempData.apiID, -1);
					}
					else if(tempData.state == ConnectState.Success) {
						if(Debug.isDebugBuild) Debug.Log(" * ConnectState.Success : API_ID: " +tempData.apiID+" , result : "+tempData.result+" , - tryCnt : "+ tempData.tryCnt);
						int id = tempData.apiID;
						if(id == BBServerManager.API_getID) {
							userInfo.id = tempData.result;
							ConstInstance.userIDBBS = userInfo.id;
							if(ConstInstance.useTNKOfferWall)
								TNKViewer.Instance.actionCompleted();
						}						
						else if(id == BBServerManager.API_setInfo) {
						}
						else if(id == BBServerManager.API_getInfo) {
							// A result of "[]" means no record was found; otherwise hts[0] holds
							// the parsed record for this user.
							if(tempData.result != "[]") {	
								userInfo.playerIdx = bbServerManager.getJsonPlayerIdx(tempData.hts[0]);
								userInfo.flagIdx = bbServerManager.getJsonState(tempData.hts[0]);
								userInfo.friends = bbServerManager.getJsonFriends(tempData.hts[0]);
								userInfo.totalKill = bbServerManager.getJsonTotalpoint(tempData.hts[0]);
								userInfo.weekKill = bbServerManager.getJsonPoint(tempData.hts[0]);
								userInfo.oldRank = bbServerManager.getJsonOldRank(tempData.hts[0]);
								userInfo.weekRank = bbServerManager.getJsonRank(tempData.hts[0]);
								ConstInstance.setUserInfoData(userInfo);
								if(leaderBoardMainScript)
									leaderBoardMainScript.setLeaderBoardData();
							}
							else {
								if(mainScript) {
									mainScript.setPause(true);
									// Writes the slot directly, skipping the pending-only rule in
									// setConnectState, so the login slot is failed even if it was
									// 1; OnButtonExit then quits and OnButtonTryAgain restarts
									// login.
									connectState[BBServerManager.API_getID] = -1;
									enabledGameObject(true);
								}
							}
						}
						else if(id == BBServerManager.API_setRecommand) {							
							// "OK" grants 1000 money and the GetMoney message; "ALREADY" only
							// records that the code was used, and like every other result shows
							// VIPIDError.
							if(tempData.result == "OK") {
								ConstInstance.hasVIPRK = 1;								
								connectionState = TextConnectionState.GetMoney;
								changeTextInfoTexture(true);
								ConstInstance.setPlayerMoney(1000);
								if(VIPRKMainScript)
									VIPRKMainScript.setVIPEnableLoginGameObject(false);								
							}
							else {
								if(tempData.result == "ALREADY") {
									ConstInstance.hasVIPRK = 1;
									if(VIPRKMainScript)									
										VIPRKMainScript.setVIPEnableLoginGameObject(false);	
								}
								connectionState = TextConnectionState.VIPIDError;
								changeTextInfoTexture(true);
							}
						}
						else if(id == BBServerManager.API_getRecommand) {
							// Each parsed entry becomes one gift; on an empty result the previous
							// giftDataBBS and giftNumber stay as they were.
							if(tempData.result != "[]" && tempData.hts.Length > 0) {
								ConstInstance.giftNumber = tempData.hts.Length;
								ConstInstance.giftDataBBS = new GiftDataBBS[ConstInstance.giftNumber];
								i = 0;
								for(; i < tempData.hts.Length ; ++i) {
									GiftDataBBS gift= new GiftDataBBS();
									gift.text = bbServerManager.getJsonMsg(tempData.hts[i]);
									gift.@event = bbServerManager.getJsonEvent(tempData.hts[i]);
									gift.gold = bbServerManager.getJsonValue(tempData.hts[i]);
									ConstInstance.giftDataBBS[i] = gift;
								}
							}							
						}
						else if(id == BBServerManager.API_setPoint) {
							if(tempData.result == "OK")
								ConstInstance.userKillNumber = 0;
						}
						else if(id == BBServerManager.API_getRank) {
							if(tempData.result != "[]") {
								for(i = 0 ; i < tempData.hts.Length ; ++i) {	
									// Entries beyond the local table are skipped, so with 10 slots
									// and 12 entries only the first 10 are stored.
									if(i < topRankUserInfo.Length) {
										topRankUserInfo[i].id = bbServerManager.getJsonNumber(tempData.hts[i]);
										topRankUserInfo[i].playerIdx = bbServerManager.getJsonPlayerIdx(tempData.hts[i]);
										topRankUserInfo[i].flagIdx = bbServerManager.getJsonState(tempData.hts[i]);
										topRankUserInfo[i].friends = bbServerManager.getJsonFriends(tempData.hts[i]);
										topRankUserInfo[i].totalKill = bbServerManager.getJsonTotalpoint(tempData.hts[i]);
										topRankUserInfo[i].weekKill = bbServerManager.getJsonPoint(tempData.hts[i]);
										topRankUserInfo[i].oldRank = bbServerManager.getJsonOldRank(tempData.hts[i]);
										topRankUserInfo[i].weekRank = bbServerManager.getJsonRank(tempData.hts[i]);
										// ConstInstance.topRankBBS receives the same objects, so
										// later edits to either array show in both.
										ConstInstance.topRankBBS[i] = topRankUserInfo[i];
									}
								}
								if(leaderBoardMainScript)									
									leaderBoardMainScript.setLeaderBoardData();
							}
							else
								setConnectState(tempData.apiID, -1);
						}
						else if(id == BBServerManager.API_setSaveItem) {														
							if(tempData.result == "OK") {
								if(giftReceiveMainScript) {
									giftReceiveMainScript.clearPageData();
									// The gifts in giftDataBBS are applied only after the server
									// confirms the save, and only on the gift screen.
									getGiftItem();
								}
							}
							else {
								connectionState = TextConnectionState.FailTryAgain;
								changeTextInfoTexture(true);
							}							
						}
						else if(id == BBServerManager.API_getSaveItem) {
						}
						else if(id == BBServerManager.API_getMyRank) {
						}
						else if(id == BBServerManager.API_getUsableID) {
						}
						else if(id == BBServerManager.API_getPopup) {
							if(tempData.result != "0") {
								webBannerURL = "http://popup.example/gsPopup.asp";
							}
						}
						else if(id == BBServerManager.API_getGift) {
							// Only "1" counts as a pending gift; the main menu reads giftNumber to
							// show or hide its gift marker.
							if(tempData.result == "1")
								ConstInstance.giftNumber = 1;
							else
								ConstInstance.giftNumber = 0;
						}						
						// Marks the slot done only if it was still pending, even when a branch
						// above showed an error message.
						setConnectState(tempData.apiID, 1);
					}
					bbServerManager.receiverDataArray.RemoveAt(0);

					// The outcome is judged only once the send queue is empty and no outcome has
					// been taken yet.
					if(bbServerManager.getSendLength() == 0 && !isReady) {
						int tempState = checkConnectState();
						if(Debug.isDebugBuild) Debug.Log("**conState: "+tempState);
						if(tempState == 1) {
							isReady = true; 
							if(mainScript) {
								CanToPlay(true);
								// Routes by inScene: 0 may open the web banner and updates the
								// gift marker, 2 and 3 move to the leaderboard or gift scene.
								if(inScene == 0) {
									if(webBannerURL != string.Empty)
										StartCoroutine(CallPopUp(webBannerURL));
									mainScript.enabledGiftNew(((ConstInstance.giftNumber > 0) ? true : false));
								}
								else if(inScene == 2)
									mainScript.goLeaderBoardScene();
								else if(inScene == 3)
									mainScript.goGiftReceiveScene();
							}								
							if(leaderBoardMainScript)
								CanToPlay(true);
							if(giftReceiveMainScript)
								CanToPlay(true);
							if(gameControlScript)
								CanToPlay(true);
						}
						else if(tempState == -1) {							
							// The failure message depends on the host: the main menu's login or
							// first load gets FailToPlay, other scenes and hosts get FailTryAgain.
							if(mainScript) {
								if(inScene == 0)
									connectionState = TextConnectionState.FailToPlay;
								else if(inScene == 2)
									connectionState = TextConnectionState.FailTryAgain;
								else if(inScene == 3)
									connectionState = TextConnectionState.FailTryAgain;
							}
							if(VIPRKMainScript)
								connectionState = TextConnectionState.FailTryAgain;
							if(leaderBoardMainScript)
								connectionState = TextConnectionState.FailTryAgain;
							if(giftReceiveMainScript)
								connectionState = TextConnectionState.FailTryAgain;
							setTryAgainButton();
							// Set on failure too, so the buttons below react and no further
							// outcome is taken until a set…ConnectStat call clears it.
							isReady = true;
						}
					}
			}			
			// While waiting, the buttons do not react.
			if(!isReady)
				return;
		}
		if(exitButton != null && Utility.onButtonFocused_check(exitButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) &&
			Utility.onButtonClicked_check(exitButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			OnButtonExit();
		if(tryAgainButton != null && Utility.onButtonFocused_check(tryAgainButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) &&
        	Utility.onButtonClicked_check(tryAgainButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			OnButtonTryAgain();				
	}	
	public void PlaySound (int idx)
	{
		if(mainScript)
			mainScript.PlaySound(idx);
		if(VIPRKMainScript) {
			// For the VIP host any nonzero index becomes 3; idx is changed in place, so the
			// leaderboard and gift hosts would get 3 as well.
			if (idx==0)
				idx = 0;
			else
				idx = 3;
			VIPRKMainScript.PlaySound(idx);
		}
		if(leaderBoardMainScript){
			leaderBoardMainScript.PlaySound(idx);
		}
		if(giftReceiveMainScript) {
			giftReceiveMainScript.PlaySound(idx);
		}
	}
	/// <summary>
	/// Sends the three start-up requests; their results arrive later through Update.
	/// </summary>
	public void initUserInfo ()
	{		
		isReady = false;
		bbServerManager.SendTo(new SendData(BBServerManager.API_getInfo));
		bbServerManager.SendTo(new SendData(BBServerManager.API_getRecommand));
		bbServerManager.SendTo(new SendData(BBServerManager.API_getPopup));
		initGetData = true;
	}	
	public void setConnectState (int _id, int _num)
	{
		// Keeps the first recorded outcome: a slot at 1 ignores results, and a slot at -1 is not
		// turned back into 1 by a late success.
		if(connectState[_id] == 0)
			connectState[_id] = _num;
	}	
	public int checkConnectState ()
	{
		// Any pending slot returns 0 at once, even if a later slot failed; with all slots set, any
		// -1 gives -1. For example {1,-1,1} gives -1, {1,-1,0} gives 0 and all 1s give 1.
		bool ret = true, is_fail = false;
		for(int j = 0 ; j < connectState.Length ; ++j) {
			if(connectState[j] == 0) {
				ret = false;
				break;
			}
			else if(connectState[j] < 0)
				is_fail = true;
		}
		return ((!ret) ? 0 : ((!is_fail) ? 1 : -1));
	}	
	public void setTryAgainButton ()
	{
		enableConnectButton(true);
	}
	public void enableConnectButton (bool is_enable)
	{
		if(exitTexture)
			exitTexture.enabled = is_enable;
		if(loadingTexture)
			loadingTexture.enabled = !is_enable;
		if(tryAgainTexture)
			tryAgainTexture.active = is_enable;
		if(textInfoTexture)
			textInfoTexture.texture = textInfoPics[((!is_enable) ? 0 : (int)connectionState)];
	}
	public void changeTextInfoTexture (bool is_enable)
	{
		// Unlike enableConnectButton there are no null checks, so all three textures and the
		// pictures must be assigned.
		exitTexture.enabled = is_enable;
		loadingTexture.enabled = !is_enable;
		textInfoTexture.texture = textInfoPics[(int)connectionState];
	}
	/// <summary>
	/// Unpauses whichever host is assigned, saves the data that host may have changed, writes the
	/// save file and hides the overlay.
	/// </summary>
	public void CanToPlay (bool _is)
	{
		if(mainScript) {
			if(mainScript.getPause())
				mainScript.setPause(false, false);
		}
		if(VIPRKMainScript) {
			VIPRKMainScript.setPause(false);
			ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		}
		if(leaderBoardMainScript)
			leaderBoardMainScript.setPause(false);
		if(giftReceiveMainScript) {
			giftReceiveMainScript.setPause(false);
			ConstInstance.storeData(StoreDataType.PlayerInfo, true);
			ConstInstance.storeData(StoreDataType.Equipments, true);
		}
		ConstInstance.storeData(StoreDataType.UserInfoBBS, true);
		ConstInstance.writeFile();
		enabledGameObject(false);
	}	
	public void OnButtonExit ()
	{
		PlaySound(1);
		CanToPlay(false);
		if(mainScript) {
			// Quits only from the main menu, and only when login failed or authorization was
			// refused; elsewhere exit just resumes the host.
			if(connectState[BBServerManager.API_getID] == -1 ||  connectionState == TextConnectionState.Authorize) {
				if(Debug.isDebugBuild) Debug.Log(" *Application.Quit();");
				Application.Quit();
			}
		}
	}	
	public void enabledGameObject (bool is_enabled)
	{			
		if(loadingTexture)
			loadingTexture.gameObject.active = is_enabled;
		if(textInfoTexture)
			textInfoTexture.gameObject.active = is_enabled;
		if(exitTexture)
			exitTexture.gameObject.active = is_enabled;
		if(tryAgainTexture)
			tryAgainTexture.gameObject.active = is_enabled;
		if(frameTexture)
			frameTexture.gameObject.active = is_enabled;
	}	
	public void OnButtonTryAgain ()
	{		
		PlaySound(0);
		if(mainScript) { //try again from main
			// Restarts the first failed request in this order: login, then rank, then gift list.
			if(connectState[BBServerManager.API_getID] == -1)
				setLoginConnectStat(String.Empty);
			else if(connectState[BBServerManager.API_getRank] == -1)
				setRankConnectStat();
			else if(connectState[BBServerManager.API_getRecommand] == -1)
				setGiftConnectStat();
		}
		if(VIPRKMainScript) {
			if(connectState[BBServerManager.API_setRecommand] == -1)
				setVIPRKConnectStat(vipKinInID);
		}
		if(leaderBoardMainScript) {
			if(connectState[BBServerManager.API_getRank] == -1)
				setRankConnectStat();
		}
		if(giftReceiveMainScript) {
			// For the gift screen a failed gift list is retried before a failed save.
			if(connectState[BBServerManager.API_getRecommand] == -1)
				setGiftConnectStat();
			else if(connectState[BBServerManager.API_setSaveItem] == -1)
				setReceiveGiftConnectStat();
		}
	}
	public IEnumerator CallPopUp (string web_url)
	{
		if(web_url == string.Empty)
			yield break;
		
		// The elapsed real time, measured after a one-second wait, is only logged in debug builds.
		float execute_time = Time.realtimeSinceStartup;
		GCMFacade.Instance.openWebView(web_url);
		yield return new WaitForSeconds(1f);
		execute_time = Time.realtimeSinceStartup - execute_time;
		if(Debug.isDebugBuild) Debug.Log("OnButtonGameStart openWebView Time ="+ execute_time);
	}
	public void BBSSetInfo (string flag_idx, string plauer_idx)
	{
		// Without a stored user id nothing is sent to the server.
		if(ConstInstance.userIDBBS == string.Empty) {
			if(Debug.isDebugBuild) Debug.Log("BBSSetInfo id is empty!");
		}
		else {
			bbServerManager.bbServerAPI.setInfo(ConstInstance.userIDBBS, flag_idx, plauer_idx);
		}
	}
	public void getGiftItem ()
	{
		int i = 0;
		for(i = 0 ; i < ConstInstance.giftDataBBS.Length ; ++i) {				
			GiftDataBBS giftItem = ConstInstance.giftDataBBS[i];
			// The gold field holds money for event 0 and an item index for events 1 to 4;
			// out-of-range indexes are skipped. For example event 2 with gold 4 updates
			// StoreItemData[1][4].
			if(giftItem.@event == 0) {
				if(giftItem.gold > 0)
					ConstInstance.setPlayerMoney(giftItem.gold);
			}
			else if(giftItem.@event == 1) {
				if(giftItem.gold >= 0 && giftItem.gold < ConstInstance.StoreItemData[0].Length) {
					// A status of 0 is taken as not owned and becomes UNEQUIPED; an owned item
					// keeps its status, and in both cases field 2 is set from LevelData's bonus
					// column.
					if(ConstInstance.StoreItemData[0][giftItem.gold][1] == 0)
						ConstInstance.StoreItemData[0][giftItem.gold][1] = (int)eEquipmentType.UNEQUIPED;
					ConstInstance.StoreItemData[0][giftItem.gold][2] = int.Parse(LevelData.ItemFullData[0][giftItem.gold][LevelData.ITEM_SUBITEM_BONUS]);
				}
			}
			else if(giftItem.@event == 2) {
				if(giftItem.gold >= 0 && giftItem.gold < ConstInstance.StoreItemData[1].Length) {
					if(ConstInstance.StoreItemData[1][giftItem.gold][1] == 0)
						ConstInstance.StoreItemData[1][giftItem.gold][1] = (int)eEquipmentType.UNEQUIPED;
					ConstInstance.StoreItemData[1][giftItem.gold][2] = int.Parse(LevelData.ItemFullData[1][giftItem.gold][LevelData.ITEM_SUBITEM_BONUS]);
				}
			}
			else if(giftItem.@event == 3) {
				if(giftItem.gold >= 0 && giftItem.gold < ConstInstance.StoreItemData[2].Length)
					ConstInstance.StoreItemData[2][giftItem.gold][2] = int.Parse(LevelData.ItemFullData[2][giftItem.gold][LevelData.ITEM_SUBITEM_LIMIT]);
			}
			else if(giftItem.@event == 4) {
				if(giftItem.gold >= 0 && giftItem.gold < ConstInstance.StoreItemData[3].Length) {
					if(ConstInstance.StoreItemData[3][giftItem.gold][1] == 0)
						ConstInstance.StoreItemData[3][giftItem.gold][1] = (int)eEquipmentType.UNEQUIPED;
					ConstInstance.StoreItemData[3][giftItem.gold][2] = int.Parse(LevelData.ItemFullData[3][giftItem.gold][LevelData.ITEM_SUBITEM_LIMIT]);
					// Equipment slot 3 is filled with the gifted item only when nothing is
					// equipped there.
					if(ConstInstance.getEquipmentIndex(3) == -1){							
						ConstInstance.setEquipmentIndex(3, giftItem.gold);						
						ConstInstance.StoreItemData[3][giftItem.gold][1] = (int)eEquipmentType.EQUIPED;
					}
				}
			}
			else if(giftItem.@event == 5) {
				IAPData.instance.setItemStatus(giftItem.gold);
			}
		}    
		// Resets the count after applying every gift, so the main menu's gift marker clears.
		ConstInstance.giftNumber = 0;		
	}

}
