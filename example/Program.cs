// The start: a console host that does Unity's part. It loads the scenes that Scenes builds, runs
// frames and plays the player's part through typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    const string Help = "commands: click <object>[#n] <method> [arg] | wait <seconds> | walk <object> | aim <object> | spawn <prefab> | show | quit";
    const float FrameTime = 0.05f;

    static GameObject aimTarget;

    public static void Main()
    {
        Console.WriteLine(Help);
        Start(0);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line);
    }

    // Loads a scene afresh, as starting the game does.
    public static void Start(int scene)
    {
        Scenes.Register();
        EngineLoop.Reset();
        Time.timeScale = 1;
        aimTarget = null;
        SceneManager.LoadScene(scene);
        Frame();
        Frame();
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
    }

    static void Frame()
    {
        if (aimTarget != null)
            GameObject.Find("FPSController")?.transform.Find("Camera").LookAt(aimTarget.transform.position);
        EngineLoop.Frame(FrameTime);
    }

    static GameObject[] Active() => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();

    // The n-th active object of that name, counted from 1.
    public static GameObject Named(string nameAndIndex)
    {
        string[] parts = nameAndIndex.Split('#');
        int n = parts.Length > 1 && int.TryParse(parts[1], out int k) ? k : 1;
        GameObject[] all = Active().Where(g => g.name == parts[0]).ToArray();
        return n >= 1 && n <= all.Length ? all[n - 1] : null;
    }

    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        GameObject target = w.Length > 1 ? Named(w[1]) : null;
        if (w[0] == "click" && w.Length >= 3 && target != null)
        {
            Click(target, w[2], w.Length > 3 ? w[3] : null);
            Frame();
            Frame();
        }
        else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s))
            Wait(s);
        else if (w[0] == "walk" && target != null)
            Walk(target);
        else if (w[0] == "aim" && target != null)
        {
            aimTarget = target;
            Frame();
        }
        else if (w[0] == "spawn" && w.Length == 2 && Scenes.prefabs.TryGetValue(w[1], out GameObject prefab))
        {
            Console.WriteLine("Spawned " + UnityEngine.Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation).name);
            Frame();
        }
        else if (w[0] == "show")
            Show();
        else if (w[0] == "spawn")
            Console.WriteLine("No such prefab; prefabs: " + string.Join(", ", Scenes.prefabs.Keys));
        else if (w.Length > 1 && (w[0] == "click" || w[0] == "walk" || w[0] == "aim"))
            Console.WriteLine(target == null ? "No active object named " + w[1] : Help);
        else
            Console.WriteLine(Help);
    }

    // A UI button: the method gets its argument typed as the button's persistent call has it.
    static void Click(GameObject target, string method, string arg)
    {
        object value = null;
        if (arg != null)
        {
            ParameterInfo p = target.GetComponents<MonoBehaviour>()
                .Select(m => m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1))
                .FirstOrDefault(x => x != null)?.GetParameters()[0];
            Type t = p?.ParameterType ?? typeof(string);
            if (t == typeof(GameObject)) value = Named(arg);
            else if (t == typeof(Material)) value = new Material { name = arg };
            else if (!TryConvert(arg, t, out value))
            {
                Console.WriteLine(method + " takes " + t.Name + ", not " + arg);
                return;
            }
        }
        target.SendMessage(method, value);
    }

    static bool TryConvert(string arg, Type type, out object value)
    {
        try
        {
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
        for (int i = 0; i < 600 && target != null; i++)
        {
            Vector3 d = target.transform.position - player.transform.position;
            d.y = 0;
            if (d.sqrMagnitude < 0.04f) break;
            if (Time.timeScale == 0)
            {
                Console.WriteLine("The game is paused");
                break;
            }
            mover.joystick = d * (1 / MathF.Sqrt(d.sqrMagnitude));
            Frame();
        }
        mover.joystick = Vector3.zero;
        Frame();
    }

    static string Label(GameObject g)
    {
        GameObject[] same = Active().Where(o => o.name == g.name).ToArray();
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
        foreach (GameObject g in Active().Where(g => g.name.EndsWith("(Clone)") && g.transform.parent == null && g.GetComponents<MonoBehaviour>().Length > 0))
            Console.WriteLine("  " + Label(g) + " at " + g.transform.position);
    }
}
