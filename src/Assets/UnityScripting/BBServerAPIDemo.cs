/*
 * Drives BBServerAPI from on-screen test buttons across three Unity callbacks. OnGUI only records
 * the pressed button's code in api_command, and only while no request is pending. Update then runs
 * doCommand, which starts the matching request with fixed sample arguments, moves the code into
 * wait_command and sets waitWWW. Later Update calls poll bbServerAPI, and once it reports done,
 * showResult stores the raw reply and either keeps it as the new id or parses it as a JSON array
 * of records.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BBServerAPIDemo : MonoBehaviour
{		
		/// <summary>
		/// This is true from the moment a request starts until Update sees it finish, and while it
		/// is true every button press is ignored.
		/// </summary>
		public bool waitWWW = false ;
		
		public System.String id ;
		public System.String result ;
		
		public BBServerAPI bbServerAPI ;
		
		/// <summary>
		/// These are the codes for api_command and wait_command; API_NONE (-1) means nothing is
		/// queued or awaited.
		/// </summary>
		public static int API_NONE = -1 ;
		public static int API_getID = 0 ;
		public static int API_setInfo = 1 ;
		public static int API_getInfo = 2 ;
		public static int API_setRecommand = 3 ;
		public static int API_getRecommand = 4 ;
		public static int API_setPoint = 5 ;
		public static int API_getRank = 6 ;
		public static int API_setSaveItem = 7 ;
		public static int API_getSaveItem = 8 ;
		public static int API_getMyRank = 9 ;
		public static int API_getUsableID = 10 ;
		public static int API_getPopup = 11 ;
		
		public int api_command = API_NONE ;
		public int wait_command = API_NONE ;
		
		/// <summary>
		/// Reads the reply as a list of records and calls six getters on each one. The returned
		/// values are discarded, so the only output is the debug log. A getter throws if a record
		/// lacks its key.
		/// </summary>
		public virtual void parseJson()
		{
			Hashtable ht = null ;
			
			ArrayList arraylist = bbServerAPI.getArrayList() ;
			
			if( arraylist != null )
			{
				for( int i = 0 ; i < arraylist.Count ; i ++ )
				{
					ht = arraylist[ i ] as Hashtable ;
		
					// List entries that are not JSON objects fail the as-cast and are skipped
					// here.
					if( ht != null )
					{
						bbServerAPI.getIdx( ht ) ;
						bbServerAPI.getState( ht ) ;
						bbServerAPI.getComment( ht ) ;
						bbServerAPI.getTotalpoint( ht ) ;
						bbServerAPI.getPoint( ht ) ;
						bbServerAPI.getRegdate( ht ) ;
						
						if( Debug.isDebugBuild )
						{
							foreach( string name in ht.Keys )
								Debug.Log( "name: " + name + ",value: " + ht[ name ] ) ;
						}
					}
				}
			}
		}
		
		public virtual void doCommand()
		{
			if( api_command != API_NONE )
			{
				if( Debug.isDebugBuild )
					Debug.Log( "doCommand api_command: " + api_command ) ;
					
				waitWWW = true ;
			
				// The arguments "1234", "10" and "aaaa" are fixed literals, and id is whatever the
				// last getID reply stored.
				if( api_command == API_getID )
					bbServerAPI.getID() ;
				else if( api_command == API_setInfo )
					bbServerAPI.setInfo( id ) ;
				else if( api_command == API_getInfo )
					bbServerAPI.getInfo( id ) ;
				else if( api_command == API_setRecommand )
					bbServerAPI.setRecommand( id, "1234" ) ;
				else if( api_command == API_getRecommand )
					bbServerAPI.getRecommand( id ) ;
				else if( api_command == API_setPoint )
					bbServerAPI.setPoint( id, "10" ) ;
				else if( api_command == API_getRank )
					bbServerAPI.getRank( id ) ;
				else if( api_command == API_setSaveItem )
					bbServerAPI.setSaveItem( id, "aaaa" ) ;
				else if( api_command == API_getSaveItem )
					bbServerAPI.getSaveItem( id, "aaaa" ) ;
				else if( api_command == API_getMyRank )
					bbServerAPI.getMyRank( id ) ;
				else if( api_command == API_getUsableID )
					bbServerAPI.getUsableID( id ) ;
				else if( api_command == API_getPopup )
					bbServerAPI.getPopup() ;
			
				// Moving the code to wait_command tells showResult which reply handler to use.
				// Clearing api_command stops Update from sending the same request again on the
				// next frame.
				wait_command = api_command ;
				api_command = API_NONE ;
			}
		}
		
		public virtual void showResult()
		{
			if( wait_command != API_NONE )
			{
				if( Debug.isDebugBuild )
					Debug.Log( "showResult wait_command: " + wait_command ) ;

				result = bbServerAPI.getResult() ;
				
				// The getID reply is kept as the plain id used by later requests; every other
				// command's reply is parsed as JSON.
				if( wait_command == API_getID )
					id = bbServerAPI.getResult() ;
				else if( wait_command == API_setInfo )
					parseJson() ;
				else if( wait_command == API_getInfo )
					parseJson() ;
				else if( wait_command == API_setRecommand )
					parseJson() ;
				else if( wait_command == API_getRecommand )
					parseJson() ;
				else if( wait_command == API_setPoint )
					parseJson() ;
				else if( wait_command == API_getRank )
					parseJson() ;
				else if( wait_command == API_setSaveItem )
					parseJson() ;
				else if( wait_command == API_getSaveItem )
					parseJson() ;
				else if( wait_command == API_getMyRank )
					parseJson() ;
				else if( wait_command == API_getUsableID )
					parseJson() ;
				else if( wait_command == API_getPopup )
					parseJson() ;
					
				wait_command = API_NONE ;
			}
		}
		
		public virtual void Update() 
		{
			if( waitWWW )
			{
				// Because performURL sets isDone even on failure, showResult also runs after a
				// failed request, with an empty result.
				if( bbServerAPI.checkIsDone() || bbServerAPI.checkIsError() )
				{
					if( bbServerAPI.checkIsDone() )
						showResult() ;
					waitWWW = false ;
				}
			}
		
			// OnGUI runs after Update, so a code queued by a button press is sent on the following
			// frame.
			if( api_command != API_NONE )
				doCommand() ;
		}
		
		public virtual void OnGUI() 
		{
			// The buttons are stacked in rows 50 pixels apart, with a second column at x 220.
			if( GUI.Button(new Rect(10, 50, 200, 40), "getID") )
			{
				if( !waitWWW )
				{
					api_command = API_getID ;
				}
			}
			if( GUI.Button(new Rect(10, 100, 200, 40), "setInfo") )
			{
				if( !waitWWW )
				{
					api_command = API_setInfo ;
				}
			}
			if( GUI.Button(new Rect(220, 100, 200, 40), "getInfo") )
			{
				if( !waitWWW )
				{
					api_command = API_getInfo ;
				}
			}
			
			if( GUI.Button(new Rect(10, 150, 200, 40), "setRecommand") )
			{
				if( !waitWWW )
				{
					api_command = API_setRecommand ;
				}
			}
			if( GUI.Button(new Rect(220, 150, 200, 40), "getRecommand") )
			{
				if( !waitWWW )
				{
					api_command = API_getRecommand ;
				}
			}
			
			if( GUI.Button(new Rect(10, 200, 200, 40), "setPoint") )
			{
				if( !waitWWW )
				{
					api_command = API_setPoint ;
				}
			}
			if( GUI.Button(new Rect(220, 200, 200, 40), "getRank") )
			{
				if( !waitWWW )
				{
					api_command = API_getRank ;
				}
			}
			
			if( GUI.Button(new Rect(10, 250, 200, 40), "setSaveItem") )
			{
				if( !waitWWW )
				{
					api_command = API_setSaveItem ;
				}
			}
			if( GUI.Button(new Rect(220, 250, 200, 40), "getSaveItem") )
			{
				if( !waitWWW )
				{
					api_command = API_getSaveItem ;
				}
			}
			
			if( GUI.Button(new Rect(10, 300, 200, 40), "getMyRank") )
			{
				if( !waitWWW )
				{
					api_command = API_getMyRank ;
				}
			}
			if( GUI.Button(new Rect(220, 300, 200, 40), "getUsableID") )
			{
				if( !waitWWW )
				{
					api_command = API_getUsableID ;
				}
			}
			
			if( GUI.Button(new Rect(10, 400, 200, 40), "getPopup") )
			{
				if( !waitWWW )
				{
					api_command = API_getPopup ;
				}
			}
		}
}
