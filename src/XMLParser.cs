/*
 * Takes the text between the first "<MSG>" and the first "</MSG>", trims it and splits it on
 * commas. It returns null when either tag is missing or the closing tag comes before the opening
 * one.
 */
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
                // The offset skips "<", the name and ">", which is 2 plus the name length. For
                // "<MSG>a,b</MSG>" the content starts at 5, giving "a,b" and then ["a","b"].
                int contentstartpos = tagstartpos + 2 + aElementName.Length;
                int length = tagendspos - contentstartpos;
                string content = aXMLString.Substring( contentstartpos, length);

                content = content.Trim();   // 앞 뒤 공백 제거.
			
            // Empty pieces are kept and each piece is not trimmed, so " a, b" yields "a" and " b".
            return content.Split(new char[] { ','});
        }
        return null;
    }
}
