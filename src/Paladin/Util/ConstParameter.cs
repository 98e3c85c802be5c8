using UnityEngine;

namespace Paladin.Util
{
	// Button colours (GUITexture colour 0.5 grey shows the texture as drawn).
	public class ConstParameter
	{
		public static Color COLOR_NORMAL = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public static Color COLOR_FOCUSED = new Color(0.75f, 0.75f, 0.75f, 0.5f);
		public static Color COLOR_CLICKED = new Color(0.35f, 0.35f, 0.35f, 0.5f);
		public static Color COLOR_DISABLED = new Color(0.25f, 0.25f, 0.25f, 0.35f);
	}
}
