using UnityEngine;

namespace Paladin.Util
{
	// Fits a GUITexture laid out for the 960 x 640 design screen to the device's screen.
	public class AdjustGUIOnScreenScript : MonoBehaviour
	{
		public enum ScaleType { ScaleWithScreenWidth }
		// Bottom: the scaled texture keeps its bottom edge and what passes the screen is cut at the top.
		public enum CropMode { Bottom }

		public ScaleType scaleMode = ScaleType.ScaleWithScreenWidth;
		public CropMode cropMode = CropMode.Bottom;

		public void CalcAdjustGUI()
		{
			float scale = ScreenParameter.getCurrentScaleX();
			Rect inset = guiTexture.pixelInset;
			guiTexture.pixelInset = new Rect(inset.x * scale, inset.y * scale, inset.width * scale, inset.height * scale);
		}
	}
}
