/*
 * Sets the GUITexture's pixelInset in Awake to the first entry of textureRect, because ID_960_640
 * is 0; an empty array leaves the inset unchanged.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;
using UnityScript.Lang;

[System.Serializable]
public class DynamicAdjustGUITexture : UnityEngine.MonoBehaviour
{
    public UnityEngine.Rect[] textureRect;
    private int ID_960_640;
    private int ID_1024_768 = 1;
    public virtual void Awake()
    {
        if (UnityScript.Lang.Extensions.get_length(textureRect) == 0)
        {
            return;
        }
        this.gameObject.guiTexture.pixelInset = textureRect[ID_960_640];
    }
    public virtual void Main()
    {
    }
}
