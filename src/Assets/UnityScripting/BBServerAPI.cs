/*
 * Sends the game's server requests as HTTP GET queries and exposes their outcome through polled
 * fields. Each public request method builds a query string and starts performURL as a coroutine.
 * performURL clears result, isDone, isError and arraylist, waits for the WWW download, stores the
 * response text or raises isError, and then sets isDone. Callers poll checkIsDone and
 * checkIsError, then read getResult or getArrayList, and pass each record Hashtable to the key
 * getters, which look up the names held in the static BB_API_ constants. All requests share these
 * fields, so each new request wipes the previous outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ System.Serializable ]
public class BBServerAPI : MonoBehaviour {

	public static System.String BB_API_IDX = "idx";			// API_getPopup
	
	public static System.String BB_API_NUMBER = "number";	// API_setInfo, API_getInfo, API_getMyRank, API_getUsableID
	public static System.String BB_API_STATE = "state";		// API_setInfo, API_getInfo
	public static System.String BB_API_COMMENT = "comment";	// API_getInfo, API_getSaveItem
	
	public static System.String BB_API_TOTALPOINT = "totalpoint";	// API_getInfo
	public static System.String BB_API_POINT = "point";				// API_getInfo
	
	public static System.String BB_API_REGDATE = "regdate";	// API_getInfo

	/// <summary>
	/// The reply field names differ from the constant names here: BB_API_PLAYERIDX reads "role" and
	/// BB_API_FRIENDS reads "cnt".
	/// </summary>
	public static System.String BB_API_PLAYERIDX = "role";	// API_setRecommand
	public static System.String BB_API_FRIENDS = "cnt";		// API_setRecommand
	
	public static System.String BB_API_OLDRANK = "before_rank";	// API_getRank
	public static System.String BB_API_RANK = "cur_rank";			// API_getRank
	
	public static System.String BB_API_MSG = "msg";			// API_getUsableID
	public static System.String BB_API_EVENT = "event";		// API_getPopup
	public static System.String BB_API_VALUE = "value";		// API_getPopup
	
	/// <summary>
	/// These hold the outcome of the most recent performURL run and are overwritten when the next
	/// request starts.
	/// </summary>
	public System.String result ;
	public ArrayList arraylist ;
	
	public bool isDone = false ;
	public bool isError = false ;
	
	/// <summary>
	/// Outside the ko_KR build, Awake removes the whole GameObject this component sits on.
	/// </summary>
	public virtual void Awake()
	{
		if( ConstInstance.buildLocal != Local.ko_KR )				
			Destroy( this.gameObject ) ;
	}
	
	public virtual void getID()
	{
		// A null phone number is sent as an empty parameter, because ?? swaps in an empty string
		// before escaping.
		string url = "https://gameapi.example/getID.asp?phonenum=" + System.Uri.EscapeDataString( AndroidUtilities.getPhoneNumber( Debug.isDebugBuild ) ?? "" ) + "&aid=" + AndroidUtilities.getAndroidID( Debug.isDebugBuild ) ;
		
		StartCoroutine( performURL( url ) ) ;
	}
	
	public virtual void setInfo( string id )
	{
		// This overload sends "0" for both state and role.
		setInfo( id, "0", "0" ) ;
	}
	
	public virtual void setInfo( string id, string state, string role )
	{
		// id, state and role go into the query as given, without escaping.
		string url = "https://gameapi.example/setInfo.asp?number=" + id + "&state=" + state + "&role=" + role ;
		
		StartCoroutine( performURL( url ) ) ;
	}
	
	public virtual void getInfo( string id )
	{
		string url = "https://gameapi.example/getInfo.asp?number=" + id ;

		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void setRecommand( string id, string rid )
	{
		string url = "https://gameapi.example/setRecommand.asp?number=" + id + "&rnumber=" + rid ;
		
		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void getRecommand( string id )
	{
		string url = "https://gameapi.example/getGift.asp?number=" + id ;
		
		StartCoroutine( performURL( url ) ) ;
	}
	
	public virtual void setPoint( string id, string point )
	{
		string url = "https://gameapi.example/setPoint.asp?number=" + id + "&point=" + point ;
		
		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void getRank( string id )
	{
		string url = "https://gameapi.example/getRanking.asp" ;
		
		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void setSaveItem( string id, string itemname )
	{
		string url = "https://gameapi.example/setSaveItem.asp?number=" + id + "&itemname=" + System.Uri.EscapeDataString( itemname ?? "" ) ;
		
		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void getSaveItem( string id, string itemname )
	{
		string url = "https://gameapi.example/getSaveItem.asp?number=" + id + "&itemname=" + System.Uri.EscapeDataString( itemname ?? "" ) ;
		
		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void getMyRank( string id )
	{
		string url = "https://gameapi.example/getMyRank.asp?number=" + id ;
		
		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void getUsableID( string id )
	{
		string url = "https://gameapi.example/getUsableID.asp?number=" + id ;
		
		StartCoroutine( performURL( url ) ) ;
	}

	public virtual void getPopup()
	{
		string url = "https://gameapi.example/getPopup.asp" ;
		
		StartCoroutine( performURL( url ) ) ;
	}
	
	public virtual void getGift( string id )
	{
		string url = "https://gameapi.example/getisgift.asp?number=" + id ;
		
		StartCoroutine( performURL( url ) ) ;
	}
	
	public virtual void InsertItemInfo( int gameID, int marketID, int isPaid, string itemCode, string itemName, int itemPrice )
	{
		// This method and InsertBuyItemLog go to a separate logging host. String fields are
		// escaped, and numeric ones are appended as decimal text.
		string url = "https://itemlog.example:50008/InsertItemInfo.asp?gameID=" + gameID + "&marketID=" + marketID + "&isPaid=" + isPaid + "&itemCode=" + System.Uri.EscapeDataString( itemCode ?? "" ) + "&itemName=" + System.Uri.EscapeDataString( itemName ?? "" ) + "&itemPrice=" + itemPrice ;
		
		StartCoroutine( performURL( url ) ) ;
	}
	
	public virtual void InsertBuyItemLog( int gameID, int marketID, int isPaid, string itemCode )
	{
		string url = "https://itemlog.example:50008/InsertBuyItemLog.asp?gameID=" + gameID + "&marketID=" + marketID + "&isPaid=" + isPaid + "&phoneNum=" + System.Uri.EscapeDataString( AndroidUtilities.getPhoneNumber( Debug.isDebugBuild ) ?? "" ) + "&itemCode=" + System.Uri.EscapeDataString( itemCode ?? "" ) ;
		
		StartCoroutine( performURL( url ) ) ;
	}
	
	/// <summary>
	/// performURL sets isDone at its end whether or not the request failed; isError tells the two
	/// cases apart.
	/// </summary>
	public virtual bool checkIsDone()
	{
		return isDone ;
	}
	
	public virtual bool checkIsError()
	{
		return isError ;
	}
	
	public virtual System.String getResult()
	{
		return result ;
	}
	
	public virtual ArrayList getArrayList()
	{
		// The current result is parsed again on every call and the list is stored in arraylist.
		// Until a request succeeds, result is empty.
		arraylist = parseJsonArray( result ) ;
		return arraylist ;
	}
	
	private ArrayList parseJsonArray( System.String json )
	{
		ArrayList temp = MiniJsonExtensions.arrayListFromJson( json ) ;
		
		if( Debug.isDebugBuild )
			Debug.Log( "parseJsonArray array: " + temp ) ;
		
		return temp ;
	}

	private Hashtable parseJsonHashTable( System.String json )
	{
		return MiniJsonExtensions.hashtableFromJson( json );
	}
	
	/// <summary>
	/// Each getter reads one key from a parsed record and returns its text. A missing key makes the
	/// Hashtable indexer return null, and ToString on that null throws NullReferenceException.
	/// </summary>
	public virtual System.String getIdx( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getIdx: " + ht[ BB_API_IDX ] ) ;
			
		return ht[ BB_API_IDX ].ToString() ;
	}
	
	public virtual System.String getNumber( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getNumber: " + ht[ BB_API_NUMBER ] ) ;
		
		return ht[ BB_API_NUMBER ].ToString() ;
	}
	
	public virtual System.String getState( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getState: " + ht[ BB_API_STATE ] ) ;
		
		return ht[ BB_API_STATE ].ToString() ;
	}
	
	public virtual System.String getComment( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getComment: " + ht[ BB_API_COMMENT ] ) ;
		
		return ht[ BB_API_COMMENT ].ToString() ;
	}
	
	public virtual System.String getTotalpoint( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getTotalpoint: " + ht[ BB_API_TOTALPOINT ] ) ;
		
		return ht[ BB_API_TOTALPOINT ].ToString() ;
	}
	
	public virtual System.String getPoint( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getPoint: " + ht[ BB_API_POINT ] ) ;
		
		return ht[ BB_API_POINT ].ToString() ;
	}
	
	public virtual System.String getRegdate( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getRegdate: " + ht[ BB_API_REGDATE ] ) ;
		
		return ht[ BB_API_REGDATE ].ToString() ;
	}
	
	public virtual System.String getPlayerIdx( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getPlayerIdx: " + ht[ BB_API_PLAYERIDX ] ) ;
		
		return ht[ BB_API_PLAYERIDX ].ToString() ;
	}
	
	public virtual System.String getFriends( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getFriends: " + ht[ BB_API_FRIENDS ] ) ;
		
		return ht[ BB_API_FRIENDS ].ToString() ;
	}

	public virtual System.String getOldRank( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getOldRank: " + ht[ BB_API_OLDRANK ] ) ;
		
		return ht[ BB_API_OLDRANK ].ToString() ;
	}

	public virtual System.String getRank( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getRank: " + ht[ BB_API_RANK ] ) ;
		
		return ht[ BB_API_RANK ].ToString() ;
	}

	public virtual System.String getMsg( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getMsg: " + ht[ BB_API_MSG ] ) ;
		
		return ht[ BB_API_MSG ].ToString() ;
	}

	public virtual System.String getEvent( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getEvent: " + ht[ BB_API_EVENT ] ) ;
		
		return ht[ BB_API_EVENT ].ToString() ;
	}

	public virtual System.String getValue( Hashtable ht )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "getValue: " + ht[ BB_API_VALUE ] ) ;
		
		return ht[ BB_API_VALUE ].ToString() ;
	}
	
	public virtual IEnumerator performURL( System.String url )
	{
		if( Debug.isDebugBuild )
			Debug.Log( "peformURL url: " + url ) ;
		
		// These are reset before the download so that a poller does not see the previous request's
		// outcome while this one is in flight.
		result = System.String.Empty ;
		isDone = false ;
		arraylist = null ;
		isError = false ;
		
		WWW www = new WWW( url );

		// The coroutine is suspended here until the download finishes, whether it succeeds or
		// fails.
		yield return www;
		
		if( www.error != null )
		{
			if( Debug.isDebugBuild )
				Debug.Log( www.error ) ;
				
			// On failure, result stays empty because it was cleared above.
			isError = true ;
		}
		else
		{
			result = www.text ;
			
			if( Debug.isDebugBuild )
				Debug.Log( "peformURL result: " + result ) ;
		}
		
		// isDone is set last, after result or isError, so a poller that sees isDone can already
		// read them.
		isDone = true ;
	}
	
	/// <summary>
	/// Waits for isDone by adding each frame's Time.deltaTime. With a timeout of 5 at 60 frames per
	/// second, it gives up after about 300 frames. It only ends and does not report whether the
	/// request finished.
	/// </summary>
	public virtual IEnumerator waitWWW( float timeout )
	{
		float elapsedTime = 0 ;
		
		while( !isDone )
		{
			elapsedTime += Time.deltaTime ;
			if( elapsedTime >= timeout )
				break ;
				
			if( Debug.isDebugBuild )
				Debug.Log( "peformURL elapsedTime: " + elapsedTime ) ;

			yield return 2 ;
		}
	}
}
