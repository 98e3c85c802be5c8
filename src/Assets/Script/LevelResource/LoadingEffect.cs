/*
 * Runs an opening animation for the main menu buttons. In the idle phase its own GUITexture
 * pulses, fading out and back in every timeToHide seconds, until timeToStart seconds have passed.
 * DoEffect then shows the buttons at alpha 0 and hides its own texture, and Update fades the
 * buttons in over timeToHide seconds before destroying this GameObject. Awake chooses the starting
 * phase: the editor always skips the pulse, and on devices the pulse runs only while
 * ConstInstance.isFirstInGame is false, which Awake then sets true.
 */
using UnityEngine;

public class LoadingEffect : MonoBehaviour
{
	
	public MainMenuHandler pMainScript = null;
	public GUITexture[] buttonObject = new GUITexture[0];
	public float timeToHide = 1.0f;
	private float timeToHideCnt = 0.0f;
	public float timeToStart = 5.0f;
	public float timeToStartOffLine = 3.0f;
	private float timeToStartCnt = 0;
	
	private bool isDoEffect = false;
	private bool fadeOut = true;
	
	public void Awake()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			DoEffect();
		else{

			if(ConstInstance.isFirstInGame)
				DoEffect();
			else
				SetButtonObject(false);
		}
		
		ConstInstance.isFirstInGame = true;
	}

	
	public void SetButtonObject(bool is_open)
	{
		int i=0;
		
		for(i = 0;i<buttonObject.Length;i++)
			buttonObject[i].enabled = is_open;
		
		if(is_open)
			guiTexture.enabled = false;
		
		// Resets the shared timer so the next phase starts counting from zero.
		timeToHideCnt = 0;
	}
	
	public void SetButtonObjectAlpha(int alphas)
	{
		int i=0;
		for(i = 0;i<buttonObject.Length;i++)
		{
			Color tmpColor = buttonObject[i].color;
			tmpColor.a = alphas;
			buttonObject[i].color = tmpColor;
		}
	}
	
	public void FadeInButtonObject()
	{
		int i=0;
		
		// With timeToHide at 1, the buttons reach alpha 0.25 after 0.25 seconds, and Update
		// destroys the object once the counter passes 1.
		float tmpAlpha = Mathf.Lerp(0, 1, timeToHideCnt / timeToHide);
		
		for(i = 0;i<buttonObject.Length;i++)
		{
			Color tmpColor = buttonObject[i].color;
			tmpColor.a = tmpAlpha;
			buttonObject[i].color = tmpColor;
		}
	}
	
	public void DoEffect()
	{
		
		SetButtonObject(true);
		SetButtonObjectAlpha(0);
		
		isDoEffect = true;
		
		fadeOut = false;
	}
	
	public void Update()
	{
		if(!isDoEffect)
		{
			timeToHideCnt += Time.deltaTime;
			timeToStartCnt += Time.deltaTime;

			float tmpAlpha = timeToHideCnt / timeToHide;		

			if(fadeOut)
			{
				float tTo = Mathf.Lerp(1, 0, tmpAlpha);
				Color tmpColor = guiTexture.color;
				tmpColor.a = tTo;
				guiTexture.color = tmpColor;
			}
			else
			{
				float tTo = Mathf.Lerp(0, 1, tmpAlpha);
				Color tmpColor = guiTexture.color;
				tmpColor.a = tTo;
				guiTexture.color = tmpColor;
			}
			
			if(timeToHideCnt > timeToHide)
			{
				timeToHideCnt = 0;
				// Flips direction after each full fade, so with fadeOut starting true the alpha
				// goes from 1 to 0, then from 0 to 1.
				fadeOut =!fadeOut;
			}
			
			if(timeToStartCnt >= timeToStart){
				DoEffect();
			}
		}
		else
		{
			timeToHideCnt += Time.deltaTime;
			FadeInButtonObject();
			
			
			if(timeToHideCnt > timeToHide){ 
				Destroy(transform.gameObject);
			}
			
		}
	}
}
