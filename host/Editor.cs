// The editor's part for the components that no scene of the game holds (effects, test and debug scripts): `add`
// attaches one by class name to an object of the loaded scene, and `set` gives one of its public fields as a
// scene file would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneEditor
{
    /// Fields given by `set` before the component is added: applied before it wakes, as a scene file's are.
    static readonly List<(string obj, string cls, FieldInfo field, string value)> pending = new List<(string, string, FieldInfo, string)>();
    /// <summary>
    /// Number of GUITexture and GUIText placeholders laid out so far; it picks the next grid cell
    /// and only Clear sets it back to 0.
    /// </summary>
    static int cells;

    public static void Clear() { pending.Clear(); cells = 0; }

    /// Attaches the component named `cls` to the object named `obj` (made if there is none). As Unity does, its
    /// public strings and arrays start empty; each other null public engine-typed field gets a blank placeholder
    /// named after the field (GUITextures and GUITexts laid out on a grid, a field named ...Prefab a prefab).
    public static void Add(string cls, string obj)
    {
        Engine.Build(() =>
        {
            GameObject g = Find(obj) ?? new GameObject(obj);
            // Queued values keep the order `set` gave them, so for a field given twice the later
            // value is the one left after the loop below.
            var given = pending.Where(p => p.obj == obj && p.cls == cls).ToList();
            object[] values = new object[given.Count];
            // Every queued value is parsed before AddComponent; only a refused one is dropped, the
            // others stay queued for a later `add`, and the object made above stays.
            for (int i = 0; i < given.Count; i++)
            {
                try { values[i] = Parse(given[i].field.FieldType, given[i].value); }
                catch (ArgumentException) { pending.Remove(given[i]); throw; } // a refused value is dropped; nothing is attached
            }
            pending.RemoveAll(given.Contains);
            Component c = g.AddComponent(cls);
            // Given fields are set before the null check below, so they get no placeholder unless
            // the value itself parsed to null.
            for (int i = 0; i < given.Count; i++) given[i].field.SetValue(c, values[i]);
            foreach (FieldInfo f in Fields(c.GetType()))
                if (f.GetValue(c) == null) f.SetValue(c, Placeholder(f, g));
        });
    }

    /// Gives the public field `field` of the object's component `cls`: a number, true/false, a name or text, an
    /// object's name (a component field takes that object's component), or a list separated by commas.
    public static void Set(string obj, string cls, string field, string value)
    {
        FieldInfo f = Fields(Engine.FindType(cls)).FirstOrDefault(x => x.Name == field);
        if (f == null) throw new ArgumentException("no public field " + field + " on " + cls);
        Component c = Find(obj)?.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == cls);
        // With the component already there the value is parsed and set at once; otherwise it is
        // only parsed when `add` runs.
        if (c != null) f.SetValue(c, Parse(f.FieldType, value));
        else pending.Add((obj, cls, f, value));
    }

    static IEnumerable<FieldInfo> Fields(Type type)
    {
        // Leaves out [NonSerialized] fields and fields declared in the engine's own assembly, so
        // only the game's public fields are given or filled.
        return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsNotSerialized && f.DeclaringType.Assembly != typeof(Component).Assembly);
    }

    /// An object of the loaded scene, else a prefab that a scene object's field holds.
    static GameObject Find(string name)
    {
        List<GameObject> all = Engine.AllObjects();
        // Only fields holding a GameObject or a Component are searched; an array field's elements
        // are not looked into.
        return all.FirstOrDefault(g => g.name == name) ?? all.SelectMany(g => g.GetComponents<Component>())
            .SelectMany(c => Fields(c.GetType()).Select(f => f.GetValue(c)))
            .Select(v => v as GameObject ?? (v as Component)?.gameObject).FirstOrDefault(g => g != null && g.name == name);
    }

    static object Placeholder(FieldInfo f, GameObject owner)
    {
        Type t = f.FieldType;
        if (t == typeof(string)) return "";
        if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
        if (!typeof(UnityEngine.Object).IsAssignableFrom(t) || t.Assembly != typeof(Component).Assembly || t.IsAbstract) return null;
        if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return Resources.Load(f.Name, t);
        if (f.Name.EndsWith("Prefab"))
            return Engine.BuildAsset(() => Part(new GameObject(f.Name), t));
        GameObject g = new GameObject(f.Name);
        g.transform.parent = owner.transform;
        g.transform.localPosition = Vector3.zero;
        if (typeof(GUIElement).IsAssignableFrom(t))
        {
            // cells of 170 x 70 on a 5 x 7 grid from the top-left corner
            float x = 20 + cells % 5 * 190, y = 550 - cells / 5 % 7 * 85;
            // Example: cells 7 is column 2, row 1, so x 400 and y 465; from cells 35 the grid
            // starts again at the top-left.
            cells++;
            g.transform.position = Vector3.zero;
            if (t == typeof(GUIText))
            {
                // A GUIText is placed by viewport position, the cell's centre over 960 x 640: cell
                // 0 gives (105/960, 585/640).
                g.transform.position = new Vector3((x + 85) / 960f, (y + 35) / 640f, 0);
                return g.AddComponent<GUIText>();
            }
            GUITexture tex = g.AddComponent<GUITexture>();
            // With zero x and y scale the pixel inset alone gives the texture's screen rect.
            g.transform.localScale = new Vector3(0, 0, 1);
            tex.pixelInset = new Rect(x, y, 170, 70);
            tex.texture = Resources.Load<Texture2D>("GUI/" + f.Name);
            return tex;
        }
        return Part(g, t);
    }

    static object Part(GameObject g, Type t)
    {
        if (t == typeof(GameObject)) return g;
        return t == typeof(Transform) ? g.transform : g.AddComponent(t);
    }

    static object Parse(Type t, string value)
    {
        if (t.IsArray)
        {
            // Empty items are dropped: an empty value gives a zero-length array, and "1,,2" gives
            // two items.
            string[] items = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Array a = Array.CreateInstance(t.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++) a.SetValue(Parse(t.GetElementType(), items[i].Trim()), i);
            return a;
        }
        if (t == typeof(string)) return value;
        if (t.IsEnum) return Enum.Parse(t, value);
        if (!typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            // Invariant culture, so "0.5" reads the same in every locale; conversion errors become
            // ArgumentException so `add` drops the value and the command loop prints it.
            try { return Convert.ChangeType(value, t, CultureInfo.InvariantCulture); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw new ArgumentException("not a " + t.Name + ": " + value);
            }
        }
        if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return Resources.Load(value, t);
        GameObject g = Find(value);
        if (g == null) throw new ArgumentException("no object named " + value);
        if (t == typeof(GameObject)) return g;
        return g.GetComponent(t) ?? throw new ArgumentException(value + " has no " + t.Name);
    }
}
