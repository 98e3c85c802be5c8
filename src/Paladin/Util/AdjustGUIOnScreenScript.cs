using UnityEngine;

namespace Paladin.Util
{
	// Fits a GUITexture laid out for the 960 x 640 design screen to the device's screen, and scales it
	// about a pivot (aligmentPivot, in the texture's design pixels; its centre unless set).
	public class AdjustGUIOnScreenScript : MonoBehaviour
	{
		public enum ScaleType { ScaleWithScreenWidth }
		// Bottom: the scaled texture keeps its bottom edge and what passes the screen is cut at the top.
		public enum CropMode { Bottom }
		public enum Scale_Alignment { Center_Center }

		public ScaleType scaleMode = ScaleType.ScaleWithScreenWidth;
		public CropMode cropMode = CropMode.Bottom;
		public Vector2 aligmentPivot = Vector2.zero;
		// The texture's centre as laid out, in design pixels.
		public float texCenterX;
		public float texCenterY;

		private Vector2 baseSize;
		private float currentScale = 1f;
		// The screen fit applied so far (CalcAdjustGUI); baseSize and the pivot are design pixels.
		private float fitScale = 1f;

		public void Awake()
		{
			// The design size is taken from the inset as laid out. A pivot of zero means unset and
			// becomes the centre, so the exact bottom-left corner cannot be chosen as a pivot.
			Rect inset = guiTexture.pixelInset;
			baseSize = new Vector2(inset.width, inset.height);
			texCenterX = inset.x + inset.width / 2;
			texCenterY = inset.y + inset.height / 2;
			if (aligmentPivot == Vector2.zero)
				aligmentPivot = baseSize / 2;
			currentScale = 1f;
		}

		public void CalcAdjustGUI()
		{
			// Divides out the fit applied before, so repeated calls do not compound. For example,
			// a fit of 1.5 then 2.0 scales by 2/1.5 the second time.
			float scale = ScreenParameter.getCurrentScaleX() / fitScale;
			Rect inset = guiTexture.pixelInset;
			guiTexture.pixelInset = new Rect(inset.x * scale, inset.y * scale, inset.width * scale, inset.height * scale);
			fitScale = ScreenParameter.getCurrentScaleX();
		}

		// Scales the texture to rate times its size, keeping its pivot where it is.
		public void setScale(float rate)
		{
			scaleAbout(aligmentPivot, rate);
		}

		public void setScale(float rate, Scale_Alignment alignment)
		{
			// Always scales about the centre; the alignment argument is not read.
			scaleAbout(baseSize / 2, rate);
		}

		private void scaleAbout(Vector2 pivot, float rate)
		{
			Rect inset = guiTexture.pixelInset;
			pivot *= fitScale;
			// The pivot's current screen position, which stays fixed. For example, with x 100,
			// pivot 50, fit 1, scale 1 and rate 2, it stays at 150 and the new x is 50.
			Vector2 point = new Vector2(inset.x + pivot.x * currentScale, inset.y + pivot.y * currentScale);
			guiTexture.pixelInset = new Rect(point.x - pivot.x * rate, point.y - pivot.y * rate, baseSize.x * fitScale * rate, baseSize.y * fitScale * rate);
			currentScale = rate;
		}
	}
}
