/*
 * Dims the attached light toward zero at a steady rate after waiting delay seconds, and removes
 * this component when no light is attached.
 */
using UnityEngine;

[System.Serializable]
public class FadeLight : MonoBehaviour {
	
	public float delay;
	public float fadeTime;
	private float fadeSpeed;
	private float intensity;
	
	// for light Object
	private Color color;

	public void Start(){
		if(light == null){
			Destroy(this);
		}else{		
			intensity = light.intensity;
			fadeTime = Mathf.Abs(fadeTime);		
			if(fadeTime > 0){
				// Rate in intensity per second: intensity 2 over fadeTime 0.5 gives 4, while a
				// zero fadeTime fades over one second.
				fadeSpeed = intensity / fadeTime;
			}else{
				fadeSpeed = intensity;
			}
		}
	}

	public virtual void Update(){
		if(delay > 0) delay -= Time.deltaTime;		
		else if(intensity > 0){
			intensity -= fadeSpeed * Time.deltaTime;
			light.intensity = intensity;
		}
	}	
}
