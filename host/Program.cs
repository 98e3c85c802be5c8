// The start: plays Unity's part for the game's scripts. It applies the build settings given as name=value,
// loads the first scene, Logo, and reads commands from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        try
        {
            // Each argument must be a name=value build setting. The first bad one goes to the
            // ArgumentException handler below, so the run ends with code 2 and neither the game
            // server nor any scene starts.
            foreach (string arg in args) Host.ApplySetting(arg);
            Scenes.StartGameServer();
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            return 2;
        }
        catch (System.Net.HttpListenerException e)
        {
            // Reports the setting that chooses the port and the default, because either one may be
            // the port the listener failed on.
            Console.Error.WriteLine("the game server's port (" + GameServer.PortSetting + ", else " + GameServer.DefaultPort + "): " + e.Message);
            return 2;
        }
        // Engine events are printed with a leading "* ", which keeps them apart from a command's
        // own output on the same stream.
        Engine.OnEvent = e => Console.WriteLine("* " + e);
        Host.Start();
        string line;
        // The loop stops when the game asks to quit, when input ends, or when Run returns null for
        // the quit command.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                // Commands that print nothing return "". Output from the screen command already
                // ends each line with a newline, so it is written with Write, not WriteLine.
                string output = Host.Run(line);
                if (output == null) break;
                if (output.Length > 0) Console.Write(output);
            }
            catch (ArgumentException e)
            {
                // Refused input (an unknown command, a missing object, a bad KeyCode name from
                // Enum.Parse) is printed and the loop reads the next line.
                Console.WriteLine(e.Message);
            }
            catch (IndexOutOfRangeException)
            {
                // Raised when a command reads a word past the end of the line, e.g. "tap 10" has
                // no w[2].
                Console.WriteLine("a word is missing: " + line.Trim());
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                // Raised by int.Parse or float.Parse on a word such as "ten", or on one too large
                // for its type.
                Console.WriteLine("not a number: " + line.Trim());
            }
        }
        return 0;
    }
}

/// What the host does for a player: settings, the frame loop and the input commands; tests use it too.
public static class Host
{
    /// Sets one ConstInstance build setting (buildLocal, operatorChannel or a use* switch); paid and unlock flags are refused.
    public static void ApplySetting(string arg)
    {
        int eq = arg.IndexOf('=');
        // eq is -1 with no '=' and 0 for "=1", so both a missing sign and an empty name are
        // refused. An empty value is passed on to the conversion.
        if (eq <= 0) throw new ArgumentException("expected name=value: " + arg);
        string name = arg.Substring(0, eq), value = arg.Substring(eq + 1);
        FieldInfo field = typeof(ConstInstance).GetField(name, BindingFlags.Public | BindingFlags.Static);
        bool isSetting = name == "buildLocal" || name == "operatorChannel" || name.StartsWith("use");
        // A setting must be a public static, writable, non-const field of ConstInstance. A name
        // with "paid" or "unlock" anywhere in it, in any case, is refused even when it starts with
        // "use".
        if (field == null || !isSetting || field.IsInitOnly || field.IsLiteral
            || name.IndexOf("paid", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("unlock", StringComparison.OrdinalIgnoreCase) >= 0)
            throw new ArgumentException("not a build setting: " + name);
        Type t = field.FieldType;
        try
        {
            // Enum values are given by name. Everything else is converted with the invariant
            // culture, so "1.5" is read as one and a half whatever the machine's locale.
            field.SetValue(null, t.IsEnum ? Enum.Parse(t, value) : Convert.ChangeType(value, t, CultureInfo.InvariantCulture));
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            // Enum.Parse reports an unknown name as an ArgumentException, so all three failures
            // end up as this one message.
            throw new ArgumentException("not a value of " + name + ": " + value);
        }
    }

    public static void Start()
    {
        // Runs before Engine.Start loads Logo. SceneEditor.Clear drops fields left waiting from an
        // earlier run and restarts the placeholder grid at its first cell.
        Scenes.Install();
        SceneEditor.Clear();
        Engine.Start("Logo");
    }

    /// Runs one command; returns what it prints, or null for quit.
    public static string Run(string line)
    {
        // A null separator list splits on any whitespace, and empty entries are dropped, so
        // repeated spaces between words are harmless.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "frames": Engine.Frames(int.Parse(w[1])); return "";
            case "wait": Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); return "";
            case "tap": Tap(Number(w[1]), Number(w[2])); return "";
            case "drag": Drag(Number(w[1]), Number(w[2]), Number(w[3]), Number(w[4])); return "";
            // Takes the rest of the line after the word instead of w[1], so an object name may
            // contain spaces.
            case "click": Click(line.Substring(line.IndexOf("click") + 5).Trim()); return "";
            case "hold": Hold(w[1], Number(w[2])); return "";
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); return "";
            // Going to the background and coming back each get a frame of their own, so scripts
            // see the paused state for one step.
            case "pause": Engine.SendToAll("OnApplicationPause", true); Engine.Step(); Engine.SendToAll("OnApplicationPause", false); Engine.Step(); return "";
            case "push": Engine.SendToAll("onMessageEvent", line.Substring(line.IndexOf("push") + 4).Trim()); Engine.Step(); return "";
            case "screen": return Screen();
            case "add": SceneEditor.Add(w[1], w[2]); return "";
            // Splitting into at most five pieces leaves the rest of the line whole as the value:
            // "set A B text hello world" gives "hello world". With no fifth word the value is "".
            case "set": SceneEditor.Set(w[1], w[2], w[3], line.Trim().Split((char[])null, 5, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(4) ?? ""); return "";
            case "quit": return null;
            default: throw new ArgumentException("unknown command: " + w[0]);
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// A touch down for a frame and released the next; then a frame with no touch, as between two taps of a hand.
    public static void Tap(float x, float y)
    {
        // The touch is down for one frame and up the next. The extra empty frame lets a following
        // tap count as a new touch.
        Input.TouchDown(x, y);
        Engine.Step();
        Input.TouchUp();
        Engine.Step();
        Engine.Step();
    }

    public static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 10;
        Input.TouchDown(x1, y1);
        Engine.Step();
        for (int i = 1; i <= steps; i++)
        {
            // Ten moves, each in its own frame, end exactly on the target. From (0,0) to (100,50)
            // they go (10,5), (20,10) … (100,50).
            Input.TouchMove(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
            Engine.Step();
        }
        Input.TouchUp();
        Engine.Step();
        Engine.Step();
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Step();
        Input.ReleaseKey(key);
        Engine.Step();
    }

    /// Taps the centre of the active GUITexture or GUIText whose object is named `name`.
    public static void Click(string name)
    {
        Vector2 c = Centre(name);
        Tap(c.x, c.y);
    }

    /// Presses the centre of `name`, holds it `seconds`, then releases it.
    public static void Hold(string name, float seconds)
    {
        // Unlike Tap, the touch stays down through Engine.Wait, so scripts see it held for that
        // many seconds of game time.
        Vector2 c = Centre(name);
        Input.TouchDown(c.x, c.y);
        Engine.Wait(seconds);
        Input.TouchUp();
        Engine.Step();
        Engine.Step();
    }

    static Vector2 Centre(string name)
    {
        // Only active objects with enabled elements count, and the first match in Visible's order
        // wins when two share a name.
        GUIElement e = Visible().FirstOrDefault(x => x.name == name);
        if (e == null) throw new ArgumentException("nothing to click named " + name);
        Rect r = e.GetScreenRect();
        // A rect at x 820, y 40, sized 120 × 120 gives the point (880, 100).
        return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
    }

    public static GUIElement[] Visible()
    {
        return Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<GUIElement>()).Where(e => e.enabled).ToArray();
    }

    public static string Screen()
    {
        StringBuilder s = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
        foreach (GUIElement e in Visible())
        {
            // Line breaks in a text are shown as " / " so each element stays on one output line.
            // Texture rects are rounded to whole numbers.
            if (e is GUIText t) s.Append("  " + t.name + ": " + t.text.Replace("\n", " / ") + "\n");
            else
            {
                Rect r = e.GetScreenRect();
                s.Append(string.Format(CultureInfo.InvariantCulture, "  {0} [{1:0} {2:0} {3:0} {4:0}]\n", e.name, r.x, r.y, r.width, r.height));
            }
        }
        // GUI.Drawn holds the items drawn through GUI calls: their kind, their text and their
        // rect.
        foreach (var (kind, text, r) in GUI.Drawn)
        {
            string line = text.Replace("\r", "").Replace("\n", " / ");
            // Carriage returns are removed before the cut. A 45-character text shows its first 40
            // characters followed by "...".
            if (line.Length > 40) line = line.Substring(0, 40) + "...";
            s.Append(string.Format(CultureInfo.InvariantCulture, "  ({0}) {1} [{2:0} {3:0} {4:0} {5:0}]\n", kind, line, r.x, r.y, r.width, r.height));
        }
        return s.ToString();
    }
}
