/*
 * Represents a named node that holds a value and a UnityScript array for child tags. Children
 * starts empty, and the constructor sets only the name and value.
 */
using System;

[System.Serializable]
public class XMLTag
{	

	public string Name;
	public object Value = null;
	public UnityScript.Lang.Array Children = new UnityScript.Lang.Array();

	public XMLTag(string aName, object aValue)
	{
		Name = aName;
		Value = aValue;
	}
}
