/*
 * Holds one server call: its API id and input text, timeUp (default 5) and tryCnt (default 3), and
 * the reply text, connection state and parsed records.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class SendData 
{
	public int apiID ;
	public string inString ;
	public float timeUp = 5.0f ;
	public string result ;
	public ConnectState state ;
	public Hashtable[] hts ;
	public int tryCnt = 3 ;
	
	/// <summary>
	/// Copies each field, but the hts array is shared by reference rather than duplicated.
	/// </summary>
	public SendData( SendData _data )
	{
		apiID = _data.apiID ;
		inString = _data.inString ;
		timeUp = _data.timeUp ;
		result = _data.result ;
		state = _data.state ;
		hts = _data.hts ;
		tryCnt = _data.tryCnt ;
	}

	/// <summary>
	/// Constructors that do not set timeUp or tryCnt keep the field defaults of 5 and 3.
	/// </summary>
	public SendData( int _apiID, string _inString )
	{
		apiID = _apiID ;
		inString = _inString ;
	}

	public SendData( int _apiID, string _inString, float _timeUp )
	{
		apiID = _apiID ;
		inString = _inString ;
		timeUp = _timeUp ;
	}

	public SendData( int _apiID )
	{
		apiID = _apiID ;
	}

	public SendData( int _apiID, float _timeUp )
	{
		apiID = _apiID ;
		timeUp = _timeUp ;
	}

	public SendData( int _apiID, string _inString, string _result, ConnectState _state )
	{
		apiID = _apiID ;
		inString = _inString ;
		result = _result ;
		state = _state ;
	}
}
