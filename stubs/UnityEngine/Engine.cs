// Stand-in for the Unity 4 engine's player loop: it keeps the scene's objects, sends the messages Unity sends
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnLevelWasLoaded...), runs coroutines,
// steps physics (Physics.cs) and animations (Animation.cs), destroys at the end of the frame and loads
// levels through the scene builder the host gives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step moves the clock on by exactly this 1/30 second, unlike Unity, where
        /// Time.deltaTime follows the real time each frame took.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// Builds the named scene's objects; false when there is no such scene. Set by the host.
        public static Func<string, bool> SceneBuilder;
        /// Scene names in build order (Application.LoadLevel(int) and loadedLevel).
        public static List<string> SceneNames = new List<string>();
        /// Engine events (level loaded, URL opened, quit...), in order; OnEvent prints them in the host.
        public static readonly List<string> Events = new List<string>();
        public static Action<string> OnEvent;
        /// Exceptions thrown by the game's scripts; like Unity, the frame goes on after one.
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly List<(string name, bool additive)> pendingLoads = new List<(string, bool)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth;
        static int assetDepth;

        public static void Event(string text)
        {
            Events.Add(text);
            OnEvent?.Invoke(text);
        }

        /// Forgets every object and timer and sets the clock to zero: a fresh start of the program.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) MarkDestroyed(g);
            objects.Clear(); pendingStart.Clear(); pendingAwake.Clear(); coroutines.Clear();
            toDestroy.Clear(); pendingLoads.Clear(); Events.Clear(); Errors.Clear();
            deferDepth = assetDepth = 0;
            QuitRequested = false;
            Time.Reset();
            Random.InitState((int)DateTime.Now.Ticks);
            Input.Reset();
            Resources.Reset();
            AudioListener.pause = false;
            Physics.Reset();
            Application.loadedLevelName = "";
            Application.loadedLevel = -1;
        }

        /// Loads the first scene at once, as the player does at start-up.
        public static void Start(string scene)
        {
            pendingLoads.Add((scene, false));
            ProcessLoads();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Step(); }
        public static void Wait(float seconds) { Frames(Mathf.CeilToInt(seconds / FrameTime - 0.001f)); }

        /// One frame: Start, FixedUpdate (each followed by a physics step), Update, coroutines, animations,
        /// LateUpdate, OnGUI, destroys, level loads.
        public static void Step()
        {
            Time.Advance(FrameTime);
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Broadcast("Update");
            RunCoroutines();
            Animation.Tick(Time.deltaTime);
            Broadcast("LateUpdate");
            GUI.RunFrame(Broadcast);
            RunDestroys();
            ProcessLoads();
            Input.EndFrame();
            Time.frameCount++;
        }

        // ---- objects ----
        internal static void Register(GameObject g)
        {
            if (assetDepth > 0) g.isAsset = true;
            else objects.Add(g);
        }
        internal static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<GameObject> Roots() { return Objects().Where(g => g.transform.parent == null); }
        /// Every live object of the scene (for the host's screen listing and tests).
        public static List<GameObject> AllObjects() { return Objects().ToList(); }

        internal static Object[] FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return Objects().Where(g => g.activeInHierarchy).ToArray();
            Object[] found = Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
            found.CopyTo(typed, 0);
            return typed;
        }

        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
        public static Type FindType(string name)
        {
            if (typesByName.TryGetValue(name, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            if (t == null) throw new ArgumentException("AddComponent: no component class named " + name);
            return typesByName[name] = t;
        }

        /// While building a scene or a clone, Awake waits until every object and field is in place.
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0) WakePending();
        }
        /// Builds an asset (a prefab): its objects stay out of the scene and receive no messages.
        public static T BuildAsset<T>(Func<T> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        internal static void AttachComponent(GameObject g, Component c)
        {
            c.go = g;
            g.components.Add(c);
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            AttachComponent(g, c);
            if (g.isAsset) return c;
            if (deferDepth > 0) pendingAwake.Add(c);
            else if (g.activeInHierarchy) Wake(c);
            return c;
        }

        static void WakePending()
        {
            List<Component> list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (Component c in list)
                if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (!m.awoken)
                {
                    m.awoken = true;
                    Call(m, "Awake", null);
                    if (m.destroyed || !m.gameObject.activeInHierarchy) return;
                    pendingStart.Add(m);
                }
                if (m.enabled) Call(m, "OnEnable", null);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && m.awoken && !m.destroyed && m.gameObject.activeInHierarchy)
                Call(m, m.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void SetActive(GameObject g, bool value, bool recursive)
        {
            List<Transform> tree = g.transform.Subtree().ToList();
            List<bool> before = tree.Select(t => t.gameObject.activeInHierarchy).ToList();
            if (recursive) foreach (Transform t in tree) t.gameObject.activeSelfFlag = value;
            else g.activeSelfFlag = value;
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject o = tree[i].gameObject;
                bool now = o.activeInHierarchy;
                if (now == before[i] || o.isAsset) continue;
                foreach (Component c in o.components.ToList())
                {
                    if (c.destroyed) continue;
                    if (now)
                    {
                        if (deferDepth > 0) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); }
                        else Wake(c);
                    }
                    else if (c is MonoBehaviour m && m.awoken)
                    {
                        if (m.enabled) Call(m, "OnDisable", null);
                        StopCoroutines(m, null);
                    }
                }
            }
        }

        // ---- messages ----
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsAbstract)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (mi != null) break;
            }
            return methods[(type, name)] = mi;
        }

        /// Calls a method by name as Unity does; a method that returns IEnumerator runs as a coroutine.
        internal static object CallMethod(MonoBehaviour m, string name, object arg)
        {
            MethodInfo mi = Method(m.GetType(), name);
            if (mi == null) return null;
            object[] args = mi.GetParameters().Length == 0 ? null : new[] { arg };
            try { return mi.Invoke(m, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            catch (ArgumentException e) { Fail(e); }
            return null;
        }

        static bool Call(MonoBehaviour m, string name, object arg)
        {
            if (Method(m.GetType(), name) == null) return false;
            object result = CallMethod(m, name, arg);
            if (result is IEnumerator routine && name != "StartCoroutine") StartCoroutine(m, routine, name);
            return true;
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static bool Send(GameObject g, string method, object value)
        {
            bool any = false;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed) any |= Call(m, method, value);
            return any;
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(m => m.started && m.enabled);
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour m in Running().ToList())
                if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Call(m, method, null);
        }

        /// Sends a message to every active behaviour of the scene (OnApplicationPause and the like).
        public static void SendToAll(string method, object value)
        {
            foreach (MonoBehaviour m in Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (!m.destroyed) Call(m, method, value);
        }

        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour m in pendingStart.ToList())
                {
                    if (m.destroyed) { pendingStart.Remove(m); continue; }
                    if (!m.enabled || !m.gameObject.activeInHierarchy) continue;
                    pendingStart.Remove(m);
                    m.started = true;
                    Call(m, "Start", null);
                    again = true;
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            // Nothing here checks whether the owner's game object is active. Unity refuses to
            // start a coroutine on an inactive object and logs an error, while this stub runs the
            // routine to its first yield and RunCoroutines drops it on the next frame.
            Coroutine co = new Coroutine { owner = owner, method = method, lastFrame = Time.frameCount };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.stack.Count == 0 || co.done) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil;
                case Coroutine other: return other.done;
                case WWW www: return www.isDone || www.Finish();
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (co.lastFrame == Time.frameCount || !Ready(co)) continue;
                co.lastFrame = Time.frameCount;
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && (method == null || c.method == method)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            toDestroy.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in toDestroy.ToList())
            {
                if (d.at > Time.time) continue;
                toDestroy.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) SetActive(g, false, false);
                foreach (Transform t in g.transform.Subtree().ToList())
                    foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (m.awoken) Call(m, "OnDestroy", null);
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                MarkDestroyed(g);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnDisable", null);
                    Call(m, "OnDestroy", null);
                    StopCoroutines(m, null);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (Transform t in g.transform.Subtree().ToList())
            {
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
        }

        // ---- scenes ----
        internal static void LoadLevel(string name, bool additive)
        {
            pendingLoads.Add((name, additive));
        }

        static void ProcessLoads()
        {
            while (pendingLoads.Count > 0)
            {
                var (name, additive) = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                if (!additive)
                {
                    // A name the SceneBuilder does not know still clears the current scene here,
                    // and loadedLevel becomes -1. Unity instead logs an error for a level missing
                    // from the build settings and keeps the scene it has.
                    foreach (GameObject g in Roots().Where(r => !r.keepOnLoad).ToList()) DestroyNow(g);
                    toDestroy.RemoveAll(d => d.obj.destroyed);
                    Application.loadedLevelName = name;
                    Application.loadedLevel = SceneNames.IndexOf(name);
                    Time.levelLoadTime = Time.time;
                }
                bool known = false;
                Build(() => known = SceneBuilder != null && SceneBuilder(name));
                RunDestroys();
                Event((additive ? "level loaded additively: " : "level loaded: ") + name + (known ? "" : " (no such scene)"));
                if (!additive) SendToAll("OnLevelWasLoaded", Application.loadedLevel);
            }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneAsset();
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            g.activeSelfFlag = source.activeSelfFlag;
            map[source] = g;
            map[source.transform] = g.transform;
            if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                AttachComponent(g, n);
                if (n is Behaviour b) b.enabledFlag = ((Behaviour)c).enabledFlag;
                map[c] = n;
                if (!g.isAsset) pendingAwake.Add(n);
            }
            foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    // Only public fields of the game's own classes reach the clone, so a private
                    // field marked SerializeField keeps the value the new instance starts with.
                    // Unity copies such serialized private fields too.
                    if (!engineType && !f.IsPublic) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in list) copy.Add(Remap(x, map));
                return copy;
            }
            // Any other reference, such as a Dictionary or an instance of a plain class, ends up
            // shared between original and clone. Unity deep-copies serializable classes and does
            // not copy fields of non-serializable types.
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
