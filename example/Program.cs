/*
 * Runs the game as a console program: Start resets EngineHost, builds the prefabs, registers the
 * menu and level scene builders and loads the menus, and Main then reads commands line by line,
 * printing Run's reply or the error's message. Run turns each command into simulated touches, key
 * presses, direct UI event calls or elapsed time, and runs one or more EngineHost frames so the
 * scripts react before the reply is printed. Find resolves a path even to inactive objects, Centre
 * gives the point to touch, and Show dumps an object's state. held is shared between press and
 * release.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The start: builds the game's scenes, loads the menus and plays the commands read from standard input.</summary>
public static class Program
{
    /// <summary>
    /// Maps each pressed object's path to the finger that holds it.
    /// </summary>
    static readonly Dictionary<string, int> held = new Dictionary<string, int>();
    /// <summary>
    /// Fingers in use: tap takes 9, touch, move and lift take 5 plus an optional 1..3 (so 5..8),
    /// and press numbers from 0 by the count held.
    /// </summary>
    const int TapFinger = 9, ScreenFinger = 5;

    public static int Main(string[] args)
    {
        Start();
        Console.WriteLine("scene new loaded; commands: scene, tap, press, release, touch, move, lift, key, click, slide, type, wait, show, prefs, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // "quit" or the end of input ends the session.
            if (line.Trim() == "quit") break;
            // A failing command only prints its message; the loop goes on to the next line.
            try { Console.WriteLine(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        return 0;
    }

    /// <summary>Registers the two scenes and loads the menus, as the engine does when the game opens.</summary>
    public static void Start()
    {
        EngineHost.Reset();
        // Held fingers from an earlier session are forgotten along with the reset.
        held.Clear();
        // Before the scenes are registered, because both builders read Prefabs fields (PlayerM for
        // the network manager, Enemy and the pickups for Stage_Manager).
        Prefabs.Make();
        EngineHost.RegisterScene("new", MenuScene.Build);
        EngineHost.RegisterScene("Stage", StageScene.Build);
        EngineHost.LoadScene("new");
        // One frame so the menu's scripts start before the first command.
        EngineHost.Frame();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same on any machine.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The screen finger: the first, or another one when a number (1..3) follows the command's words at i.</summary>
    static int Finger(string[] words, int i) { return ScreenFinger + (words.Length > i && words[i] != "" ? int.Parse(words[i]) : 0); }

    /// <summary>The object at a path ("A/B/C"), active or not.</summary>
    public static GameObject Find(string path)
    {
        // GameObject.Find only finds active objects, hence the search below for inactive ones.
        GameObject g = GameObject.Find(path);
        if (g != null) return g;
        string[] parts = path.Split('/');
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.root.gameObject).Distinct())
            if (root.name == parts[0]) { Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1))); if (t != null) return t.gameObject; }
        // Run's caller then prints "error: no object at ...".
        throw new ArgumentException("no object at " + path);
    }

    /// <summary>The centre of an object's screen rectangle (its position is the rectangle's pivot).</summary>
    public static Vector2 Centre(GameObject g)
    {
        Vector3 p = g.transform.position;
        var r = g.transform as RectTransform;
        Vector2 c = new Vector2(p.x, p.y);
        // Shifts from the pivot to the middle: a 180 by 180 stick at (200, 170) with pivot (1, 0)
        // and scale 1 gives (200 - 90, 170 + 90) = (110, 260).
        if (r != null) { Vector3 s = r.lossyScale; c += new Vector2((0.5f - r.pivot.x) * r.sizeDelta.x * s.x, (0.5f - r.pivot.y) * r.sizeDelta.y * s.y); }
        return c;
    }

    /// <summary>Plays one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        // At most two parts: the command word and everything after it.
        string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string rest = w.Length > 1 ? w[1] : "";
        string[] xy = rest.Split(' ');
        if (w[0] == "click" || w[0] == "slide" || w[0] == "type") EngineHost.RunStarts();   // a screen shown last frame has started before its UI gets events
        switch (w[0])
        {
            case "scene": EngineHost.LoadScene(rest); EngineHost.Frame(); return "scene " + rest;
            case "tap":
                // Two frames: one with the finger down, one after it lifts.
                Input.BeginTouch(TapFinger, Centre(Find(rest))); EngineHost.Frame();
                Input.EndTouch(TapFinger); EngineHost.Frame(); return "tapped " + rest;
            case "press":
                // The next finger is the number already held; pressing the same path again
                // overwrites its entry.
                int finger = held.Count; held[rest] = finger;
                Input.BeginTouch(finger, Centre(Find(rest))); EngineHost.Frame(); return "pressed " + rest;
            case "release":
                if (!held.TryGetValue(rest, out int f)) return "not pressed: " + rest;
                held.Remove(rest); Input.EndTouch(f); EngineHost.Frame(); return "released " + rest;
            case "touch": Input.BeginTouch(Finger(xy, 2), new Vector2(F(xy[0]), F(xy[1]))); EngineHost.Frame(); return "touching";
            case "move": Input.MoveTouch(Finger(xy, 2), new Vector2(F(xy[0]), F(xy[1]))); EngineHost.Frame(); return "moved";
            // The finger number is the first word: "lift 2" lifts finger 7, and a bare "lift"
            // lifts finger 5, since rest "" splits to one empty word.
            case "lift": Input.EndTouch(Finger(xy, 0)); EngineHost.Frame(); return "lifted";
            case "key":
                // An optional count keeps the key down that many frames, e.g. "key Space 3".
                int frames = xy.Length > 1 ? int.Parse(xy[1]) : 1;
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), xy[0]), frames);
                for (int i = 0; i < frames; i++) EngineHost.Frame();
                return "key " + rest;
            // Invokes the Button's onClick directly, without a touch, so its screen position does
            // not matter.
            case "click": Find(rest).GetComponent<Button>().onClick.Invoke(); EngineHost.Frame(); return "clicked " + rest;
            case "slide":
                // The last space splits path from value, so the path itself may contain spaces.
                int cut = rest.LastIndexOf(' ');
                Find(rest.Substring(0, cut)).GetComponent<Slider>().value = F(rest.Substring(cut + 1));
                EngineHost.Frame(); return "slid " + rest;
            case "type":
                // The first space splits path from text, so the text may contain spaces but the
                // path may not; with no text the field is set to "".
                int sp = rest.IndexOf(' ');
                var field = Find(sp < 0 ? rest : rest.Substring(0, sp)).GetComponent<TextField>();
                field.textComponent.text = sp < 0 ? "" : rest.Substring(sp + 1);
                field.onEndEdit.Invoke(); EngineHost.Frame(); return "typed " + field.textComponent.text;
            // Advances game time by the given seconds and reports Time.time to two decimals.
            case "wait": EngineHost.Run(F(rest)); return "time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
            case "show": return Show(Find(rest));
            case "prefs": return string.Join("\n", PlayerPrefs.All().Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            default: return "unknown command: " + w[0];
        }
    }

    /// <summary>The object: active or not, position, and each component's public fields.</summary>
    public static string Show(GameObject g)
    {
        // First line: name, active in hierarchy or not, world position and local scale.
        var lines = new List<string> { g.name + (g.activeInHierarchy ? " active" : " inactive") + " at " + g.transform.position + " scale " + g.transform.localScale };
        foreach (Component c in g.GetComponents<Component>())
        {
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => f.Name + "=" + Value(f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(q => q.CanRead && q.GetIndexParameters().Length == 0 && IsOwn(q))
                    .Select(q => q.Name + "=" + Value(q.GetValue(c))));
            // An Animator adds its own text; a disabled Behaviour is marked "(disabled)".
            string extra = c is Animator a ? " " + a : c is Behaviour b && !b.enabled ? " (disabled)" : "";
            lines.Add("  " + c.GetType().Name + extra + ": " + string.Join(", ", fields));
        }
        return string.Join("\n", lines);
    }

    // A property of the component's own class (fillAmount, value, isPlaying), not the engine's common ones.
    static bool IsOwn(PropertyInfo q)
    {
        Type d = q.DeclaringType;
        // Keeps only properties declared in the engine's assembly below these base classes, so
        // game scripts show their public fields but not their properties.
        return d != typeof(UnityEngine.Object) && d != typeof(Component) && d != typeof(Behaviour) && d != typeof(MonoBehaviour) && d != typeof(Transform)
            && d.Assembly == typeof(Component).Assembly;
    }

    static string Value(object v)
    {
        // A destroyed or missing engine object tests false and prints "null"; others print their
        // name.
        if (v is UnityEngine.Object o) return o ? o.name : "null";
        // Collections print item by item, recursively; strings are excluded, though enumerable.
        if (v is System.Collections.IEnumerable list && !(v is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]";
        // Floats print up to three decimals: 0.15 prints "0.15" and 1 prints "1".
        if (v is float fl) return fl.ToString("0.###", CultureInfo.InvariantCulture);
        return v == null ? "null" : v.ToString();
    }
}
