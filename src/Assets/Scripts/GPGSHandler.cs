using UnityEngine;
using Paladin.GUI;
using Paladin.Util;

[System.Serializable]
public class GPGSHandler : MonoBehaviour
{
    public GUITexture gameCenterBG;
    public GUITexture[] buttonTextures;

	//! @brief default Constructor to build count of buttonTextures with default value, NULL.
    public GPGSHandler() {
        // This gives the inspector three empty slots by default. Serialized scene values replace
        // it.
        buttonTextures = new GUITexture[3];
    }
}
