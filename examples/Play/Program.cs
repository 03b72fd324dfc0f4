// The start of the game: a console host in Unity's place (scenes, frame loop, typed input, what changed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main reads one command per line and Run dispatches it to a helper that acts on live scene
/// objects and advances Engine frames. After each command, Snapshot captures what the player can
/// see as key/value strings, and Show prints only what differs from the previous snapshot.
/// </summary>
static class Program
{
    /// <summary>
    /// Printed by the help command; the command words listed here are the ones Run's switch
    /// recognises.
    /// </summary>
    const string Usage = @"Commands (one per line):
  press <object> [<handler> [args]]  press a button: call that handler of a script on the object
                                     (without a handler: click the object's Button or Toggle);
                                     <object> may be Parent/Child, e.g. CarScroller/Cell_3_3
  key <KeyCode>                      press a key for one frame (e.g. key Escape)
  wait [seconds]                     let the game run (default 1 s)
  drive <dx> <dz>                    drive the player's car by dx, dz metres (in a level)
  look                               list the objects of the scene that take a press, with their handlers
  load <scene>                       open a scene directly (Cover, Garage, ingameDay, Shop, Help, SceneSelect)
  help                               this text
  quit                               leave
Lines starting with # are ignored. Start with --new for a fresh save.";

    /// <summary>
    /// Numbers are parsed and printed with '.' as the decimal separator whatever the machine's
    /// locale, so "wait 0.5" works everywhere.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static int Main(string[] args)
    {
        // PLAYERPREFS_FILE can redirect the save file; otherwise it lives under the persistent
        // data path.
        string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
        if (string.IsNullOrEmpty(prefs))
            prefs = Path.Combine(Application.persistentDataPath, "play-prefs.json");
        // GetFullPath comes first so that a bare file name still yields a directory to create;
        // CreateDirectory does nothing when the directory already exists.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
        // The file is chosen before anything reads prefs, so --new's DeleteAll and every scene
        // work on that file's data.
        PlayerPrefs.UseFile(prefs);
        if (args.Contains("--new"))
            PlayerPrefs.DeleteAll();

        Scenes.Register();
        // Build[0] is the splash scene; one Engine.Step lets its objects run a first frame before
        // the first snapshot.
        Application.LoadLevel(Scenes.Build[0]);
        Engine.Step();
        // With piped input no prompt is printed and each command is echoed instead, so the output
        // still reads like an interactive session.
        bool piped = Console.IsInputRedirected;
        Console.WriteLine("Bus parking game. Type 'help' for commands. Save file: " + prefs);
        Dictionary<string, string> before = Snapshot();
        // Comparing against an empty dictionary prints the whole starting state, except the hidden
        // panels and Quiet keys that Show skips when they first appear.
        Show(new Dictionary<string, string>(), before);
        while (!Application.quitRequested)
        {
            if (!piped)
                Console.Write("> ");
            string line = Console.ReadLine();
            // ReadLine returns null at the end of input, which ends the session just like quit.
            if (line == null)
                break;
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (piped)
                Console.WriteLine("> " + line);
            // Empty entries are dropped, so "press  Play" gives two words; the line is non-empty
            // after Trim, so words[0] always exists.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words[0] == "quit" || words[0] == "exit")
                break;
            // Only errors from malformed command words are caught, e.g. "wait x"
            // (FormatException), "drive 1" (IndexOutOfRangeException on the missing word) or an
            // unknown key name (ArgumentException from Enum.Parse); exceptions thrown by game
            // handlers are caught by Guard instead.
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                Console.WriteLine("  ? " + e.Message + " (type help)");
            }
            // look and help change nothing in the game, so no snapshot is taken and before keeps
            // the last state.
            if (words[0] == "look" || words[0] == "help")
                continue;
            Dictionary<string, string> now = Snapshot();
            Show(before, now);
            before = now;
        }
        // This tells a quit asked for by the game apart from the user typing quit or ending input.
        if (Application.quitRequested)
            Console.WriteLine("The game has quit.");
        // Prefs are written on every path that leaves the loop.
        PlayerPrefs.Save();
        return 0;
    }

    static void Run(string[] w)
    {
        // The command word is lower-cased here, so "Wait 2" works; key names are also parsed
        // ignoring case.
        switch (w[0].ToLowerInvariant())
        {
            case "help": Console.WriteLine(Usage); break;
            case "look": Look(); break;
            // wait with no number lets one second of game time pass.
            case "wait": Engine.Run(w.Length > 1 ? Num(w[1]) : 1f); break;
            // Exactly one frame is stepped, so scripts see the key as pressed for that single
            // frame.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1], true)); Engine.Step(); break;
            case "press": Press(w); Engine.Step(); break;
            case "drive": Drive(Num(w[1]), Num(w[2])); break;
            // After loading, a tenth of a second runs so the new scene's objects can wake and
            // start before the snapshot.
            case "load": Application.LoadLevel(w[1]); Engine.Run(0.1f); break;
            default: Console.WriteLine("  ? unknown command " + w[0] + " (type help)"); break;
        }
    }

    /// <summary>
    /// This throws FormatException on a non-number, which Main reports as a usage error.
    /// </summary>
    static float Num(string s) { return float.Parse(s, Inv); }

    // An active object by name ("(Clone)" may be left out); "Parent/Child" picks a child of a named object.
    static GameObject Find(string name)
    {
        // slash > 0 excludes a leading slash, so "/X" falls through to a plain name search.
        int slash = name.IndexOf('/');
        if (slash > 0)
        {
            // The call recurses on the first segment only, and Transform.Find accepts a slash
            // path, so "A/B/C" finds A and then looks up "B/C" beneath it.
            GameObject parent = Find(name.Substring(0, slash));
            Transform child = parent == null ? null : parent.transform.Find(name.Substring(slash + 1));
            // The child must also be active in the hierarchy, which matches the active-only search
            // below.
            return child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
        }
        // FindObjectsOfType returns only active objects, so hidden objects can't be pressed.
        GameObject[] all = UnityEngine.Object.FindObjectsOfType<GameObject>();
        // An exact name, or the name plus "(Clone)", is preferred; only if neither matches is a
        // case-insensitive match with "(Clone)" stripped used, e.g. "play" finds "Play".
        return all.FirstOrDefault(g => g.name == name || g.name == name + "(Clone)")
            ?? all.FirstOrDefault(g => string.Equals(g.name.Replace("(Clone)", ""), name, StringComparison.OrdinalIgnoreCase));
    }

    // A button press: the handler as the button's onClick (or the inspector's event) would call it.
    static void Press(string[] w)
    {
        // A missing object word throws IndexOutOfRangeException here, which Main reports.
        GameObject go = Find(w[1]);
        if (go == null)
        {
            Console.WriteLine("  ? no active object named " + w[1] + " (type look)");
            return;
        }
        // For a bare "press <object>", a Button's onClick runs its listeners, and a Toggle is
        // flipped, which fires its onValueChanged listeners.
        if (w.Length == 2)
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            if (button != null)
                Guard(() => button.onClick.Invoke());
            else if (toggle != null)
                Guard(() => toggle.isOn = !toggle.isOn);
            else
                Console.WriteLine("  ? " + go.name + " has no button; name a handler (type look)");
            return;
        }
        // argc counts the words after the handler name, e.g. "press LevelPanel Hide" gives 0 and
        // one extra word gives 1.
        int argc = w.Length - 3;
        // Components are tried in order; the first whose type has a matching handler is the only
        // one invoked.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = Handler(mb.GetType(), w[2], argc);
            if (m == null)
                continue;
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[argc];
            for (int i = 0; i < argc; i++)
            {
                Type t = ps[i].ParameterType;
                // Enums are parsed by name ignoring case and other types go through ChangeType
                // with the invariant culture, so "1.5" becomes a float. A bad word throws before
                // anything is invoked, and Main reports it.
                values[i] = t.IsEnum ? Enum.Parse(t, w[3 + i], true) : Convert.ChangeType(w[3 + i], t, Inv);
            }
            Guard(() =>
            {
                // A handler that returns IEnumerator is started as a coroutine on its own
                // component, so its steps run over the frames that follow.
                if (m.Invoke(mb, values) is IEnumerator routine)
                    mb.StartCoroutine(routine);
            });
            return;
        }
        // This is reached only when no component has a method with that name and argument count.
        Console.WriteLine("  ? no handler " + w[2] + " with " + argc + " argument(s) on " + go.name + " (type look)");
    }

    // A handler that throws is logged and the game goes on, as in Unity.
    static void Guard(Action press)
    {
        try
        {
            press();
        }
        catch (Exception e)
        {
            // Calls made through MethodInfo.Invoke wrap the handler's exception in
            // TargetInvocationException, so the inner exception is the game's own.
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            // The regex removes everything from the first " in " onward ((?s) lets '.' cross
            // newlines), which keeps the first frame without its file path. A trace without file
            // info is printed whole.
            Console.WriteLine("  ! " + e.GetType().Name + ": " + e.Message + " " + Regex.Replace(e.StackTrace ?? "", @"(?s) in .*", "").Trim());
        }
    }

    static MethodInfo Handler(Type type, string name, int argc)
    {
        // The walk goes from the component's own type up to, but not including, MonoBehaviour,
        // using DeclaredOnly at each level. Private handlers of base classes are found, and a
        // subclass's method is found before its base's. Names match ignoring case, and the first
        // method with the right parameter count is taken.
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition)
                    return m;
        return null;
    }

    /// <summary>
    /// These Unity message names are left out of look's list because the engine calls them, not
    /// buttons.
    /// </summary>
    static readonly string[] Messages = { "Awake", "Start", "Update", "LateUpdate", "FixedUpdate", "OnEnable", "OnDisable", "OnDestroy", "Reset", "OnGUI" };

    // The public handlers of the game's own scripts on each active object (objects that differ only by
    // numbers are shown once).
    static void Look()
    {
        Dictionary<string, List<string>> groups = new Dictionary<string, List<string>>();
        GameObject[] all = UnityEngine.Object.FindObjectsOfType<GameObject>();
        foreach (GameObject go in all)
        {
            // A parent prefix is added only when another object has the same name, giving the
            // "Parent/Child" form that Find accepts.
            string name = go.transform.parent != null && all.Count(g => g.name == go.name) > 1 ? go.transform.parent.name + "/" + go.name : go.name;
            List<string> hs = new List<string>();
            if (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null)
                hs.Add("(click)");
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.GetType().Namespace == null && !(mb is UITween) && !(mb is Main))
                    foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        if (!m.IsSpecialName && m.ReturnType == typeof(void) && !Messages.Contains(m.Name)
                            && m.GetParameters().All(p => p.ParameterType.IsPrimitive || p.ParameterType == typeof(string)))
                            hs.Add(m.Name + (m.GetParameters().Length > 0 ? " <" + string.Join("> <", m.GetParameters().Select(p => p.Name)) + ">" : ""));
            if (hs.Count == 0)
                continue;
            // Digits become '#', so "Cell_1_2" and "Cell_3_3" with the same handlers share the key
            // "Cell_#_#: ..." and are grouped together.
            string key = Regex.Replace(name, "[0-9]+", "#") + ": " + string.Join(", ", hs.Distinct());
            if (!groups.ContainsKey(key))
                groups[key] = new List<string>();
            groups[key].Add(name);
        }
        foreach (KeyValuePair<string, List<string>> g in groups)
        {
            // Up to five names are listed; a larger group shows only its first name, e.g. 12
            // objects print "Cell_0 (and 11 more like it)".
            string names = g.Value.Count <= 5 ? string.Join(", ", g.Value) : g.Value[0] + " (and " + (g.Value.Count - 1) + " more like it)";
            // The text after the key's first ": " is the handler list.
            Console.WriteLine("  " + names + ": " + g.Key.Substring(g.Key.IndexOf(": ") + 2));
        }
    }

    // Moves the player's car in steps of half a metre a frame, so the checkpoints' triggers see it pass.
    static void Drive(float dx, float dz)
    {
        CarParkGameRule rule = CarParkGameRule.single;
        if (rule == null || rule.userCar == null)
        {
            Console.WriteLine("  ? no car to drive here");
            return;
        }
        Transform car = rule.userCar.transform;
        Vector3 move = new Vector3(dx, 0, dz);
        // Each step is at most half a metre: "drive 3 4" has length 5, so it takes 10 steps of
        // (0.3, 0, 0.4). A zero move still takes one step.
        int steps = Mathf.Max(1, Mathf.CeilToInt(move.magnitude / 0.5f));
        // LookRotation is skipped for a zero vector; otherwise the car faces its direction of
        // travel.
        if (move.sqrMagnitude > 0)
            car.rotation = Quaternion.LookRotation(move);
        // Driving stops early once userCar.canControl turns false.
        for (int i = 0; i < steps && rule.userCar.canControl; i++)
        {
            car.position += move / steps;
            Engine.Step();
        }
        // A further 0.2 s lets triggers and the rule react after the last step.
        Engine.Run(0.2f);
    }

    // What the player can see: scene, user data, message boxes, panels, widgets, the garage's car, the level.
    static Dictionary<string, string> Snapshot()
    {
        // Every value is a printable string, so Show can compare two snapshots key by key.
        Dictionary<string, string> s = new Dictionary<string, string>();
        s["scene"] = Application.loadedLevelName;
        // Money, level, car and map appear only in scenes that contain a Main object.
        Main main = UnityEngine.Object.FindObjectOfType<Main>();
        if (main != null)
        {
            GameDataEditor.GDEUserDataData user = main.GetUserData();
            s["money"] = user.money.ToString(Inv);
            s["nowlevel"] = user.nowlevel.ToString(Inv);
            s["nowcar"] = user.nowcar;
            s["map"] = user.nowScene;
        }
        // A volume of exactly 0 counts as off; any other value counts as on.
        s["sound"] = PersistentAudioSettings.MixerVolume == 0 ? "off" : "on";
        s["music"] = PersistentAudioSettings.MusicVolume == 0 ? "off" : "on";
        // With several message boxes, the last one found fills the single "message" key; newlines
        // are flattened to keep it on one line.
        foreach (InfoWindowsCtrl box in UnityEngine.Object.FindObjectsOfType<InfoWindowsCtrl>())
            s["message"] = "\"" + box.message.text.Replace("\n", " ") + "\"";
        if (UnityEngine.Object.FindObjectOfType<ExitGame>() != null)
            s["exit prompt"] = "open";
        if (UnityEngine.Object.FindObjectOfType<GarageTip>() != null)
            s["garage tip"] = "open";
        foreach (UITween t in UnityEngine.Object.FindObjectsOfType<UITween>())
        {
            // Seen: tweening toward shown, or at rest and not scaled to nothing.
            bool seen = t.isTweening ? t.isShow : t.transform.localScale.x > 0.01f;
            // Several tweens can share a name: "shown" always overwrites, but "hidden" is written
            // only if the key is still absent, so the panel reads shown if any of them is seen.
            if (!string.IsNullOrEmpty(t.tweenName) && (seen || !s.ContainsKey("panel " + t.tweenName)))
                s["panel " + t.tweenName] = seen ? "shown" : "hidden";
        }
        WatchAdToUnlockItem unlock = UnityEngine.Object.FindObjectOfType<WatchAdToUnlockItem>();
        // While the unlock dialog is shown, its price label is appended.
        if (unlock != null && s["panel WatchAdToUnlockItem"] == "shown")
            s["panel WatchAdToUnlockItem"] = "shown, price " + unlock.itembuyText.text;
        // A widget from either widget library counts as open for as long as it exists; the top bar
        // widget is left out.
        foreach (MonoBehaviour w in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            if ((w is eeGames.Widget.Widget || w is milaTor.Widget.Widget) && !(w is TopBarW))
                s["widget " + w.name.Replace("(Clone)", "")] = "open";
        Garage garage = UnityEngine.Object.FindObjectOfType<Garage>();
        if (garage != null && garage.cars.Count > 0)
        {
            GameDataEditor.GDECarData c = garage.GetNowCar();
            // Paint and wheel as the shown model wears them.
            PartyBus model = garage.carShows[garage.nowCar].GetComponent<PartyBus>();
            // The car's key, whether it is owned or its coin price, its upgrade level out of 5,
            // and the texture names worn by the displayed model.
            s["garage car"] = c.Key + (c.isunlcok ? " (owned)" : " (locked, " + c.money + " coins)") + " upgrade " + c.nowLevel + "/5, paint " + Worn(model.body) + ", wheel " + Worn(model.wheel);
        }
        CarParkGameRule rule = CarParkGameRule.single;
        if (rule != null)
        {
            // A win takes precedence; otherwise the level is lost only once time has reached zero
            // or below.
            s["result"] = rule.iswin ? "won, " + main.GetNowLevelData(rule.level).nowStars + " star(s)" : rule.time <= 0 ? "lost (time up)" : "playing";
            // The last of the mission's main targets is reported, or "none" when the list is
            // empty.
            Transform target = rule.ingameMission.mainTarget.LastOrDefault();
            s["target"] = target == null ? "none" : target.name + " at " + Pos(target.position);
        }
        return s;
    }

    /// <summary>
    /// This reports the texture in the material's _MainTex slot by name.
    /// </summary>
    static string Worn(Material m) { Texture t = m.GetTexture("_MainTex"); return t == null ? "none" : t.name; }

    /// <summary>
    /// Only x and z are printed, rounded to whole metres, e.g. (29.6, 0, 40.2) gives "(30, 40)".
    /// </summary>
    static string Pos(Vector3 p) { return "(" + p.x.ToString("0", Inv) + ", " + p.z.ToString("0", Inv) + ")"; }

    // Shown in the status line or known from the start: printed only when they change.
    static readonly string[] Quiet = { "money", "nowlevel", "nowcar", "map", "sound", "music" };

    static void Show(Dictionary<string, string> before, Dictionary<string, string> now)
    {
        // The status line is printed every time, even when nothing else changed.
        string line = "[" + now["scene"] + "]";
        foreach (string k in new[] { "money", "nowlevel", "nowcar" })
            if (now.ContainsKey(k))
                line += "  " + k + " " + now[k];
        CarParkGameRule rule = CarParkGameRule.single;
        // Time and car position go only into the status line, so moving the car alone prints no
        // change lines.
        if (rule != null)
            line += "  time " + rule.time.ToString("0", Inv) + "  car at " + Pos(rule.userCar.transform.position);
        Console.WriteLine(line);
        foreach (KeyValuePair<string, string> kv in now)
        {
            string old;
            bool had = before.TryGetValue(kv.Key, out old);
            // Skipped: the scene (already in the status line), unchanged values, and new keys that
            // are either "hidden" or Quiet. A panel first seen as hidden stays silent, but one
            // first seen as shown is printed.
            if (kv.Key == "scene" || (had && old == kv.Value) || (!had && (kv.Value == "hidden" || Quiet.Contains(kv.Key))))
                continue;
            // A changed value prints as "old -> new"; a new key prints only its value.
            Console.WriteLine("  " + kv.Key + ": " + (had ? old + " -> " : "") + kv.Value);
        }
        // Only keys that Snapshot writes while something is open are reported as closed when they
        // disappear; others, such as a previous scene's panels, vanish silently.
        foreach (KeyValuePair<string, string> kv in before)
            if (!now.ContainsKey(kv.Key) && (kv.Key == "message" || kv.Key == "exit prompt" || kv.Key == "garage tip" || kv.Key.StartsWith("widget ")))
                Console.WriteLine("  " + kv.Key + ": closed");
        // Only log entries beginning with "Error: " are echoed, first line only; the log is then
        // cleared so each entry is printed once.
        foreach (string m in Debug.messages.Where(m => m.StartsWith("Error: ")))
            Console.WriteLine("  ! " + m.Split('\n')[0]);
        Debug.messages.Clear();
    }
}
