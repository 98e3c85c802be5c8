using UnityEngine;

// A HUD bar (HP, armour, kills, revive countdown): the GUITexture's width shows value / max.
public class BloodBar : MonoBehaviour
{
	private float maxValue;
	private float fullWidth = -1;

	public void init(float value, float max)
	{
		if (fullWidth < 0) fullWidth = guiTexture.pixelInset.width;
		maxValue = max;
		setBarWidth(value);
	}

	public void setBarWidth(float value)
	{
		if (fullWidth < 0) fullWidth = guiTexture.pixelInset.width;
		Rect inset = guiTexture.pixelInset;
		inset.width = (maxValue <= 0) ? 0 : fullWidth * Mathf.Clamp01(value / maxValue);
		guiTexture.pixelInset = inset;
	}
}
