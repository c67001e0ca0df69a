// The start: plays the Unity player's part. It loads the Splash scene, then reads commands from
// standard input, one a line, and passes taps, time, touches and keys on to the scripts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Engine.Load calls BuildScene, so it has to be set before the first Load.
        Engine.BuildScene = Scenes.Build;
        Engine.Load("Splash");
        string line;
        // The loop stops when a script has set Engine.quitting, when input runs out, or on a line
        // that is just "quit".
        while (!Engine.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // With piped input, echoing each command keeps the printed output readable next to the
            // commands that caused it.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Host.Run(line);
        }
    }
}

public static class Host
{
    /// <summary>Carries out one command; one it can't carry out says so on one line.</summary>
    public static void Run(string line)
    {
        var words = line.Trim().Split(' ');
        // rest is everything after the first word, with its inner spaces kept, so object names
        // such as "Level 1" reach Find whole.
        var rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "": return;
                // The seconds are parsed with the invariant culture, so "0.5" is half a second in
                // any locale; Engine.Run turns them into 30 frames.
                case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return;
                case "show": if (rest == "") Show(); else ShowObject(Find(rest)); return;
                // The last two words are the member and the value, and everything between "set"
                // and them is the object name. For "set Level 1 LevelStats.totalEnemies 3" there
                // are five words, so Take(2) gives "Level 1".
                case "set": Set(string.Join(" ", words.Skip(1).Take(words.Length - 3)), words[words.Length - 2], words[words.Length - 1]); return;
                case "touch": Touch(Find(rest).GetComponent<Collider>()); return;
                case "key":
                    var key = Enum.Parse<KeyCode>(rest);
                    // The key command toggles: when Add reports the key as already held, a second
                    // command releases it.
                    if (!Input.heldKeys.Add(key)) Input.heldKeys.Remove(key);
                    return;
                // Any other first word is taken as a method name to tap, with rest as its optional
                // argument.
                default: Tap(words[0], rest); return;
            }
        }
        catch (Exception e)
        {
            // Any failure, whether a bad number, an unknown object or a missing member, is
            // reported on one line, and the loop goes on.
            Console.WriteLine("Can't do '" + line.Trim() + "': " + e.Message);
        }
    }

    static GameObject Find(string name)
    {
        // Active objects sort first, because false orders before true, and the stable sort keeps
        // creation order among equals. So an active object wins over an earlier hidden one of the
        // same name.
        return Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault()
            ?? throw new ArgumentException("no object named " + name);
    }

    static MonoBehaviour[] ActiveScripts()
    {
        // Only enabled scripts on objects active in the hierarchy count, in the order their
        // objects were created.
        return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToArray();
    }

    /// <summary>A tap on a button wired to that public method; the tap's frame then ends.</summary>
    static void Tap(string method, string argument)
    {
        // GetMethods lists inherited public methods too, so the UnityEngine namespace test keeps
        // engine methods such as Invoke out. The parameter count must be 0 without an argument and
        // 1 with one.
        var found = ActiveScripts().SelectMany(s => s.GetType().GetMethods().Select(m => (script: s, method: m)))
            .FirstOrDefault(x => x.method.Name == method && x.method.DeclaringType.Namespace != "UnityEngine"
                && x.method.GetParameters().Length == (argument == "" ? 0 : 1));
        if (found.method == null) throw new ArgumentException("no active script has a public method " + method);
        object[] args = argument == "" ? new object[0]
            : new[] { found.method.GetParameters()[0].ParameterType == typeof(GameObject) ? (object)Find(argument) : int.Parse(argument) };
        // The call runs in the frame's input phase, after pending Starts and before Updates, as a
        // real tap would.
        Engine.Frame(1 / 60f, () => Engine.Call(found.script, method, args));
    }

    static void Touch(Collider trigger)
    {
        // Each active script gets OnTriggerEnter; Engine.Call skips scripts that lack one.
        Engine.Frame(1 / 60f, () => { foreach (var script in ActiveScripts()) Engine.Call(script, "OnTriggerEnter", trigger); });
    }

    static void Set(string objectName, string member, string value)
    {
        var parts = member.Split('.');
        // The component is matched by its short type name, and the first match is used.
        var component = Find(objectName).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0])
            ?? throw new ArgumentException(objectName + " has no " + parts[0]);
        var field = component.GetType().GetField(parts[1]);
        var property = component.GetType().GetProperty(parts[1]);
        // A field wins over a property of the same name, both here and in the assignment below.
        var type = field?.FieldType ?? property?.PropertyType ?? throw new ArgumentException(parts[0] + " has no " + parts[1]);
        // Convert.ChangeType only converts to IConvertible types such as numbers, bool and string.
        // Any other target type throws, and Run reports it.
        var converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        if (field != null) field.SetValue(component, converted); else property.SetValue(component, converted);
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + Engine.sceneName);
        // Roots are the parentless objects. ToArray snapshots the list before printing.
        foreach (var root in Engine.objects.Where(g => g.transform.parent == null).ToArray()) ShowTree(root.transform, "  ");
    }

    static void ShowTree(Transform t, string indent)
    {
        var go = t.gameObject;
        // A hidden object is skipped together with its whole subtree, whatever its children's own
        // flags.
        if (!go.activeSelf) return;
        var text = go.GetComponent<Text>();
        var image = go.GetComponent<Image>();
        var button = go.GetComponent<Button>();
        // image.sprite is tested through Object's bool conversion, so a destroyed sprite also
        // prints nothing.
        Console.WriteLine(indent + go.name + (text != null ? " \"" + text.text + "\"" : "") + (image != null && image.sprite ? " [" + image.sprite.name + "]" : "")
            + (button != null && !button.interactable ? " (not interactable)" : ""));
        for (int i = 0; i < t.childCount; i++) ShowTree(t.GetChild(i), indent + "  ");
    }

    static void ShowObject(GameObject go)
    {
        // Unlike the tree view, this prints hidden objects as well and marks them.
        Console.WriteLine(go.name + (go.activeInHierarchy ? "" : " (hidden)") + ", tag " + go.tag);
        foreach (var c in go.GetComponents<Component>())
        {
            // Members declared on Object or Component themselves, such as name, gameObject and
            // transform, are left out; those on subclasses like Behaviour.enabled stay.
            var own = new[] { typeof(UnityEngine.Object), typeof(Component) };
            var members = c.GetType().GetFields().Where(f => !f.IsStatic && !own.Contains(f.DeclaringType)).Select(f => f.Name + " = " + Format(f.GetValue(c)))
                .Concat(c.GetType().GetProperties().Where(p => !p.GetMethod.IsStatic && p.GetIndexParameters().Length == 0 && !own.Contains(p.DeclaringType)).Select(p => p.Name + " = " + Format(p.GetValue(c))));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", members));
        }
    }

    static string Format(object value)
    {
        if (value == null) return "null";
        // Arrays print element by element, so prices {0, 1000, 3000} show as "[0, 1000, 3000]".
        if (value is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]";
        return value.ToString();
    }
}
