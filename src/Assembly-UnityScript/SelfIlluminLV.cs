/*
 * On wake, sets _Color to half-alpha grey for the Self-Illumin/Diffuse shader, otherwise logs the
 * shader name in debug builds, then removes itself.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SelfIlluminLV : MonoBehaviour
{
    public virtual void Awake()
    {
        // renderer.material gives this renderer its own material copy, so other renderers are
        // unchanged.
        Material material = this.renderer.material;
        if (material.shader.name == "Self-Illumin/Diffuse")
        {
            material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError(RuntimeServices.op_Addition(" *Shader : ", material.shader.name));
        }
        UnityEngine.Object.Destroy(this);
    }
}
