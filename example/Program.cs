// The start: does the engine's part. It builds the scenes, then reads commands, one a line, that
// stand for clicks, the inspector, animation events, the back key and the passing of time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Lets the reflective lookups in Execute reach private fields and methods as well as public
    /// ones, as the inspector and animation events can; static members are not matched.
    /// </summary>
    const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main(string[] args)
    {
        // The optional first argument replaces the release info URL; with none, Start builds one
        // to the bundled file.
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                // A failing command only prints its innermost message and the loop reads on;
                // GetBaseException unwraps the TargetInvocationException that Invoke wraps around
                // a script's own exception.
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }
        }
    }

    /// <summary>Starts MainMenu; WWWLoader reads the given URL, else stubs/release.txt.</summary>
    public static void Start(string releaseInfoURL)
    {
        Scenes.releaseInfoURL = releaseInfoURL ?? new Uri(Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/release.txt"))).AbsoluteUri;
        // Must be set before LoadScene, which calls the builder to create each scene's objects.
        EngineHost.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene("MainMenu");
    }

    public static void Execute(string line)
    {
        // Repeated spaces are dropped, so words[0] is the command or object name; a missing
        // argument makes a later index throw, which Main reports.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Example: "wait 0.5" runs 0.02 s frames until half a second has passed, 25
                // frames.
                EngineHost.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                EngineHost.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "scene":
                SceneManager.LoadScene(words[1]);
                break;
            case "show":
                // Only roots start a walk; Show descends into the children itself.
                foreach (GameObject go in EngineHost.objects.Where(o => o.transform.parent == null))
                {
                    Show(go.transform, "");
                }
                break;
            case "set":
                // Example: "set AdvertsHandler videoWatched True" finds the first component on
                // AdvertsHandler declaring that field and converts "True" to bool.
                Component owner = Find(words[1], type => type.GetField(words[2], members) != null);
                FieldInfo field = owner.GetType().GetField(words[2], members);
                field.SetValue(owner, Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
                break;
            default:
                // Any other line is "Object Method args": e.g. "DialogWindowsController
                // CreateDefaultErrorWindow Oops" calls it with "Oops"; each parameter is converted
                // from the following word, extra words are ignored and too few throw.
                Component target = Find(words[0], type => type.GetMethod(words[1], members) != null);
                MethodInfo method = target.GetType().GetMethod(words[1], members);
                object[] arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object result = method.Invoke(target, arguments);
                if (method.ReturnType != typeof(void))
                {
                    Console.WriteLine(result);
                }
                break;
        }
    }

    /// <summary>The component of the named object, active or not, that has the member.</summary>
    static Component Find(string objectName, Func<Type, bool> hasMember)
    {
        GameObject go = EngineHost.objects.Find(o => o.name == objectName) ?? throw new ArgumentException("no object " + objectName);
        // When several components on the object have the member, the first in the list wins.
        return go.components.Find(c => hasMember(c.GetType())) ?? throw new ArgumentException("no such member on " + objectName);
    }

    static void Show(Transform transform, string indent)
    {
        // An inactive object hides its whole subtree, as Unity would not draw it.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        Vector3 p = transform.position;
        // The position is printed only when some axis is non-zero, keeping the listing short.
        string line = indent + transform.gameObject.name + (p.x != 0 || p.y != 0 || p.z != 0 ? " at " + p : "");
        foreach (Component c in transform.gameObject.components)
        {
            // Text, Image, Renderer and HingeJoint each add what they show; other components add
            // nothing.
            line += c switch
            {
                Text text => " \"" + text.text + "\"",
                Image image => " " + image.color,
                Renderer renderer => " material " + renderer.material.name,
                HingeJoint joint => " motor " + joint.motor.targetVelocity,
                _ => "",
            };
        }
        Console.WriteLine(line);
        foreach (Transform child in transform.children)
        {
            Show(child, indent + "  ");
        }
    }
}
