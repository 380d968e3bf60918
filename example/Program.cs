// The start: a console host that does Unity's part. It loads the scenes that Scenes builds, runs
// frames and plays the player's part through typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every command goes through Frame, so the camera aim in aimTarget is reapplied on each simulated
/// frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// Printed on start and for any command that matches no branch in Do.
    /// </summary>
    const string Help = "commands: click <object>[#n] <method> [arg] | wait <seconds> | walk <object> | aim <object> | spawn <prefab> | show [object] | quit";
    /// <summary>
    /// Each simulated frame advances 0.05 s, so waiting one second runs 20 frames.
    /// </summary>
    const float FrameTime = 0.05f;

    /// <summary>
    /// Set by aim and cleared by Start. While it is set, each Frame turns the player's camera
    /// toward it before the loop steps.
    /// </summary>
    static GameObject aimTarget;

    public static void Main()
    {
        Console.WriteLine(Help);
        // Scene 0 is the one Scenes.Register files as "menu".
        Start(0);
        string line;
        // Ends at end of input or on "quit". Because the line is trimmed first, " quit " also ends
        // it.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line);
    }

    // Loads a scene afresh, as starting the game does.
    public static void Start(int scene)
    {
        // Registration runs on every Start, before LoadScene looks the scene up by its index.
        Scenes.Register();
        EngineLoop.Reset();
        // Time scale and aim go back to defaults, so a pause or an aim from the last scene does
        // not carry into the new one.
        Time.timeScale = 1;
        aimTarget = null;
        SceneManager.LoadScene(scene);
        // Two frames run before returning, so the first command sees a scene that has already been
        // stepped twice.
        Frame();
        Frame();
    }

    public static void Wait(float seconds)
    {
        // The half-frame margin keeps float drift from adding a frame. Wait(0.1) runs frames at
        // t=0 and t=0.05, then stops because 0.1 is not below 0.075. Anything under 0.025 s, or
        // negative, runs no frame.
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
    }

    static void Frame()
    {
        if (aimTarget != null)
            GameObject.Find("FPSController")?.transform.Find("Camera").LookAt(aimTarget.transform.position);
        EngineLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Host.Named and Host.Label both count "#n" in this order, so the numbers they give and take
    /// agree.
    /// </summary>
    static GameObject[] Active() => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();

    // The n-th active object of that name, counted from 1; with inactive ones, also the objects
    // switched off under an active one.
    public static GameObject Named(string nameAndIndex, bool inactive = false)
    {
        // "Level#3" gives the name "Level" and n=3. "Level" or "Level#x" gives n=1. "Level#0" or a
        // number past the count gives null.
        string[] parts = nameAndIndex.Split('#');
        int n = parts.Length > 1 && int.TryParse(parts[1], out int k) ? k : 1;
        // In inactive mode, children are collected from every active object. An active child
        // appears both on its own and under its parent, so Distinct drops the repeat. Inactive
        // objects at the root are never reached.
        GameObject[] all = (inactive ? Active().SelectMany(g => g.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).Distinct() : Active())
            .Where(g => g.name == parts[0]).ToArray();
        return n >= 1 && n <= all.Length ? all[n - 1] : null;
    }

    public static void Do(string line)
    {
        // Words split on spaces with empties dropped, so no argument can contain a space.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Resolved for every command with a second word, and only among active objects.
        GameObject target = w.Length > 1 ? Named(w[1]) : null;
        if (w[0] == "click" && w.Length >= 3 && target != null)
        {
            Click(target, w[2], w.Length > 3 ? w[3] : null);
            // Until the HUD's every-tenth-frame refresh has run.
            Frame();
            // The do-while runs at least one more frame and then stops on a multiple of 10. If the
            // frame count is 23 after the first Frame, it runs on to 30.
            do Frame(); while (Time.frameCount % 10 != 0);
        }
        else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s))
            Wait(s);
        else if (w[0] == "walk" && target != null)
            Walk(target);
        else if (w[0] == "aim" && target != null)
        {
            // Stays in force until the next aim or the next Start.
            aimTarget = target;
            Frame();
        }
        else if (w[0] == "spawn" && w.Length == 2 && Scenes.prefabs.TryGetValue(w[1], out GameObject prefab))
        {
            // The copy takes the prefab's own position and rotation, and the name printed is the
            // copy's.
            Console.WriteLine("Spawned " + UnityEngine.Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation).name);
            Frame();
        }
        else if (w[0] == "show" && w.Length == 1)
            Show();
        else if (w[0] == "show" && (target ?? Named(w[1], true)) is GameObject shown)
            Inspect(shown);
        else if (w[0] == "spawn")
            Console.WriteLine("No such prefab; prefabs: " + string.Join(", ", Scenes.prefabs.Keys));
        else if (w.Length > 1 && (w[0] == "click" || w[0] == "walk" || w[0] == "aim" || w[0] == "show"))
            Console.WriteLine(target == null ? "No active object named " + w[1] : Help);
        else
            Console.WriteLine(Help);
    }

    // A touch on a UI button: its persistent call reaches the nearest object, from the pressed one
    // up, that has the method, and the argument is typed as the call has it. A button that is not
    // interactable takes no touch.
    static void Click(GameObject pressed, string method, string arg)
    {
        GameObject target = pressed;
        // Walks from the pressed object up through its parents and stops at the first one whose
        // scripts have the method.
        for (; target != null; target = target.transform.parent?.gameObject)
        {
            Button button = target.GetComponent<Button>();
            // The Button check comes before the method check, so a non-interactable button on the
            // very object that has the method still blocks the touch.
            if (button != null && !button.interactable)
            {
                Console.WriteLine(Label(target) + " is not interactable");
                return;
            }
            if (Methods(target, method).Any()) break;
        }
        if (target == null)
        {
            Console.WriteLine(Label(pressed) + " has no " + method);
            return;
        }
        object value = null;
        if (arg != null)
        {
            // The parameter type comes from the first one-parameter overload. With none, the
            // argument is passed as a string.
            ParameterInfo p = Methods(target, method).FirstOrDefault(x => x.GetParameters().Length == 1)?.GetParameters()[0];
            Type t = p?.ParameterType ?? typeof(string);
            if (t == typeof(GameObject))
            {
                if ((value = Named(arg)) == null)
                {
                    Console.WriteLine("No active object named " + arg);
                    return;
                }
            }
            else if (t == typeof(Material)) value = new Material { name = arg };
            else if (!TryConvert(arg, t, out value))
            {
                Console.WriteLine(method + " takes " + t.Name + ", not " + arg);
                return;
            }
        }
        // Sent to the object found, not to the pressed one. value is null when no argument was
        // typed.
        target.SendMessage(method, value);
    }

    // The methods of that name on the object's scripts.
    static IEnumerable<MethodInfo> Methods(GameObject g, string method) =>
        g.GetComponents<MonoBehaviour>().SelectMany(m => m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(x => x.Name == method);

    static bool TryConvert(string arg, Type type, out object value)
    {
        try
        {
            // Parsing uses the invariant culture, so "1.5" converts to a float and "1,5" prints
            // the "takes" message.
            value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            return true;
        }
        catch (FormatException)
        {
            value = null;
            return false;
        }
    }

    // The move joystick held toward the object until the player is there or it is gone.
    static void Walk(GameObject target)
    {
        GameObject player = GameObject.Find("FPSController");
        FPSMoveController mover = player.GetComponent<FPSMoveController>();
        // 600 frames cap a walk at 30 simulated seconds.
        for (int i = 0; i < 600 && target != null; i++)
        {
            Vector3 d = target.transform.position - player.transform.position;
            // Height is ignored, so only horizontal distance counts.
            d.y = 0;
            // 0.04 is 0.2 squared, so the walk stops within 0.2 units.
            if (d.sqrMagnitude < 0.04f) break;
            if (Time.timeScale == 0)
            {
                Console.WriteLine("The game is paused");
                break;
            }
            // Dividing by the length gives a unit direction. d=(3,0,4) gives (0.6,0,0.8).
            mover.joystick = d * (1 / MathF.Sqrt(d.sqrMagnitude));
            Frame();
        }
        // The stick is released and one more frame runs, even when the loop ended early.
        mover.joystick = Vector3.zero;
        Frame();
    }

    static string Label(GameObject g)
    {
        GameObject[] same = Active().Where(o => o.name == g.name).ToArray();
        // "#n" is added only when more than one active object shares the name, and it matches what
        // Host.Named takes back.
        return same.Length > 1 ? g.name + "#" + (Array.IndexOf(same, g) + 1) : g.name;
    }

    // Every active text, bar and open screen.
    static void Show()
    {
        GameObject canvas = GameObject.Find("Canvas");
        var screens = canvas == null ? Enumerable.Empty<string>()
            : canvas.GetComponentsInChildren<Transform>().Where(t => t.parent == canvas.transform).Select(t => t.name);
        Console.WriteLine("time scale " + Time.timeScale + "; open: " + string.Join(", ", screens));
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            Console.WriteLine("  " + (t.transform.parent != null ? Label(t.transform.parent.gameObject) + "/" : "") + t.name + ": " + t.text);
        foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.name.EndsWith("Bar")))
            Console.WriteLine("  " + i.name + ": " + (int)(i.fillAmount * 100) + "%");
        // Listed objects are spawned copies at the root that carry at least one script.
        foreach (GameObject g in Active().Where(g => g.name.EndsWith("(Clone)") && g.transform.parent == null && g.GetComponents<MonoBehaviour>().Length > 0))
            Console.WriteLine("  " + Label(g) + " at " + g.transform.position);
    }

    // One object as Unity's inspector shows it: active or not, where it stands, its active
    // children and each component's public fields and properties.
    static void Inspect(GameObject g)
    {
        Transform t = g.transform;
        Console.WriteLine(Label(g) + (g.activeInHierarchy ? " active" : g.activeSelf ? " active under an inactive parent" : " inactive")
            + " at " + t.position + ", rotation " + t.eulerAngles);
        // Children are searched with inactive ones included, so an active child of an inactive
        // object is still listed.
        string[] children = t.GetComponentsInChildren<Transform>(true).Where(c => c.parent == t && c.gameObject.activeSelf).Select(c => c.name).ToArray();
        if (children.Length > 0) Console.WriteLine("  children: " + string.Join(", ", children));
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + c.GetType().Name);
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
            {
                // Members from the Component and Object bases are left out, so only the script's
                // own ones show.
                if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object)) continue;
                if (m is FieldInfo f) Console.WriteLine("    " + f.Name + ": " + Value(f.GetValue(c)));
                else if (m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0) Console.WriteLine("    " + p.Name + ": " + Value(p.GetValue(c)));
            }
        }
    }

    static string Value(object v)
    {
        // The second test catches a destroyed Unity object, which compares equal to null.
        if (v == null || v is UnityEngine.Object o && o == null) return "null";
        if (v is UnityEngine.Object || v is string || v is Enum) return v.ToString();
        // Primitives print in the invariant culture, so floats use a dot.
        if (v is IFormattable n && v.GetType().IsPrimitive) return n.ToString(null, CultureInfo.InvariantCulture);
        if (v is Quaternion q) return q.eulerAngles.ToString();
        // Comes after the string check because a string is also IEnumerable.
        if (v is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]";
        Type type = v.GetType();
        // Structs that keep ValueType's ToString print field by field, each through Value again.
        if (type.IsValueType && !type.IsPrimitive && type.GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(ValueType))
            return "{ " + string.Join(", ", type.GetFields().Select(f => f.Name + ": " + Value(f.GetValue(v)))) + " }";
        return v.ToString();
    }
}
