// Stand-in for the Unity 4 engine's runtime services (UnityEngine): Time, Input, Application, Screen, Debug,
// SystemInfo and Resources. The host (or a test) feeds the input and gives the scene and prefab builders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Static state for a simulated frame loop: Time.Advance moves the clocks one frame, Input
    /// keeps keys and touches whose one-frame states EndFrame clears, and each Reset restores its
    /// class's starting values.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get; internal set; }
        /// Real time is simulated: it moves on by each frame's unscaled length.
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; internal set; }
        internal static float levelLoadTime;
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static void Advance(float dt)
        {
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = fixedTime = levelLoadTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Menu,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        /// The left mouse button (finger 0).
        Mouse0
    }

    /// Touches, the mouse and keys. The host or a test presses them (TouchDown/TouchMove/TouchUp, PressKey);
    /// Began, Moved and Ended each last one frame, as on the device.
    public static class Input
    {
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;

        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is ever reported; in Unity, buttons 1 and 2 can also be pressed.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKey(KeyCode key) { return key == KeyCode.Mouse0 ? mouseHeld : held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 ? mouseDown : down.Contains(key); }
        /// Unity's default input axes: "Fire1" is the left mouse button; no other button is ever pressed here.
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && mouseDown; }
        public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }

        /// Puts finger `finger` down at a screen point (pixels, origin bottom-left); finger 0 is also the mouse.
        public static void TouchDown(float x, float y, int finger = 0)
        {
            touchList.RemoveAll(t => t.fingerId == finger);
            touchList.Add(new Touch { fingerId = finger, position = new Vector2(x, y), phase = TouchPhase.Began });
            if (finger == 0) { mouseHeld = mouseDown = true; mousePosition = new Vector3(x, y, 0); }
        }
        public static void TouchMove(float x, float y, int finger = 0)
        {
            int i = touchList.FindIndex(t => t.fingerId == finger);
            if (i < 0) return;
            Touch t = touchList[i];
            Vector2 p = new Vector2(x, y);
            t.deltaPosition = p - t.position;
            t.position = p;
            t.deltaTime = Time.deltaTime;
            if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
            touchList[i] = t;
            if (finger == 0) mousePosition = new Vector3(x, y, 0);
        }
        public static void TouchUp(int finger = 0)
        {
            int i = touchList.FindIndex(t => t.fingerId == finger);
            if (i < 0) return;
            Touch t = touchList[i];
            t.phase = TouchPhase.Ended;
            t.deltaPosition = Vector2.zero;
            touchList[i] = t;
            if (finger == 0) { mouseHeld = false; mouseUp = true; }
        }
        public static void PressKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
        internal static List<KeyCode> KeysDown() { return down.ToList(); }
        public static void ReleaseKey(KeyCode key) { held.Remove(key); }

        internal static void EndFrame()
        {
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch t = touchList[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
            down.Clear();
            mouseDown = mouseUp = false;
        }
        internal static void Reset()
        {
            touchList.Clear(); held.Clear(); down.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
    public enum SystemLanguage { Chinese, English, Korean }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        /// <summary>
        /// Always Android in this stub, whereas Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        /// A setting: the PERSISTENT_DATA_PATH environment variable, else ./PersistentData.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(p) ? System.IO.Path.GetFullPath("PersistentData") : p;
            }
        }
        public static void LoadLevel(string name) { Engine.LoadLevel(name, false); }
        public static void LoadLevel(int index) { Engine.LoadLevel(Engine.SceneNames[index], false); }
        public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true); }
        public static void LoadLevelAdditive(int index) { Engine.LoadLevel(Engine.SceneNames[index], true); }
        /// <summary>
        /// Only records an event; Unity hands the URL to the operating system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.Event("URL opened: " + url); }
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Event("quit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 960 by 640, unlike Unity, which gives the current screen size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class Debug
    {
        /// The stand-in runs as a release build.
        public static bool isDebugBuild { get { return false; } }
        static readonly bool verbose = Environment.GetEnvironmentVariable("UNITY_DEBUG_LOG") == "1";
        /// <summary>
        /// Log and LogWarning print only when UNITY_DEBUG_LOG is 1; Unity always writes them to its
        /// log.
        /// </summary>
        public static void Log(object message) { if (verbose) Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { if (verbose) Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        /// Editor drawing: nothing.
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "Stand-in device"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    /// Resources.Load: a prefab the host registered for the path, else a blank placeholder of the asked type
    /// (a Texture2D when no type is asked) named by the path. The same path gives the same object.
    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static void Register(string path, Func<Object> build) { builders[path] = build; }
        internal static void Reset() { loaded.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (builders.TryGetValue(path, out Func<Object> build))
            {
                if (!loaded.TryGetValue((path, null), out Object asset)) loaded[(path, null)] = asset = Engine.BuildAsset(build);
                if (type == null || type.IsInstanceOfType(asset)) return asset;
            }
            // Where Unity's Load gives null for a path with no asset, this stub makes a blank
            // object of the asked type, and gives null only for GameObject, abstract or non-Object
            // types.
            type = type ?? typeof(Texture2D);
            if (type == typeof(GameObject) || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (!loaded.TryGetValue((path, type), out Object placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = path;
                loaded[(path, type)] = placeholder;
            }
            return placeholder;
        }
    }
}
