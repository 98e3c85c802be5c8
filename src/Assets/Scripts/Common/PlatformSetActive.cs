/*
 * Keeps this object active only when isTablet matches the scene version. Tablet objects survive
 * only when the version is "_p", and all others only when it is not.
 */
using UnityEngine;

using Paladin.Util;

[System.Serializable]
public class PlatformSetActive : MonoBehaviour 
{
	public bool		isTablet = false;

	public virtual void Awake()
	{
		ScreenParameter.updateNativeScreen();

        string version = LevelLoadFade.GetSceneVersion(string.Empty);
        Debug.Log(" * getSceneVersion : " + version);


		if(version == "_p")
		{
			if(!isTablet) gameObject.SetActiveRecursively(false);
		}
		else
		{
			if(isTablet) gameObject.SetActiveRecursively(false);
		}
	}
}
