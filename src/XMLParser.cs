using UnityEngine;
using System;
using Paladin;


[System.Serializable]
public class XMLParser
{
	virtual public string[] ParseString(string aXMLString)
	{
		
		return GetElementAttributes( aXMLString, "MSG");
	 
	}

    string[] GetElementAttributes(string aXMLString,string aElementName) 
	{
        int tagstartpos = aXMLString.IndexOf("<" + aElementName + ">");
        int tagendspos = aXMLString.IndexOf("</" + aElementName + ">");

        if( tagstartpos > -1 && tagendspos > tagstartpos )
        {
                int second = tagstartpos + 2 + aElementName.Length;
                int length = tagendspos - second;
                string temp = aXMLString.Substring( second, length);

                temp = temp.Trim();   // 앞 뒤 공백 제거.
			
            return temp.Split(new char[] { ','});
        }
        return null;
    }
}
