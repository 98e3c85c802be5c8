using UnityEngine;

namespace Paladin.GUI
{
	// A GUITexture used as a button (Paladin.Util.Utility checks its focus and clicks).
	public class CustomButton
	{
		public GUITexture guiTexture;

		public CustomButton(GUITexture texture)
		{
			guiTexture = texture;
		}
	}
}
