/*
 * Fades the screen or a loading overlay to opaque, loads a scene, then fades back out. The static
 * FadeAndLoadLevel overloads pick the overlay. It can be a loading object carrying LoadingHandler
 * and LevelLoadFade, a full-screen texture, or a solid colour, and a null object or texture falls
 * back to a white colour fade. Each overload creates or reuses a LevelLoadFade and starts a
 * coroutine on it. The shared ConstInstance.isFadeLoadingLevel flag makes any call made while a
 * fade runs return with no effect until that coroutine clears the flag at its end.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Paladin.GUI;
using Paladin.Util;
using UnityEngine;

[Serializable]
public class LevelLoadFade : MonoBehaviour
{
    /// <summary>
    /// Uses the shared ConstInstance.loadingTipObject, so if that is null the call drops through to
    /// the white colour fade.
    /// </summary>
    public static void FadeAndLoadLevel(string level, float fadeLength)
    {
        LevelLoadFade.FadeAndLoadLevel(level, ConstInstance.loadingTipObject, fadeLength);
    }

    public static void FadeAndLoadLevel(string level, GameObject loadingObject, float fadeLength)
    {
        if (ConstInstance.isFadeLoadingLevel)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("Another FadeAndLoadLevel processed!!! ");
            }
            return;
        }
        if (loadingObject == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("ConstInstance loadingObject or Custom loadingObject is Null!!!");
            }
            LevelLoadFade.FadeAndLoadLevel(level, Color.white, fadeLength);
            return;
        }
        // Set here rather than waiting for the coroutine's first step, so a second call in the
        // same frame is already rejected.
        ConstInstance.isFadeLoadingLevel = true;
        // The object must carry both a LoadingHandler and a LevelLoadFade component. The tip is
        // set before the fade begins.
        loadingObject.SetActiveRecursively(true);
        LoadingHandler loadingHandler = loadingObject.GetComponent(typeof(LoadingHandler)) as LoadingHandler;
        loadingHandler.setTip();
        LevelLoadFade levelLoadFade = loadingObject.GetComponent(typeof(LevelLoadFade)) as LevelLoadFade;
        levelLoadFade.StartCoroutine_Auto(levelLoadFade.DoFadeObject(level, fadeLength));
    }

    public static void FadeAndLoadLevel(string level, Texture2D fadeTexture, float fadeLength)
    {
        if (ConstInstance.isFadeLoadingLevel)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("Another FadeAndLoadLevel processed!!! ");
            }
            return;
        }
        if (fadeTexture == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("ConstInstance fadeTexture or Custom fadeTexture is Null!!!");
            }
            LevelLoadFade.FadeAndLoadLevel(level, Color.white, fadeLength);
            return;
        }
        GameObject gameObject = new GameObject("Fade");
        gameObject.layer = 9;
        LevelLoadFade levelLoadFade = gameObject.AddComponent(typeof(LevelLoadFade)) as LevelLoadFade;
        gameObject.AddComponent(typeof(GUITexture));
        gameObject.transform.position = new Vector3(0f, 0f, 1000f);
        // With zero scale a GUITexture is sized in pixels by pixelInset, here the native screen
        // size. AdjustGUIOnScreenScript then fits that to the screen width, cropping at the
        // bottom.
        gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
        gameObject.guiTexture.texture = fadeTexture;
        gameObject.guiTexture.pixelInset = new Rect(0f, 0f, (float)ScreenParameter.getNativeScreenWidth(), (float)ScreenParameter.getNativeScreenHeight());
        AdjustGUIOnScreenScript adjustGUIOnScreenScript = gameObject.AddComponent(typeof(AdjustGUIOnScreenScript)) as AdjustGUIOnScreenScript;
        adjustGUIOnScreenScript.scaleMode = AdjustGUIOnScreenScript.ScaleType.ScaleWithScreenWidth;
        adjustGUIOnScreenScript.cropMode = AdjustGUIOnScreenScript.CropMode.Bottom;
        adjustGUIOnScreenScript.CalcAdjustGUI();
        // Passes false because the texture belongs to the caller and must not be destroyed.
        levelLoadFade.StartCoroutine_Auto(levelLoadFade.DoFade(level, fadeLength, false));
    }

    public static void FadeAndLoadLevel(string level, Color color, float fadeLength)
    {
        if (ConstInstance.isFadeLoadingLevel)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("Another FadeAndLoadLevel processed!!! ");
            }
            return;
        }
        // A 1x1 texture of the colour, centred with the default unit scale, covers the whole
        // screen. It is created here, so DoFade is told to destroy it afterwards.
        Texture2D texture2D = new Texture2D(1, 1);
        texture2D.SetPixel(0, 0, color);
        texture2D.Apply();
        GameObject gameObject = new GameObject("Fade");
        gameObject.AddComponent(typeof(LevelLoadFade));
        gameObject.AddComponent(typeof(GUITexture));
        gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000f);
        gameObject.guiTexture.texture = texture2D;
        DontDestroyOnLoad(texture2D);
        LevelLoadFade levelLoadFade = gameObject.GetComponent(typeof(LevelLoadFade)) as LevelLoadFade;
        levelLoadFade.StartCoroutine_Auto(levelLoadFade.DoFade(level, fadeLength, true));
    }

    /// <summary>
    /// Fades this object's GUITexture alpha from 0 to 1 over fadeLength seconds, loads the level,
    /// then fades back to 0 and destroys the object. Alpha is InverseLerp of elapsed time: with
    /// fadeLength 2 and time 0.5 it is 0.25 going in and 0.75 coming out. A fadeLength of 0 or less
    /// skips both loops, so alpha just snaps to 1 and then to 0.
    /// </summary>
    public virtual IEnumerator DoFade(string level, float fadeLength, bool destroyTexture)
    {
        ConstInstance.isFadeLoadingLevel = true;
        // Keeps the overlay, and this coroutine with it, alive across Application.LoadLevel.
        DontDestroyOnLoad(this.gameObject);
        Color color = this.guiTexture.color;
        color.a = 0f;
        this.guiTexture.color = color;
        float time = 0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            color = this.guiTexture.color;
            color.a = Mathf.InverseLerp(0f, fadeLength, time);
            this.guiTexture.color = color;
            yield return null;
        }
        // InverseLerp clamps, so the loop already ends at 1. This explicit set matters when
        // fadeLength is 0 or less and the loop never runs.
        color = this.guiTexture.color;
        color.a = 1f;
        this.guiTexture.color = color;
        // Holds the fully covered screen for one more frame before loading.
        yield return null;
        ConstInstance.beforeSceneName = Application.loadedLevelName;
        // Records the scene being left in ConstInstance.beforeSceneName just before the load.
        Application.LoadLevel(LevelLoadFade.GetSceneVersion(level));
        time = 0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            color = this.guiTexture.color;
            color.a = Mathf.InverseLerp(fadeLength, 0f, time);
            this.guiTexture.color = color;
            yield return null;
        }
        color = this.guiTexture.color;
        color.a = 0f;
        this.guiTexture.color = color;
        yield return null;
        Destroy(this.gameObject);
        // The texture is destroyed only when the colour overload created it.
        if (destroyTexture)
        {
            Destroy(this.guiTexture.texture);
        }
        // Cleared last, so the next FadeAndLoadLevel call is accepted only after this object is
        // gone.
        ConstInstance.isFadeLoadingLevel = false;
        yield break;
    }

    /// <summary>
    /// Unlike DoFade there is no fade-in. It sets alpha to 0 and loads the level at once. It then
    /// runs the same fade-out, whose first step puts alpha near 1 before it falls to 0.
    /// </summary>
    public virtual IEnumerator DoFadeOut(string level, float fadeLength, bool destroyTexture)
    {
        ConstInstance.isFadeLoadingLevel = true;
        DontDestroyOnLoad(this.gameObject);
        Color color = this.guiTexture.color;
        color.a = 0f;
        this.guiTexture.color = color;
        ConstInstance.beforeSceneName = Application.loadedLevelName;
        Application.LoadLevel(LevelLoadFade.GetSceneVersion(level));
        float time = 0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            color = this.guiTexture.color;
            color.a = Mathf.InverseLerp(fadeLength, 0f, time);
            this.guiTexture.color = color;
            yield return null;
        }
        color = this.guiTexture.color;
        color.a = 0f;
        this.guiTexture.color = color;
        yield return null;
        Destroy(this.gameObject);
        if (destroyTexture)
        {
            Destroy(this.guiTexture.texture);
        }
        ConstInstance.isFadeLoadingLevel = false;
        yield break;
    }

    /// <summary>
    /// Follows DoFade's timing but fades two loading textures and one tip together. en_US builds
    /// fade the GUIText tip through its material colour, other locales the GUITexture tip. At the
    /// end the loading object is deactivated instead of destroyed, so the next call can reuse it.
    /// </summary>
    public virtual IEnumerator DoFadeObject(string level, float fadeLength)
    {
        ConstInstance.isFadeLoadingLevel = true;
        LoadingHandler loadingHandler = this.GetComponent(typeof(LoadingHandler)) as LoadingHandler;
        GUITexture gui_1 = loadingHandler.gui_loading;
        GUITexture gui_2 = loadingHandler.gui_loading2;
        GUIText tip_1 = null;
        GUITexture tip_2 = null;
        // Only the current locale's tip is fetched. The other stays null, and every later branch
        // tests the same condition, so the null one is never touched.
        if (ConstInstance.buildLocal == Local.en_US)
        {
            tip_1 = loadingHandler.gui_tip;
        }
        else
        {
            tip_2 = loadingHandler.gui_tip2;
        }
        Color color = gui_1.color;
        color.a = 0f;
        gui_1.color = color;
        color = gui_2.color;
        color.a = 0f;
        gui_2.color = color;
        if (ConstInstance.buildLocal == Local.en_US)
        {
            color = tip_1.material.color;
            color.a = 0f;
            tip_1.material.color = color;
        }
        else
        {
            color = tip_2.color;
            color.a = 0f;
            tip_2.color = color;
        }
        float time = 0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            color = gui_1.color;
            color.a = Mathf.InverseLerp(0f, fadeLength, time);
            gui_1.color = color;
            color = gui_2.color;
            color.a = Mathf.InverseLerp(0f, fadeLength, time);
            gui_2.color = color;
            if (ConstInstance.buildLocal == Local.en_US)
            {
                color = tip_1.material.color;
                color.a = Mathf.InverseLerp(0f, fadeLength, time);
                tip_1.material.color = color;
            }
            else
            {
                color = tip_2.color;
                color.a = Mathf.InverseLerp(0f, fadeLength, time);
                tip_2.color = color;
            }
            yield return null;
        }
        color = gui_1.color;
        color.a = 1f;
        gui_1.color = color;
        color = gui_2.color;
        color.a = 1f;
        gui_2.color = color;
        if (ConstInstance.buildLocal == Local.en_US)
        {
            color = tip_1.material.color;
            color.a = 1f;
            tip_1.material.color = color;
        }
        else
        {
            color = tip_2.color;
            color.a = 1f;
            tip_2.color = color;
        }
        yield return null;
        ConstInstance.beforeSceneName = Application.loadedLevelName;
        Application.LoadLevel(LevelLoadFade.GetSceneVersion(level));
        time = 0f;
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            color = gui_1.color;
            color.a = Mathf.InverseLerp(fadeLength, 0f, time);
            gui_1.color = color;
            color = gui_2.color;
            color.a = Mathf.InverseLerp(fadeLength, 0f, time);
            gui_2.color = color;
            if (ConstInstance.buildLocal == Local.en_US)
            {
                color = tip_1.material.color;
                color.a = Mathf.InverseLerp(fadeLength, 0f, time);
                tip_1.material.color = color;
            }
            else
            {
                color = tip_2.color;
                color.a = Mathf.InverseLerp(fadeLength, 0f, time);
                tip_2.color = color;
            }
            yield return null;
        }
        color = gui_1.color;
        color.a = 0f;
        gui_1.color = color;
        color = gui_2.color;
        color.a = 0f;
        gui_2.color = color;
        if (ConstInstance.buildLocal == Local.en_US)
        {
            color = tip_1.material.color;
            color.a = 0f;
            tip_1.material.color = color;
        }
        else
        {
            color = tip_2.color;
            color.a = 0f;
            tip_2.color = color;
        }
        yield return null;
        this.gameObject.SetActiveRecursively(false);
        ConstInstance.isFadeLoadingLevel = false;
        yield break;
    }

    /// <summary>
    /// Returns the stage name unchanged in both branches. For names other than "MainMenu", debug
    /// builds also log it.
    /// </summary>
    public static string GetSceneVersion(string stage_name)
    {
        string result;
        if (stage_name == "MainMenu")
        {
            result = stage_name;
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log(RuntimeServices.op_Addition("**retStageName:", stage_name));
            }
            result = stage_name;
        }
        return result;
    }
}
