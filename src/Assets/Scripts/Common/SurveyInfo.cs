/*
 * Enables the survey notice background and text when the build is set for a survey, and fills the
 * text from ConstInstance.forSurveyText. Any piece left unassigned is skipped.
 */
using UnityEngine;
using Paladin;

[System.Serializable]
public class SurveyInfo : MonoBehaviour 
{
	public	GUITexture		surveyInfo_BG = null;
	public	GUIText			surveyInfo_Text = null;
	
	public virtual void Start()
	{
		if(ConstInstance.isForSurvey)
		{
			if(surveyInfo_BG != null) surveyInfo_BG.enabled = true;
			if(surveyInfo_Text  != null) 
			{
			surveyInfo_Text.enabled = true;
			surveyInfo_Text.text = ConstInstance.forSurveyText;
			}
		}
	}
}
