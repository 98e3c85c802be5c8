// Stand-in for the Unity 4 engine's rendering components (UnityEngine): Renderer with its materials, MeshFilter
// and Mesh, TextMesh, the legacy ParticleEmitter, Light, and the editor-only Gizmos and ContextMenu.
// They keep what the game sets; nothing is drawn.
using System;

namespace UnityEngine
{
    /// material gives this renderer's own copy of its shared material (made on first use), as Unity does.
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        readonly object token = new object();
        object ownCopyFor;
        public Material material
        {
            get
            {
                if (ownCopyFor != token)
                {
                    ownCopyFor = token;
                    sharedMaterial = sharedMaterial != null ? (Material)sharedMaterial.CloneAsset() : new Material { name = "Default-Material" };
                    sharedMaterial.name += " (Instance)";
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownCopyFor = token; }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// Emits nothing: no particle is ever made.
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public void Emit() { }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string name) { }
    }
}
