using UnityEngine;

namespace Paladin.GUI
{
	// A GUITexture used as a button. It remembers the finger that pressed it, so that
	// Paladin.Util.Utility reports its click once, when that finger is released over it.
	public class CustomButton
	{
		public GUITexture guiTexture;
		public int pressedFingerId = -1;

		public CustomButton(GUITexture texture)
		{
			guiTexture = texture;
		}

		public void reset(Color color)
		{
			pressedFingerId = -1;
			guiTexture.color = color;
		}
	}
}
