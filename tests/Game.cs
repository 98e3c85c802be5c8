// Test helper: a fresh start of the program for each test (new save folder, engine and game state reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor and Dispose bracket every test.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test gets its own save folder under temp, deleted in Dispose.
    /// </summary>
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    /// The Korean game server of this test, on a free loopback port.
    protected readonly GameServer server = new GameServer(0);

    protected GameTest()
    {
        // These variables are set before the snapshot and the first start, so the program reads
        // them from its very first run.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveDir);
        Environment.SetEnvironmentVariable("WWW_HOST_MAP", server.HostMap);
        Environment.SetEnvironmentVariable("WWW_TRUSTED_CERTS", server.Thumbprint);
        // The snapshot is taken once per process, by the first test, before any test has changed a
        // static field.
        _ = Initial.Value;
        Restart();
    }

    /// Ends the program's run and starts it again with the same save folder: every static field of the game
    /// and the plugin stand-ins goes back to the value it had when the program first started.
    protected void Restart(params string[] settings)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1); // the same draws on every test run
        foreach (var (field, value) in Initial.Value)
        {
            object now = field.GetValue(null);
            // Writable fields get a fresh deep copy, so a test's changes never reach the snapshot.
            if (!field.IsInitOnly) field.SetValue(null, Copy(value, new Dictionary<object, object>()));
            else if (now is IList list) { list.Clear(); foreach (object x in (IList)value) list.Add(x); }
            else if (now is IDictionary dict) { dict.Clear(); foreach (DictionaryEntry e in (IDictionary)value) dict[e.Key] = e.Value; }
        }
        // Saved state is cleared and the file read again before the settings apply. Settings come
        // before Start so the start sees them.
        PreviewLabs.PlayerPrefs.deleteCurrentRecord();
        typeof(ConstInstance).GetMethod("readFile").Invoke(null, null);
        foreach (string s in settings) Host.ApplySetting(s);
        Host.Start();
    }

    static readonly Lazy<List<(FieldInfo, object)>> Initial = new Lazy<List<(FieldInfo, object)>>(() =>
    {
        var fields = new List<(FieldInfo, object)>();
        // The game's types plus the plugin assembly's, leaving out its UnityEngine namespaces.
        var types = typeof(ConstInstance).Assembly.GetTypes()
            .Concat(typeof(FlurryAndroid).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")));
        // Open generic types are skipped because their static fields cannot be read. Names
        // starting with '<' are skipped too.
        foreach (Type t in types.Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral) fields.Add((f, Copy(f.GetValue(null), new Dictionary<object, object>())));
        return fields;
    });

    static object Copy(object value, Dictionary<object, object> seen)
    {
        // Strings, engine objects, types, delegates and value types are kept as they are, not
        // copied.
        if (value == null || value is string || value is UnityEngine.Object || value is Type || value is Delegate || value.GetType().IsValueType) return value;
        // The seen map keeps shared references shared in the copy and ends cycles.
        if (seen.TryGetValue(value, out object done)) return done;
        Type type = value.GetType();
        if (value is Array a)
        {
            Array c = (Array)a.Clone();
            // The copy is registered before its elements are copied, so an array that holds itself
            // resolves to its copy.
            seen[value] = c;
            for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), seen), i);
            return c;
        }
        // MemberwiseClone is protected, hence the reflection call. Because fields are read
        // DeclaredOnly, each base type is walked to replace every field with a deep copy.
        object copy = type.GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
        seen[value] = copy;
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                f.SetValue(copy, Copy(f.GetValue(value), seen));
        return copy;
    }

    protected static GameObject Find(string name) { return Engine.AllObjects().FirstOrDefault(g => g.name == name); }

    /// Whether the named picture or text shows on the screen.
    protected static bool Visible(string name) { return Host.Visible().Any(e => e.name == name); }

    /// What another device (or the operator's page) asks this test's game server.
    protected string Ask(string page)
    {
        using (HttpClient client = new HttpClient())
            return client.GetStringAsync("http://127.0.0.1:" + server.Port + "/" + page).Result;
    }

    /// Runs frames until the scene is loaded (at most `seconds`).
    protected static void WaitForScene(string scene, float seconds = 20)
    {
        // At 30 steps per second; the assert fails the test if the scene never loaded.
        for (int i = 0; i < seconds * 30 && Application.loadedLevelName != scene; i++) Engine.Step();
        Assert.Equal(scene, Application.loadedLevelName);
    }

    /// Starts the program and waits on the main menu until its buttons are live.
    protected static void GoToMenu()
    {
        WaitForScene("MainMenu");
        // The menu's buttons are only live after these 7 seconds.
        Engine.Wait(7);
    }

    public void Dispose()
    {
        server.Dispose();
        // Any error the engine logged during the test fails it.
        Assert.Empty(Engine.Errors);
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
    }
}
