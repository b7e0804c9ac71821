// The start: plays the engine's part and no more. It registers the three scenes in build order,
// builds each from blank placeholders when it loads, runs the frames and reads the player's
// actions from standard input, one a line (README.md lists them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Length of one simulated frame in seconds. A wait is cut into frames of this size, with a
    /// shorter last one: "wait 1" runs 16 frames of 0.0625, and "wait 0.1" runs one of 0.0625 and
    /// one of 0.0375.
    /// </summary>
    const double FrameTime = 1.0 / 16;
    /// <summary>
    /// Position here is the build index, so Main is 0, LevelSelection 1 and Level1 2; Show turns
    /// the active index back into a name.
    /// </summary>
    static readonly string[] Scenes = { "Main", "LevelSelection", "Level1" };
    /// <summary>One level-complete panel serves the three scripts that name it differently.</summary>
    static readonly Dictionary<string, string> Alias = new Dictionary<string, string> { { "LevelCompletePanel", "LevelComplete" }, { "LC", "LevelComplete" } };
    /// <summary>
    /// Placeholders of the scene being built, by name, so Shown, Script and Wire all reach the same
    /// object. The FarmShapes and Farm2 copies made through Add alone are not in it, so Obj never
    /// returns them.
    /// </summary>
    static Dictionary<string, GameObject> named;
    /// <summary>
    /// Behaviours placed by Script in the current build; Wire fills their public fields once the
    /// whole scene is placed.
    /// </summary>
    static List<MonoBehaviour> scripts;

    public static void Main()
    {
        Boot();
        string line;
        // Reads until input ends or an action makes the game quit; Do returns false only in the
        // second case.
        while ((line = Console.ReadLine()) != null && Do(line)) { }
    }

    /// <summary>A new run: nothing saved yet, Main loaded and started.</summary>
    public static void Boot()
    {
        // The engine's state is static, so a second Boot in the same process must clear saved
        // values, pause, volume and the quit flag left by the run before.
        PlayerPrefs.values.Clear();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.quit = false;
        SceneManager.buildOrder = Scenes;
        // The builder must be registered before the load runs, since Engine.Load calls it with the
        // scene's name.
        Engine.build = Build;
        // LoadScene only marks Main as pending. The zero-length frame after it performs the load,
        // runs Awake on shown objects and Start on their scripts, without moving scaled time.
        SceneManager.LoadScene("Main");
        Engine.Frame(0);
    }

    /// <summary>Carries out one action line; false once the game has quit.</summary>
    public static bool Do(string line)
    {
        // Blank entries are dropped, so a blank line, such as the one Level gives for level 1, has
        // no words and is skipped.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        double seconds;
        if (w.Length == 0) return true;
        // wait N runs no frame for N of zero or less. click takes a method name then numbers.
        // enter and exit take an object name then the tag of the touching collider.
        if (w[0] == "show") Show();
        else if (w[0] == "wait" && w.Length == 2 && double.TryParse(w[1], out seconds))
            for (; seconds > 0; seconds -= FrameTime) Engine.Frame(Math.Min(FrameTime, seconds));
        else if (w[0] == "click" && w.Length >= 2) Click(w[1], w.Skip(2).ToArray());
        else if ((w[0] == "enter" || w[0] == "exit") && w.Length == 3) Touch(w[1], w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", w[2]);
        else Console.WriteLine("no such command: " + line);
        // False once Application.Quit has run, which stops both Main's loop and the tests' More.
        return !Application.quit;
    }

    /// <summary>The object of the current scene named name (the first, where several share it).</summary>
    public static GameObject Find(string name)
    {
        // Hidden objects are searched too; null when no object has the name.
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    static void Click(string method, string[] args)
    {
        // Only the first object in scene order whose script declares the method is clicked, even
        // if others declare it too.
        foreach (GameObject o in Engine.objects.ToArray())
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
            {
                // DeclaredOnly limits the search to public instance methods on the script's own
                // class, so members inherited from MonoBehaviour, such as StartCoroutine, cannot
                // be clicked.
                MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                int n;
                // The argument count must equal the parameter count, and a lone argument must
                // parse as an int. Otherwise a line such as "click OpenLevel takes 1 number(s)" is
                // printed and nothing runs.
                if (m.GetParameters().Length != args.Length || args.Length == 1 && !int.TryParse(args[0], out n))
                    Console.WriteLine("click " + method + " takes " + m.GetParameters().Length + " number(s)");
                else
                {
                    m.Invoke(b, args.Select(a => (object)int.Parse(a)).ToArray());
                    // A zero-length frame lets a scene load asked for by the method take effect
                    // before the next line: after click Play, show already prints scene
                    // LevelSelection.
                    Engine.Frame(0);
                }
                return;
            }
        Console.WriteLine("no such method: " + method);
    }

    static void Touch(string name, string message, string tag)
    {
        // Every object with the name is touched, so enter FarmShapes Rower reaches all 48 copies
        // that Build places.
        GameObject[] hit = Engine.objects.Where(o => o.name == name).ToArray();
        if (hit.Length == 0)
        {
            Console.WriteLine("no such object: " + name);
            return;
        }
        // The other collider belongs to a throwaway object named and tagged after TAG. It is never
        // added to the scene, so it is neither shown nor found.
        var other = new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
        // Engine.Trigger passes over hidden objects and those without an enabled collider.
        foreach (GameObject o in hit) Engine.Trigger(o, message, other);
        Engine.Frame(0);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Scenes[SceneManager.GetActiveScene().buildIndex]);
        // Names of shown objects, each once, in ordinal order; tests split this line to check what
        // is visible.
        Console.WriteLine("on: " + string.Join(" ", Engine.objects.Where(o => o.active).Select(o => o.name).Distinct().OrderBy(n => n, StringComparer.Ordinal)));
        // Values of hidden objects are printed too. The sort is by object name alone and stable,
        // so objects that share a name keep scene order.
        foreach (Component c in Engine.objects.SelectMany(o => o.components).OrderBy(c => c.gameObject.name, StringComparer.Ordinal))
        {
            if (c is Text) Console.WriteLine(c.gameObject.name + ": " + ((Text)c).text);
            if (c is Slider) Console.WriteLine(c.gameObject.name + ": " + ((Slider)c).value);
        }
        // The keys come out sorted because PlayerPrefs holds them in an ordinal SortedDictionary,
        // e.g. LevelNumber=1 before SoundOn=1.
        Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
        Console.WriteLine("timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
    }

    /// <summary>The scene's one placeholder of that name, made hidden on first use.</summary>
    static GameObject Obj(string name)
    {
        GameObject o;
        // A name seen first is created through Add, so it joins the scene's objects as well as
        // this table; new objects start hidden.
        if (!named.TryGetValue(name, out o)) named[name] = o = Add(new GameObject(name));
        return o;
    }

    static GameObject Add(GameObject o)
    {
        Engine.objects.Add(o);
        return o;
    }

    static GameObject Shown(string name)
    {
        GameObject o = Obj(name);
        // Sets the flag without SetActive, so no Awake runs here; Engine.Load runs Awake on every
        // shown object after the build.
        o.active = true;
        return o;
    }

    /// <summary>Puts script T on o, with a BoxCollider where it is a trigger; o is shown unless hidden.</summary>
    static GameObject Script<T>(GameObject o, bool shown = true, bool trigger = false) where T : MonoBehaviour, new()
    {
        // The OR keeps an object shown if an earlier call showed it; passing false never hides it.
        o.active |= shown;
        scripts.Add(o.AddComponent<T>());
        // Only objects with an enabled collider hear enter and exit, so the trigger flag decides
        // whether the script can receive them.
        if (trigger) o.AddComponent<BoxCollider>();
        return o;
    }

    /// <summary>
    /// Called by Engine.Load after it cleared the previous scene. Any name other than Main and
    /// LevelSelection gets the level layout.
    /// </summary>
    static void Build(string scene)
    {
        named = new Dictionary<string, GameObject>();
        scripts = new List<MonoBehaviour>();
        if (scene == "Main")
        {
            Script<MainMenu>(Obj("MainMenu"));
            Shown("Volumeoff");
            Shown("removeadsbtn");
        }
        else if (scene == "LevelSelection")
        {
            Script<LevelSelection>(Obj("LevelSelection"));
            foreach (string name in new[] { "LevelSelectionPanel", "UnlockLevelsBtn", "Tractor1", "SelectButton" }) Shown(name);
            // Sixteen lock placeholders, LevelLocks0 to LevelLocks15, all shown.
            for (int i = 0; i < 16; i++) Shown("LevelLocks" + i);
        }
        else
        {
            Script<Cutter>(Obj("Cutter"));
            Script<LevelCompleteManager>(Obj("LevelCompleteManager"));
            Shown("Volumeoff");
            foreach (string name in new[] { "Tractor", "Harvester" })
            {
                // Shown and Obj return the same object, so each vehicle starts with a kinematic
                // Rigidbody and a disabled car controller.
                Shown(name).AddComponent<Rigidbody>().isKinematic = true;
                Obj(name).AddComponent<RCC_CarControllerV3>().enabled = false;
            }
            Obj("Camera").AddComponent<RCC_Camera>();
            // 48 same-named copies of each field zone, each a shown trigger of its own.
            for (int i = 0; i < 48; i++)
            {
                Script<FarmShapes>(Add(new GameObject("FarmShapes")), true, true);
                Script<Farm2>(Add(new GameObject("Farm2")), true, true);
            }
            foreach (string name in new[] { "Level3Trigger", "Level5Trigger", "Level8Trigger", "LevelLogsTrigger" })
                Script<OutsideFieldTrigger>(Obj(name), false, true);
            Script<OutsideFieldTrigger>(Obj("OutsideFieldTrigger"), true, true);
            foreach (string name in new[] { "LevelCompleteTrig", "LevelTractorTrigger", "LevelCompleteTractor2" })
                Script<LevelCompleteTriggers>(Obj(name), false, true).AddComponent<MeshRenderer>();
            Script<FailTrigger>(Obj("FailTrigger"), true, true);
            Script<Level10Trig>(Obj("Level10Trig"), true, true);
            Script<ParentTyre>(Obj("ParentTyre"), true, true);
            foreach (string tool in new[] { "Rower", "SeedLine", "SeedDrop", "WaterTank", "PestTank", "Lorry" })
                Script<EquipmentAttach>(Obj(tool + "2"), true, true).tag = tool;
            Script<EquipmentAttach>(Obj("TractorGround1"), false, true).tag = "Tractor";
            Script<EquipmentAttach>(Obj("TractorGround2"), false, true).tag = "Tractor";
        }
        // Wiring runs last so fields bind to the objects shown or scripted above rather than to
        // new hidden ones.
        Wire();
    }

    /// <summary>Fills each public field of the scene's scripts with the placeholder named after it (arrays: FIELD0 to FIELD15).</summary>
    static void Wire()
    {
        foreach (MonoBehaviour s in scripts)
            foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // Fields that hold no UnityEngine object, such as numbers and strings, keep their
                // values.
                if (!typeof(UnityEngine.Object).IsAssignableFrom(t)) continue;
                if (!f.FieldType.IsArray)
                {
                    f.SetValue(s, Part(f.Name, t));
                    continue;
                }
                // Arrays always get 16 elements, each its own placeholder: a field Arrows is
                // filled with Arrows0 to Arrows15.
                Array parts = Array.CreateInstance(t, 16);
                for (int i = 0; i < 16; i++) parts.SetValue(Part(f.Name + i, t), i);
                f.SetValue(s, parts);
            }
    }

    static object Part(string field, Type t)
    {
        string name;
        // Aliases apply first, so fields named LC, LevelCompletePanel and LevelComplete all get
        // the LevelComplete object.
        GameObject o = Obj(Alias.TryGetValue(field, out name) ? name : field);
        if (t == typeof(GameObject)) return o;
        // A component field gets the placeholder's first component of that type, or a new one: a
        // Text field TimeText adds a Text to TimeText, which show prints as "TimeText: ...". A
        // Transform field gets the transform the constructor added.
        return o.components.FirstOrDefault(t.IsInstanceOfType) ?? o.Add((Component)Activator.CreateInstance(t));
    }
}
