/*
 * Floats a piece of 3D text from a start point to a point offset by aniOffset over aniTime
 * seconds, can fade it as it goes, then destroys its game object. Awake tints the renderer's
 * material with FontColor, Start fixes both end points, and Update advances passTime each frame to
 * place and fade the text.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;
using UnityScript.Lang;

[System.Serializable]
public class Animated3DText : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color FontColor = UnityEngine.Color.white;
    public UnityEngine.Transform targetTransform;
    public UnityEngine.Vector3 posShift = UnityEngine.Vector3.zero;
    public float aniTime = (float)2;
    public UnityEngine.Vector3 aniOffset = new UnityEngine.Vector3((float)0, 0.25f, (float)0);
    public bool FadeOut = true;
    private UnityEngine.Transform thisTransform;
    private float passTime;
    private UnityEngine.Vector3 startPosition;
    private UnityEngine.Vector3 endPosition;
    private UnityEngine.Material material;
    public virtual void Awake()
    {
        material = this.renderer.material;
        material.color = FontColor;
    }
    public virtual void Start()
    {
        thisTransform = this.transform;
        // The text starts at targetTransform's position when one is assigned, otherwise at the
        // object's own position; posShift is added in both cases.
        thisTransform.position = (!(bool)targetTransform ? thisTransform.position : targetTransform.position) + posShift;
        startPosition = thisTransform.position;
        endPosition = thisTransform.position + aniOffset;
    }
    public virtual void Update()
    {
        passTime += UnityEngine.Time.deltaTime;
        if (!(passTime >= aniTime))
        {
            thisTransform.position = UnityEngine.Vector3.Lerp(startPosition, endPosition, passTime / aniTime);
            if (FadeOut)
            {
                // Alpha falls linearly from 3 to 0 over aniTime, so with aniTime 2 it is 1.5 at
                // one second and stays at or above 1 for the first two thirds of the run.
                float alpha = UnityEngine.Mathf.Lerp((float)3, (float)0, passTime / aniTime);
                UnityEngine.Color color = material.color;
                color.a = alpha;
                material.color = color;
            }
        }
        else
        {
            // Destroying the whole game object ends the animation, so passTime is never reset.
            UnityEngine.Object.Destroy(thisTransform.gameObject);
        }
    }
    public virtual void Main()
    {
    }
}
