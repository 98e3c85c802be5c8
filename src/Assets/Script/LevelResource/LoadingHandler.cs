/*
 * Shows a loading tip as wrapped text for the en_US build, or as a texture for other locales,
 * enabling only the element in use.
 */
using UnityEngine;
using Paladin.Util;

public class LoadingHandler : MonoBehaviour
{
	
	public GUITexture gui_loading = null;
	public GUITexture gui_loading2 = null;
	public GUIText gui_tip = null;
	public GUITexture gui_tip2 = null;
	
	public int chars_per_Line = 36;
	
	private bool isCropOffset_Fix = false;
	
	public void Awake()
	{
	}

	// Use this for initialization
	public void Start()
	{
		if (!isCropOffset_Fix)
		{
			isCropOffset_Fix = true;
			AdjustGUIOnScreenScript gaos = (AdjustGUIOnScreenScript)gui_loading.GetComponent(typeof(AdjustGUIOnScreenScript));
		}
	}
	
	public void setTip()
	{
		if(ConstInstance.buildLocal == Local.en_US)
		{
			gui_tip.enabled = true;
			gui_tip2.enabled = false;
			// Wraps the tip at chars_per_Line characters per line, 36 by default.
			gui_tip.text = Utility.lineWrap(ConstInstance.getLoadingTip(),chars_per_Line,true);
		}
		else
		{
			gui_tip.enabled = false;
			gui_tip2.enabled = true;
			gui_tip2.texture = ConstInstance.getLoadingTipTexture();
		}
	}
}
