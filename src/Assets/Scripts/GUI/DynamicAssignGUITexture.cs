/*
 * Gives the GUITexture the first entry of guiTextures at Start, because ID_ANDROID is 0, and lets
 * SetOtherTexture swap in the first entry of guiTexturesOther.
 */
using System;
using UnityEngine;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;
using UnityScript.Lang;

[System.Serializable]
public class DynamicAssignGUITexture : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D[] guiTextures;
    private int ID_ANDROID;
    private int ID_IOS = 1;
    private int ID_ANDROID_TABLET = 2;
    private int ID_IOS_IPAD = 3;
    public UnityEngine.Texture2D[] guiTexturesOther;
    public virtual void Awake()
    {
    }
    public virtual void Start()
    {
        if (UnityScript.Lang.Extensions.get_length(guiTextures) == 0)
        {
            return;
        }
        this.gameObject.guiTexture.texture = guiTextures[ID_ANDROID];
    }
    public virtual void SetOtherTexture()
    {
        if (UnityScript.Lang.Extensions.get_length(guiTexturesOther) == 0)
        {
            return;
        }
        // An empty array or a null first entry leaves the current texture in place.
        if (guiTexturesOther[ID_ANDROID] != null)
        {
            this.gameObject.guiTexture.texture = guiTexturesOther[ID_ANDROID];
        }
    }
    public virtual void Main()
    {
    }
}
