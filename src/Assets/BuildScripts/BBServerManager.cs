/*
 * Queues requests to a game server and sends them one at a time through bbServerAPI, stepping the
 * exchange forward once per frame in Update. SendTo appends to sendDataArray. Update runs the head
 * entry through doCommand, then polls bbServerAPI until it finishes, fails or runs out of time. It
 * then pushes a copy tagged with its outcome onto receiverDataArray. The getJson helpers read
 * single fields from parsed rows and turn missing or bad values into fixed defaults. The manager
 * only stays active in ko_KR builds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BBServerManager : MonoBehaviour
{
    /// <summary>
    /// Used as a FIFO queue: new requests are added at the end, and only index 0 is ever sent,
    /// timed or removed.
    /// </summary>
    private UnityScript.Lang.Array sendDataArray = new UnityScript.Lang.Array();

	public static int API_NONE = -1;
    public static int API_setInfo = 1;
    public static int API_getInfo = 2;
    public static int API_setRecommand = 3;
    public static int API_getRecommand = 4;
    public static int API_setPoint = 5;
    public static int API_getRank = 6;
    public static int API_setSaveItem = 7;
    public static int API_getSaveItem = 8;
    public static int API_getMyRank = 9;
    public static int API_getUsableID = 10;
    public static int API_getPopup = 11;
    public static int API_getGift = 12;
	/// <summary>
	/// Has no initializer, so it starts at 0, which is the value doCommand and getResult compare
	/// against.
	/// </summary>
	public static int API_getID;
    /// <summary>
    /// Holds a copy of each finished request with its final state, in completion order.
    /// </summary>
    public UnityScript.Lang.Array receiverDataArray = new UnityScript.Lang.Array();
    /// <summary>
    /// True from the moment the head request is dispatched until Update records its outcome; while
    /// true, nothing else is dispatched.
    /// </summary>
    public bool waitWWW;
    public string id;
    public string result;
    public BBServerAPI bbServerAPI;

	public void Start()
	{
        // For other builds the object is destroyed and bbServerAPI stays unset. That makes every
        // later method return early or return its default.
        if (ConstInstance.buildLocal != Local.ko_KR)
            UnityEngine.Object.Destroy(gameObject);
        else
            bbServerAPI = ConstInstance.instance.bbServerAPI;
        if (!bbServerAPI && Debug.isDebugBuild)
            Debug.Log("BBServerManager Awake bbServerAPI is Empty!");
	}

	public void getID()
	{
		SendTo(new SendData (API_getID));
	}
	
	public void setID(string _id)
	{
		id = _id;
	}
	
    public void SendTo(SendData send_data)
    {
        if (Debug.isDebugBuild)
        Debug.Log("BBServerManager SendTo apiID : " + send_data.apiID);
        sendDataArray.Add(send_data);
    }

    public int getSendLength()
    {
        return sendDataArray.length;
    }
    
    /// <summary>
    /// Resets the request for another attempt with a fresh 5 second budget and queues a copy while
    /// attempts remain. For example, tryCnt 3 becomes 2 and is requeued, but tryCnt 1 becomes 0 and
    /// is dropped. The passed object itself is also changed.
    /// </summary>
    public void TryAgain(SendData _data)
    {
        _data.result = string.Empty;
        _data.state = ConnectState.Ready;
        _data.timeUp = 5f;
        _data.tryCnt--;
        if (_data.tryCnt > 0)
            SendTo(new SendData(_data));             
    }

    /// <summary>
    /// Returns null when there is no API or no list; otherwise returns one slot per list entry.
    /// </summary>
    public Hashtable[] parseJson()
    {
        Hashtable[] ja = null;
        if(bbServerAPI) {
            ArrayList hts = bbServerAPI.getArrayList();
            if (hts != null)
            {
                ja = new Hashtable[hts.Count];
                for (int i = 0; i < hts.Count; i++)
                {
                    ja[i] = new Hashtable();
                    // The "as" cast leaves a slot null when its entry is not a Hashtable.
                    ja[i] = hts[i] as Hashtable;
                }
            }
        }
        return ja;
    }

    public string getJsonIdx(Hashtable _ht)
    {
        return bbServerAPI && _ht != null ? bbServerAPI.getIdx(_ht) : String.Empty;
    }

    public string getJsonNumber(Hashtable _ht)
    {
        return bbServerAPI && _ht != null ? bbServerAPI.getNumber(_ht) : String.Empty;
    }

    /// <summary>
    /// A value that fails to parse, or falls outside 0..9, becomes 0. For example, "7" gives 7,
    /// while "12" and "abc" give 0.
    /// </summary>
    public int getJsonState(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getState(_ht), out i);
            if (i < 0 || i > 9)
                i = 0;
            return i;
        }
        return 0;
    }

    public string getJsonComment(Hashtable _ht)
    {
        return bbServerAPI && _ht != null ? bbServerAPI.getComment(_ht) : String.Empty;
    }

    /// <summary>
    /// Negative totals become 0, and so does unparsable text because TryParse leaves 0 on failure.
    /// </summary>
    public int getJsonTotalpoint(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getTotalpoint(_ht), out i);
            if (i < 0)
                i = 0;
            return i;
        }
        return 0;
    }

    public int getJsonPoint(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getPoint(_ht), out i);
            if (i < 0)
                i = 0;
            return i;
        }
        return 0;
    }

    public string getJsonRegdate(Hashtable _ht)
    {
        return bbServerAPI && _ht != null ? bbServerAPI.getRegdate(_ht) : String.Empty;
    }

    public int getJsonPlayerIdx(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getPlayerIdx(_ht), out i);
            if (i < 0)
                i = 0;
            return i;
        }
        return 0;
    }

    public int getJsonFriends(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getFriends(_ht), out i);
            if (i < 0)
                i = 0;
            return i;
        }
        return 0;
    }

    /// <summary>
    /// Without an API or row this returns 99999999, while a negative parsed rank becomes 0.
    /// </summary>
    public int getJsonOldRank(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getOldRank(_ht), out i);
            if (i < 0)
                i = 0;
            return i;
        }
        return 99999999;
    }

    public int getJsonRank(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getRank(_ht), out i);
            if (i < 0)
                i = 0;
            return i;
        }
        return 99999999;
    }

    public string getJsonMsg(Hashtable _ht)
    {
        return bbServerAPI && _ht != null ? bbServerAPI.getMsg(_ht) : String.Empty;
    }

    /// <summary>
    /// Negative values become -1 and a missing API or row gives -1, but unparsable text gives 0
    /// from TryParse.
    /// </summary>
    public int getJsonEvent(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getEvent(_ht), out i);
            if (i < 0)
                i = -1;
            return i;
        }
        return - 1;
    }

    public int getJsonValue(Hashtable _ht)
    {
        if (bbServerAPI && _ht != null)
        {
            int i = 0;
            int.TryParse(bbServerAPI.getValue(_ht), out i);
            if (i < 0)
                i = -1;
            return i;
        }
        return - 1;
    }

	public void doCommand(int _command, string _in_string)
	{
		if (Debug.isDebugBuild)
			Debug.Log("doCommand _command: " + _command + " , _in_string:" + _in_string);
        if (!bbServerAPI)
            return;
		
		// API_getID is tested first, so it wins if another constant ever shares its value.
		// Commands that match no constant, including API_NONE, send nothing.
		if (_command == API_getID)
		         bbServerAPI.getID();
		
		else if (_command == API_setInfo)
         bbServerAPI.setInfo(id, _in_string, _in_string);

		else if (_command == API_getInfo)
        bbServerAPI.getInfo(id);
		
		else if (_command == API_setRecommand)
        bbServerAPI.setRecommand(id, _in_string);

        else if (_command == API_getRecommand)
        bbServerAPI.getRecommand(id);

        else if (_command == API_setPoint)
        bbServerAPI.setPoint(id, _in_string);

		else if (_command == API_getRank)
        bbServerAPI.getRank(id);

        else if (_command == API_setSaveItem)
        bbServerAPI.setSaveItem(id, _in_string);

        else if (_command == API_getSaveItem)
        bbServerAPI.getSaveItem(id, _in_string);
		
		else if (_command == API_getMyRank)
        bbServerAPI.getMyRank(id);

        else if (_command == API_getUsableID)
        bbServerAPI.getUsableID(id);

        else if (_command == API_getPopup)
        bbServerAPI.getPopup();

        else if (_command == API_getGift)
        bbServerAPI.getGift(id); 


	}

    /// <summary>
    /// _command arrives boxed, so object.Equals compares the int values, not the references.
    /// </summary>
    public string getResult(object _command, SendData _data)
    {
        if (Debug.isDebugBuild)
            Debug.Log("getResult _command: " + _command);		
        if (!bbServerAPI)
            return null;
		
		result = bbServerAPI.getResult();

		// A successful getID reply becomes the id that later commands send.
		if (object.Equals(_command, API_getID))
            id = bbServerAPI.getResult();
		
		else if (object.Equals(_command, API_getInfo))
            _data.hts = parseJson();
		
		else if (object.Equals(_command, API_getRecommand))
            _data.hts = parseJson();
		
		else if (object.Equals(_command, API_getRank))
            _data.hts = parseJson();

        return result;

    }	
	
	
    public void Update()
    {
        if (!bbServerAPI)
            return;
        if (!waitWWW)
        {
            if (sendDataArray.length > 0)
            {                
                var sd = sendDataArray[0] as SendData;
				// Only an id equal to String.Empty counts as missing; a null id does not drop
				// requests. A dropped request never reaches receiverDataArray.
				if (id == String.Empty && sd.apiID != API_getID)
				{
					 sendDataArray.RemoveAt(0);
				}
				else
				{
                doCommand(sd.apiID, sd.inString);
                sd.state = ConnectState.WaitResult;
                waitWWW = true;
				}
            }
        }
        else
        {
            if (sendDataArray.length > 0)
            {
                var sd = sendDataArray[0] as SendData;
                // The budget is counted in seconds of frame time. With the 5 second budget set by
                // TryAgain, about 300 frames at 60 fps pass before the timeout.
                sd.timeUp -= Time.deltaTime;

                if (bbServerAPI.checkIsDone() || bbServerAPI.checkIsError() || sd.timeUp < 0)
                {         				    
					// Outcome precedence is error, then done, then timeout. So a response that
					// arrives on the same frame the time runs out still counts as Success.
					if (bbServerAPI.checkIsError())
					    sd.state = ConnectState.Fail;
					else if (bbServerAPI.checkIsDone()) {
					    sd.result = getResult(sd.apiID, sd);
					    sd.state = ConnectState.Success;
					}
					else if (sd.timeUp < 0)
					    sd.state = ConnectState.TimeUp;
					else 
					    sd.state = ConnectState.Fail;

                    // The copy goes out before the head is removed and waitWWW is cleared. This
                    // lets the next frame dispatch the following request.
                    receiverDataArray.Add(new SendData(sd));                    
                    sendDataArray.RemoveAt(0);                   
					 				
                    waitWWW = false;
                }
            }
        }

    }

}
