// The start: loads the first scene of the build list and plays the game from an input script, one
// command a line, read from the file named on the command line or else from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        int p = Array.IndexOf(args, "--player");
        string controller = p < 0 ? "PlayerInputHandler" : args[p + 1];
        string file = args.Where((a, i) => p < 0 || i != p && i != p + 1).FirstOrDefault();
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Add(controller);
        SceneManager.LoadScene(0);
        Engine.Frame();
        TextReader script = file == null ? Console.In : File.OpenText(file);
        for (string line; !quit && (line = script.ReadLine()) != null;)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
                continue;
            switch (w[0])
            {
                case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "press": Input.Press(w[1]); break;
                case "release": Input.Release(w[1]); break;
                case "tap": Input.Press(w[1]); Engine.Frame(); Input.Release(w[1]); Engine.Frame(); break;
                case "key": Input.PressKey(string.Join(" ", w.Skip(1))); break;
                case "axis": Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "send": Send(Scenes.Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                case "point": EventSystem.current.Point(Scenes.Find(w[1])); break;
                case "look": Look(); break;
                default: Console.WriteLine("[script] unknown command: " + line); break;
            }
        }
    }

    // What a UI control's event calls: a method of the object or of one of its components, or a field set.
    static void Send(GameObject target, string member, string value)
    {
        foreach (object o in new object[] { target }.Concat(target.GetComponents<Component>()))
        {
            MethodInfo m = o.GetType().GetMethods().FirstOrDefault(x => x.Name == member && x.GetParameters().Length == (value == null ? 0 : 1));
            if (m != null)
            {
                m.Invoke(o, value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
                return;
            }
            if (o.GetType().GetField(member) is FieldInfo f)
            {
                f.SetValue(o, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
                return;
            }
        }
        Console.WriteLine($"[script] {target.name} has no {member}");
    }

    // The active scene and every active object with its position, its rotation where it has one, and what it shows.
    static void Look()
    {
        Console.WriteLine("[look] " + SceneManager.GetActiveScene().name);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject g = t.gameObject;
            string shows = string.Concat(g.GetComponents<Component>().Select(c => c switch
            {
                Text x => $" text \"{x.text}\" ({x.font})",
                Image x when x.sprite => $" sprite {x.sprite}",
                Renderer x => $" {(x.enabled ? "on" : "off")} {x.material}",
                AudioSource x when x.isPlaying => $" playing {x.clip}",
                _ => ""
            }));
            bool selected = EventSystem.current && ReferenceEquals(EventSystem.current.currentSelectedGameObject, g);
            Quaternion r = t.rotation;
            string rot = r.x != 0 || r.y != 0 || r.z != 0 ? " rot " + r.eulerAngles : "";
            Console.WriteLine($"  {g.name} {t.position}{rot}{shows}{(selected ? " [selected]" : "")}");
        }
    }
}
