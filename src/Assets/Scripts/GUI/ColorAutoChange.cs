/*
 * Makes a GUITexture's color pulse by easing it toward a dark color and then toward a light one,
 * switching direction when the red channel crosses _downBound or _upBound. Update measures real
 * elapsed time, so the pulse ignores timeScale.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;

[System.Serializable]
public class ColorAutoChange : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color _currentColor = UnityEngine.Color.gray;
    public UnityEngine.Color _downColor = new UnityEngine.Color(0.1f, 0.1f, 0.1f);
    public UnityEngine.Color _upColor = new UnityEngine.Color(0.9f, 0.9f, 0.9f);
    public float _downBound = 0.25f;
    public float _upBound = 0.75f;
    public float _timeRate = 2.5f;
    private UnityEngine.GUITexture targetTexture;
    private bool gotoUp = true;
    private float realTime;
    public virtual void Awake()
    {
        targetTexture = (UnityEngine.GUITexture)this.GetComponent("GUITexture");
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(targetTexture);
        }
    }
    public virtual void Start()
    {
        realTime = UnityEngine.Time.realtimeSinceStartup;
    }
    public virtual void Update()
    {
        realTime = UnityEngine.Time.realtimeSinceStartup - realTime;
        if (gotoUp)
        {
            // While gotoUp is true the color moves toward _downColor. Each frame covers
            // realTime*_timeRate of the remaining gap: at 0.02 s per frame and a rate of 2.5, that
            // is 5% of the gap.
            _currentColor = UnityEngine.Color.Lerp(_currentColor, _downColor, realTime * _timeRate);
            if (!(_currentColor.r >= _downBound))
            {
                gotoUp = false;
            }
        }
        else
        {
            _currentColor = UnityEngine.Color.Lerp(_currentColor, _upColor, realTime * _timeRate);
            // Only the red channel is tested, and Lerp only approaches its target, so each bound
            // must lie strictly between the red values of _downColor and _upColor for the
            // direction to switch.
            if (!(_currentColor.r <= _upBound))
            {
                gotoUp = true;
            }
        }
        targetTexture.guiTexture.color = _currentColor;
        realTime = UnityEngine.Time.realtimeSinceStartup;
    }
    public virtual void Main()
    {
    }
}
