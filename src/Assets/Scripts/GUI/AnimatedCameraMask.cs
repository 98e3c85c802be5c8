/*
 * Shakes this object's transform for a short time and shows a mask object while it does, and lets
 * callers toggle a separate black mask. All animation state is static, so animate and SetBlackMask
 * are called through the class and act on whichever instance ran Awake last. Awake records the
 * resting position, stretches both masks to the screen's aspect ratio and hides them. animate
 * picks a random offset and starts the clock. Update then eases the transform back from that
 * offset and hides the mask once both timers have run out.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;

[System.Serializable]
public class AnimatedCameraMask : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static float aniVibraTime = 0.1f;
    [System.NonSerialized]
    public static float aniMaskTime = 0.5f;
    [System.NonSerialized]
    public static float aniOffset = 0.1f;
    public UnityEngine.Transform customMask;
    public bool isHorizontal = true;
    [System.NonSerialized]
    public static UnityEngine.Renderer maskRenderer;
    [System.NonSerialized]
    private static UnityEngine.Transform thisTransform;
    [System.NonSerialized]
    private static bool isAnimate;
    [System.NonSerialized]
    private static float passTime;
    [System.NonSerialized]
    private static UnityEngine.Vector3 oriPosition;
    [System.NonSerialized]
    private static UnityEngine.Vector3 endPosition;
    public UnityEngine.Transform customBlackMask;
    [System.NonSerialized]
    public static UnityEngine.Renderer maskBlackRenderer;
    public virtual void Awake()
    {
        thisTransform = this.transform;
        oriPosition = thisTransform.position;
        if ((bool)customMask)
        {
            // Width is set from the mask's y scale, or z when not horizontal, times the aspect
            // ratio: a y scale of 1 on a 1024x768 screen gives an x scale of about 1.33.
            float scaleX = (!isHorizontal ? customMask.localScale.z : customMask.localScale.y) * UnityEngine.Screen.width / UnityEngine.Screen.height;
            UnityEngine.Vector3 scale = customMask.localScale;
            scale.x = scaleX;
            customMask.localScale = scale;
            maskRenderer = customMask.renderer;
            maskRenderer.enabled = false;
        }
        if ((bool)customBlackMask)
        {
            float scaleX = (!isHorizontal ? customBlackMask.localScale.z : customBlackMask.localScale.y) * UnityEngine.Screen.width / UnityEngine.Screen.height;
            UnityEngine.Vector3 scale = customBlackMask.localScale;
            scale.x = scaleX;
            customBlackMask.localScale = scale;
            maskBlackRenderer = customBlackMask.renderer;
            maskBlackRenderer.enabled = false;
        }
    }
    public static void SetBlackMask(bool open, float alpha)
    {
        if (maskBlackRenderer != null)
        {
            maskBlackRenderer.enabled = open;
            // An alpha of -1 keeps the material's current alpha; the one-argument overload passes
            // that value.
            if (alpha != -1)
            {
                UnityEngine.Color color = maskBlackRenderer.renderer.material.color;
                color.a = alpha;
                maskBlackRenderer.renderer.material.color = color;
            }
        }
    }
    public static void SetBlackMask(bool open)
    {
        SetBlackMask(open, (float)-1);
    }
    public static void animate()
    {
        animate(aniVibraTime, aniMaskTime);
    }
    public static void animate(float _aniVibraTime, float _aniMaskTime)
    {
        aniVibraTime = _aniVibraTime;
        aniMaskTime = _aniMaskTime;
        passTime = 0;
        if ((bool)maskRenderer)
        {
            maskRenderer.enabled = true;
        }
        // The shake starts at a random point within aniOffset of the resting position in x and y,
        // and Update moves from there back toward rest.
        UnityEngine.Vector2 vector2 = UnityEngine.Random.insideUnitCircle * aniOffset;
        endPosition = oriPosition + new UnityEngine.Vector3(vector2.x, vector2.y, (float)0);
        isAnimate = true;
    }
    public virtual void Update()
    {
        if (isAnimate)
        {
            passTime += UnityEngine.Time.deltaTime;
            // The animation keeps running while either the shake time or the mask time has not yet
            // passed: with the defaults 0.1 and 0.5, the transform shakes for the first 0.1 s and
            // the mask stays visible until 0.5 s.
            if (passTime < aniVibraTime || !(passTime >= aniMaskTime))
            {
                if (!(passTime >= aniVibraTime))
                {
                    thisTransform.position = UnityEngine.Vector3.Lerp(endPosition, oriPosition, passTime / aniVibraTime);
                }
                // This branch is reached only while the shake is still running, so a mask time
                // shorter than the shake time hides the mask before the shake ends.
                if (!(passTime <= aniMaskTime) && (bool)maskRenderer)
                {
                    maskRenderer.enabled = false;
                }
            }
            else
            {
                // Once both timers are done, the mask is hidden and the transform snaps back to
                // its exact resting position, removing any leftover offset.
                isAnimate = false;
                if ((bool)maskRenderer)
                {
                    maskRenderer.enabled = false;
                }
                thisTransform.position = oriPosition;
            }
        }
    }
    public virtual void Main()
    {
    }
}
