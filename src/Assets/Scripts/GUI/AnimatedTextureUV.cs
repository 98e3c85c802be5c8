/*
 * Steps a material's main texture through a grid of uvAnimationTileX by uvAnimationTileY tiles,
 * either once and then deactivating the object, or in an endless loop. Start picks the mode, and
 * animateOnce and animateLoop restart it and draw the first tile at once. Update works out the
 * current tile and only touches the material when the tile index changes.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;

[System.Serializable]
public class AnimatedTextureUV : UnityEngine.MonoBehaviour
{
    public int uvAnimationTileX = 4;
    public int uvAnimationTileY = 2;
    public bool playOnce = true;
    public float framesPerSecond = 2;
    private int index = -1;
    private float playOnceTime;
    public float realTime;
    public virtual void SetPlayOnceTime(float time)
    {
        playOnceTime = time;
        realTime = UnityEngine.Time.realtimeSinceStartup;
    }
    public virtual void Start()
    {
        if (playOnce)
        {
            animateOnce(framesPerSecond);
        }
        else
        {
            animateLoop(framesPerSecond);
        }
    }
    public virtual void animateOnce(float playTime)
    {
        framesPerSecond = playTime;
        index = -1;
        playOnceTime = 0;
        playOnce = true;
        realTime = UnityEngine.Time.realtimeSinceStartup;
        Update();
    }
    public virtual void animateLoop(float playTime)
    {
        framesPerSecond = playTime;
        index = -1;
        playOnce = false;
        Update();
    }
    public virtual void Update()
    {
        int curIndex = default(int);
        if (playOnce)
        {
            // Between frames realTime holds a timestamp; here it briefly holds the real-time delta
            // scaled by timeScale, so setting timeScale to 0 also pauses the one-shot run.
            realTime = (UnityEngine.Time.realtimeSinceStartup - realTime) * UnityEngine.Time.timeScale;
            playOnceTime += realTime;
            realTime = UnityEngine.Time.realtimeSinceStartup;
            if (!(playOnceTime <= framesPerSecond))
            {
                this.gameObject.active = false;
                return;
            }
            // In one-shot mode framesPerSecond acts as the total duration: with 4x2 tiles and a
            // value of 2, 0.5 s in gives tile 0.5*8/2 = 2.
            curIndex = (int)(playOnceTime * (uvAnimationTileX * uvAnimationTileY) / framesPerSecond);
        }
        else
        {
            curIndex = (int)(UnityEngine.Time.time * framesPerSecond);
        }
        if (curIndex != index)
        {
            index = curIndex;
        }
        else
        {
            return;
        }
        index %= uvAnimationTileX * uvAnimationTileY;
        UnityEngine.Vector2 size = new UnityEngine.Vector2((float)1 / uvAnimationTileX, (float)1 / uvAnimationTileY);
        int u = index % uvAnimationTileX;
        int v = index / uvAnimationTileX;
        // Row 0 is the top of the texture: for index 5 on a 4x2 grid, u = 1 and v = 1, so the
        // offset is (0.25, 0).
        UnityEngine.Vector2 offset = new UnityEngine.Vector2(u * size.x, 1f - size.y - v * size.y);
        this.renderer.material.SetTextureOffset("_MainTex", offset);
        this.renderer.material.SetTextureScale("_MainTex", size);
    }
    public virtual void Main()
    {
    }
}
