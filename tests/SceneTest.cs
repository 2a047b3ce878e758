using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example program's scenes and commands, as a player would type them.</summary>
public abstract class SceneTest
{
    /// <summary>Starts the program on fresh PlayerPrefs holding the given key=int pairs.</summary>
    protected static void Start(string prefs = "", string releaseInfoURL = null)
    {
        PlayerPrefs.DeleteAll();
        foreach (string pair in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            PlayerPrefs.SetInt(pair.Split('=')[0], int.Parse(pair.Split('=')[1]));
        }
        Program.Start(releaseInfoURL);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Execute(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Obj(string name) => EngineHost.objects.Find(o => o.name == name);

    protected static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;
}
