using UnityEngine;
using Paladin.Util;

// The sniper scope camera: its screen rect is laid out for the 960 x 640 design screen and fitted to the device's screen.
public class AdjustSniperCamera : MonoBehaviour
{
	public void Awake()
	{
		float scale = ScreenParameter.getCurrentScaleX();
		Camera sniperCamera = GetComponent<Camera>();
		Rect rect = sniperCamera.pixelRect;
		sniperCamera.pixelRect = new Rect(rect.x * scale, rect.y * scale, rect.width * scale, rect.height * scale);
	}
}
