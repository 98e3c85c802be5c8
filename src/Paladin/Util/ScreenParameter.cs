using UnityEngine;

namespace Paladin.Util
{
	// The game's layouts are made for a 960 x 640 screen; the scale takes them to the device's screen.
	public class ScreenParameter
	{
		public const int DESIGN_SCREEN_WIDTH = 960;
		public const int DESIGN_SCREEN_HEIGHT = 640;

		private static int nativeScreenWidth = Screen.width;
		private static int nativeScreenHeight = Screen.height;
		private static float scaleRatio = 1f;

		public static void updateNativeScreen()
		{
			nativeScreenWidth = Screen.width;
			nativeScreenHeight = Screen.height;
		}

		// Reads the screen size again; ratio multiplies the scale.
		public static void updateScale(float ratio)
		{
			nativeScreenWidth = Screen.width;
			nativeScreenHeight = Screen.height;
			scaleRatio = ratio;
		}

		public static int getNativeScreenWidth()
		{
			return nativeScreenWidth;
		}

		public static int getNativeScreenHeight()
		{
			return nativeScreenHeight;
		}

		public static float getCurrentScaleX()
		{
			return (float)nativeScreenWidth / DESIGN_SCREEN_WIDTH * scaleRatio;
		}

		// Left edge of the design screen, centred on the device's screen.
		public static float getCurrentOffsetX()
		{
			return (nativeScreenWidth - DESIGN_SCREEN_WIDTH * getCurrentScaleX()) / 2;
		}

		public static float getCurrentScaleY()
		{
			return (float)nativeScreenHeight / DESIGN_SCREEN_HEIGHT * scaleRatio;
		}
	}
}
