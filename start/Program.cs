// The game's start: builds the scenes the code loads, loads the first one and runs frames,
// driven by typed commands on standard input (see the README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            Console.WriteLine("> " + line);
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("Exception: " + (e.InnerException ?? e).Message); }
        }
        return 0;
    }

    /// <summary>Registers the scene builders, loads the first scene and runs its first frames.</summary>
    public static void Start()
    {
        SceneBuilders.Register();
        Engine.LoadLevelNow(SceneBuilders.First);
        Engine.Run(2);
    }

    /// <summary>
    /// Runs one typed command: "wait S" runs S seconds of game time, "show" prints the screen,
    /// "click Name" taps the button of the active object of that name, "input Name text" types
    /// into its input field, "move X Z" holds the joystick at that direction,
    /// "Type.Method args" calls that public method on the active object of that type, as a tap
    /// on the button wired to it (refused while no such button is shown), and runs a frame after it.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait") { Engine.RunSeconds(Number(words[1])); return; }
        if (words[0] == "show") { Console.Write(Show()); return; }
        if (words[0] == "click") { Click(line.Substring(6).Trim()); return; }
        if (words[0] == "input") { Input(words[1], string.Join(" ", words.Skip(2))); return; }
        if (words[0] == "move") { Move(Number(words[1]), Number(words[2])); return; }
        string[] target = words[0].Split('.');
        if (target.Length != 2) throw new ArgumentException("unknown command: " + line);
        Type type = typeof(Program).Assembly.GetType(target[0]) ?? throw new ArgumentException("no type " + target[0]);
        UnityEngine.Object obj = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + target[0]);
        // The managers the first scene keeps are no screen: no button of the game reaches them.
        if (obj is Component component && component.transform.root.name == "Managers") throw new ArgumentException("no screen " + target[0]);
        string[] values = words.Skip(1).ToArray();
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == values.Length)
            ?? throw new ArgumentException("no method " + words[0] + " with " + values.Length + " arguments");
        object[] arguments = method.GetParameters()
            .Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, values[i]) : Convert.ChangeType(values[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture))
            .ToArray();
        // A handler wired to buttons is reached by tapping one of them that is shown; with none
        // shown the call is refused.
        var wired = SceneBuilders.Wired.Where(w => w.handler.DeclaringType == method.DeclaringType && w.handler.Name == method.Name && w.arguments.SequenceEqual(arguments)).ToList();
        if (wired.Count == 0) method.Invoke(obj, arguments);
        else (wired.FirstOrDefault(w => w.button && w.button.gameObject.activeInHierarchy && w.button.interactable).button ?? throw new ArgumentException("no button for " + line)).onClick.Invoke();
        Engine.Step();
    }

    static float Number(string word) { return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture); }

    /// <summary>Holds the joystick at that direction, each value from -1 to 1, until the next move.</summary>
    static void Move(float x, float z)
    {
        UnityEngine.Input.Hold("Horizontal", x);
        UnityEngine.Input.Hold("Vertical", z);
    }

    /// <summary>Types the text into the input field of the active object of that name.</summary>
    static void Input(string name, string text)
    {
        GameObject target = Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? throw new ArgumentException("no active " + name);
        UnityEngine.UI.InputField field = target.GetComponent<UnityEngine.UI.InputField>() ?? throw new ArgumentException(name + " has no input field");
        field.text = text;
    }

    /// <summary>A tap on the button of the active object of that name, while it can be tapped (a prompt's button, a tutorial step).</summary>
    static void Click(string name)
    {
        GameObject target = Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<UnityEngine.UI.Button>()?.interactable != false) ?? throw new ArgumentException("no active " + name);
        UnityEngine.UI.Button button = target.GetComponent<UnityEngine.UI.Button>() ?? throw new ArgumentException(name + " has no button");
        button.onClick.Invoke();
        Engine.Step();
    }

    /// <summary>
    /// The screen: the active objects under the UI that show a text, a bar, a button or one of
    /// the game's screens, indented as they nest; a pool shows only its active objects (the tips).
    /// </summary>
    public static string Show()
    {
        var text = new System.Text.StringBuilder();
        text.AppendLine("[" + Application.loadedLevelName + "]");
        foreach (GameObject root in Engine.Roots().Where(g => g.activeInHierarchy && g.GetComponent<Canvas>() != null))
            Show(root.transform, 0, text);
        return text.ToString();
    }

    static bool Show(Transform t, int depth, System.Text.StringBuilder text)
    {
        if (!t.gameObject.activeInHierarchy) return false;
        UnityEngine.UI.Text label = t.GetComponent<UnityEngine.UI.Text>();
        UnityEngine.UI.Image image = t.GetComponent<UnityEngine.UI.Image>();
        // By name, so that a blank placeholder is not given a slider it lacks.
        UnityEngine.UI.Slider slider = t.gameObject.GetComponent("Slider") as UnityEngine.UI.Slider;
        string line = new string(' ', depth * 2) + t.name;
        if (label != null && label.text.Length > 0) line += ": " + label.text;
        else if (image != null && image.fillAmount < 1) line += ": " + Math.Round(image.fillAmount * 100) + "%";
        else if (slider != null) line += ": " + Math.Round((slider.value - slider.minValue) / (slider.maxValue - slider.minValue) * 100) + "%";
        bool own = line.Contains(": ") || !t.name.Contains("(Clone)") && (t.GetComponent<UnityEngine.UI.Button>() != null || t.gameObject.GetComponentsInChildren<MonoBehaviour>(true).Any(c => c.gameObject == t.gameObject && !(c is Pool) && c.GetType().Assembly == typeof(Program).Assembly));
        var children = new System.Text.StringBuilder();
        bool any = false;
        foreach (Transform child in t) any |= Show(child, depth + 1, children);
        if (!own && !any) return false;
        text.AppendLine(line).Append(children);
        return true;
    }
}
