/*
 * Shows tutorial overlays: a step background that pages through a texture array, plus separate
 * hint textures for aiming, weapon switching, grenades, firing, reloading and an enemy marker.
 * Callers toggle each hint through its Enable method. The step background is driven by
 * SetStepBGNext, which alternates between showing the next texture and hiding, with idxTexture as
 * the shared cursor.
 */
using UnityEngine;
using System;
using Paladin.Util;

[System.Serializable]
public class GameTeachingHandler : MonoBehaviour
{
    public  Texture[] stepTexture;

    public GUITexture stepBG;
    public GUITexture aim;
    public GUITexture switchw;
    public GUITexture grenade;
    public GUITexture fire;
    public GUITexture reload;
    public GUITexture enemy;

    int idxTexture;

    public virtual void Awake()
    {
        // Each missing inspector reference is reported only in debug builds; release builds log
        // nothing.
        if (stepBG == null && Debug.isDebugBuild) Debug.LogError("stepBG GUITexture is Empty!");
        if (aim == null && Debug.isDebugBuild) Debug.LogError("aim GUITexture is Empty!");
        if (switchw == null && Debug.isDebugBuild) Debug.LogError("switchw GUITexture is Empty!");
        if (grenade == null && Debug.isDebugBuild) Debug.LogError("grenade GUITexture is Empty!");
        if (fire == null && Debug.isDebugBuild) Debug.LogError("fire GUITexture is Empty!");
        if (reload == null && Debug.isDebugBuild) Debug.LogError("reload GUITexture is Empty!");
        if (enemy == null && Debug.isDebugBuild) Debug.LogError("enemy GUITexture is Empty!");
    }
    public virtual void Start()
    {
        stepBG.enabled = false;
    }

    public virtual void Update()
    {
    }

    public virtual void SetStepBGNext()
    {
        // Calls alternate: a hidden background shows the next texture and a shown one is hidden.
        // The cursor advances on every show, so once it passes the last texture SetStepBGTexture
        // ignores the index and the previously assigned texture appears again.
        if (!stepBG.enabled)
        {
            SetStepBGTexture(idxTexture++);
            EnableStepBGTexture(true);
        }
        else
        {
             EnableStepBGTexture(false);
        }
    }

    public virtual void SetStepBGTexture(int idx)
    {
        if (idx >= stepTexture.Length) return;
        stepBG.texture = stepTexture[idx];
    }

    public virtual void EnableStepBGTexture(bool is_enable)
    {
        stepBG.enabled = is_enable;
    }

    public virtual void EnableAimTexture(bool is_enable)
    {
        aim.enabled = is_enable;
    }

    public virtual void EnableSwitchWTexture(bool is_enable)
    {
        switchw.enabled = is_enable;
    }

    public virtual void EnableGrenadeTexture(bool is_enable)
    {
        grenade.enabled = is_enable;
    }

    public virtual void EnableFireTexture(bool is_enable)
    {
        fire.enabled = is_enable;
    }

    public virtual void EnableReloadTexture(bool is_enable)
    {
        reload.enabled = is_enable;
    }

    public virtual void EnableEnemyTexture(bool is_enable, Vector3 _pos)
    {
        // A zero position keeps the marker's previous inset and only changes its visibility.
        if (_pos != Vector3.zero)
        {
            Vector3 Point = Camera.main.WorldToScreenPoint(_pos);
            Rect inset = enemy.pixelInset;
		    inset.x = Point.x - 100;
		    inset.y = Point.y + 100;

		    // Only x is clamped. With an 800-pixel screen and a 200-pixel-wide inset, a point at
		    // x=950 gives 850, clamped to 600; a point at x=50 gives -50, clamped to 0.
		    if (inset.x < 0)
	            inset.x = 0;
		    else if (inset.x > Screen.width - inset.width)
	            inset.x = Screen.width - inset.width;

            enemy.pixelInset = inset;
        }

        enemy.enabled = is_enable;
    }

    public virtual void Main()
    {

    }

}
