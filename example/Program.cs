// The example: it plays the engine's part for the game's scripts. It registers the scenes and
// prefabs, loads Cover, and reads from standard input the commands that a player's touches and
// the engine's inspector would give.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Scenes must be registered before Cover is loaded. Running one second first lets Cover settle
    /// before any command is read, as "wait 1" would.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Console.WriteLine("Commands: scene NAME | click OBJECT METHOD [ARG] | axis NAME VALUE | move OBJECT X Y Z [YAW] | wait SECONDS | show | inspect OBJECT | library | quit");
        Engine.LoadScene("Cover");
        Engine.Run(1);
        string line;
        // Reading stops at end of input or a trimmed "quit". Lines holding only spaces are skipped
        // without echo, and only spaces separate words, so tabs stay inside a word.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // Only these four exception types are caught; any other ends the program. An
            // ArgumentException prints its own message, such as "No object X". The rest print "Not
            // understood", for example "move Bus 1 2", whose missing Z gives
            // IndexOutOfRangeException.
            try { Run(words); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                Console.WriteLine(e is ArgumentException ? e.Message : "Not understood: " + line.Trim());
            }
        }
    }

    /// <summary>
    /// w[0] is the command word, and a missing later word raises IndexOutOfRangeException, which
    /// Main reports.
    /// </summary>
    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "scene": Engine.LoadScene(w[1]); break;
            // The optional fourth word becomes the method's argument, and null is passed when it
            // is absent.
            case "click": Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
            case "axis": CrossPlatformInputManager.SetAxis(w[1], Number(w[2])); break;
            case "move":
                Transform t = Find(w[1]).transform;
                t.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                // Only yaw is set, so X and Z rotation become zero.
                if (w.Length > 5) t.eulerAngles = new Vector3(0, Number(w[5]), 0);
                break;
            case "wait": Engine.Run(Number(w[1])); break;
            case "show": Show(); break;
            // Only inspect joins the remaining words, so only it can name objects with spaces such
            // as "Main Camera".
            case "inspect": Inspect(Find(string.Join(" ", w.Skip(1)))); break;
            case "library": Library(); break;
            default: throw new ArgumentException("Unknown command " + w[0]);
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse under any locale, while "0,5" throws FormatException.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An object of the scene by name (a clone by its original's name too), an active one first.</summary>
    static GameObject Find(string name)
    {
        // The OrderBy key is false for active objects, so they sort first; the sort is stable, so
        // engine order decides between equals. "Bus" also matches "Bus(Clone)".
        return Engine.objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name || o.name == name + "(Clone)")
            ?? throw new ArgumentException("No object " + name);
    }

    /// <summary>Calls a component's method, or the one its context menu names, or SetActive; the argument is converted to its type.</summary>
    static void Click(GameObject go, string method, string arg)
    {
        // Components are tried in GetComponents order, and the first one with a matching method
        // wins. The fallback matches a method whose ContextMenu label equals the word, and the
        // call then uses the method's real name.
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo m = Engine.Method(c.GetType(), method) ?? c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.GetCustomAttribute<ContextMenu>()?.menuItem == method);
            if (m == null) continue;
            ParameterInfo[] ps = m.GetParameters();
            // Only one-parameter methods receive the argument, converted to the parameter's type:
            // "3" becomes 3 for an int. A null argument for a value type throws
            // InvalidCastException.
            Engine.Call(c, m.Name, ps.Length == 1 ? Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) : null);
            return;
        }
        // SetActive is used only when no component matched. bool.Parse takes "true" or "false",
        // and a missing argument throws ArgumentNullException, which is printed as an
        // ArgumentException.
        if (method != "SetActive") throw new ArgumentException("No method " + method + " on " + go.name);
        go.SetActive(bool.Parse(arg));
    }

    /// <summary>
    /// Builds the path recursively from the root, joined by "/", for example "UI/Win/Star1".
    /// </summary>
    static string Path(GameObject o) { return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name; }

    static void Show()
    {
        Console.WriteLine("Scene " + Application.loadedLevelName + ", coins " + global::Main.Sington().GetUserData().money);
        // Objects whose world scale x is at most 0.01 are skipped. This hides UI tweened to scale
        // zero and everything beneath a zero-scaled parent.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.transform.lossyScale.x > 0.01f))
        {
            Text text = o.GetComponent<Text>();
            Toggle toggle = o.GetComponent<Toggle>();
            // Non-empty text wins over a toggle, and a toggle wins over a bare tween, button or
            // image. Newlines are flattened so each object stays on one line.
            if (text != null && text.text != "") Console.WriteLine("  " + Path(o) + ": " + text.text.Replace("\n", " "));
            else if (toggle != null) Console.WriteLine("  [" + Path(o) + "] " + (toggle.isOn ? "on" : "off"));
            else if (o.GetComponent<UITween>() != null || o.GetComponent<Button>() != null || o.GetComponent<Image>() != null)
                Console.WriteLine("  [" + Path(o) + "]");
        }
    }

    static void Inspect(GameObject go)
    {
        // Inactive objects are still shown, marked "(inactive)".
        Console.WriteLine(Path(go) + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale);
        // The Transform is skipped because the line above prints its values. Only public instance
        // fields are listed, not properties.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + c.GetType().Name);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
        }
    }

    static string Format(object v)
    {
        // A material prints as its name, color and texture values. Strings are excluded from the
        // IEnumerable branch because they would otherwise split into characters. Nested
        // collections recurse.
        if (v is Material m) return m.name + " " + m.color + " " + string.Join(", ", m.textures.Values);
        if (v is IEnumerable e && !(v is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        return v == null ? "null" : v.ToString();
    }

    /// <summary>The libraries' values, as a caller gets them.</summary>
    static void Library()
    {
        // Lists every enum whose name ends in "_enum" in the assembly that defines mix_mode_enum,
        // sorted by name, with each value's integer.
        foreach (Type t in typeof(mix_mode_enum).Assembly.GetTypes().Where(t => t.IsEnum && t.Name.EndsWith("_enum")).OrderBy(t => t.Name))
            Console.WriteLine(t.Name + ": " + string.Join(", ", Enum.GetValues(t).Cast<object>().Select(v => v + "=" + Convert.ToInt32(v))));
        var vector = new CurvyVector(1.5f, 0);
        Console.WriteLine("new CurvyVector(1.5, 0): Position " + vector.Position + ", Direction " + vector.Direction);
        vector = new CurvyVector(12, 5, 10);
        Console.WriteLine("new CurvyVector(12, 5, 10): Position " + vector.Position + ", Direction " + vector.Direction);
        vector.Relative();
        Console.WriteLine("  .Relative(): Position " + vector.Position + ", MaxDistance " + vector.MaxDistance);
        var range = CurvyRange.Relative(0.6f, 0.2f);
        Console.WriteLine("CurvyRange.Relative(0.6, 0.2): " + range.From + " to " + range.To + ", Length " + range.Length);
        // An absolute range from -2 to 30 lies outside 0..25 at both ends, so this line prints
        // what Validate does with such a range.
        range = new CurvyRange(CurvyRange.RangeMode.Absolute, -2, 30);
        range.Validate(25);
        Console.WriteLine("CurvyRange(Absolute, -2, 30).Validate(25): " + range.From + " to " + range.To + ", Length " + range.Length);
        Console.WriteLine("CurvyRange.NonLinear(0.2, 0.5) equals NonLinear(0.2000001, 0.5): " + CurvyRange.NonLinear(0.2f, 0.5f).Equals(CurvyRange.NonLinear(0.2000001f, 0.5f))
            + ", equals Relative(0.2, 0.5): " + CurvyRange.NonLinear(0.2f, 0.5f).Equals(CurvyRange.Relative(0.2f, 0.5f)));
        var distribution = CurvyDistribution.Adaptive(0, 0);
        distribution.Validate();
        Console.WriteLine("CurvyDistribution.Adaptive(0, 0).Validate(): Step " + distribution.Step + ", MinDistance " + distribution.MinDistance + ", Angle " + distribution.Angle);
        Console.WriteLine("CurvyDistribution.Distance(2): Mode " + CurvyDistribution.Distance(2).Mode + ", equals NonLinear(2): " + CurvyDistribution.Distance(2).Equals(CurvyDistribution.NonLinear(2)));
    }
}
