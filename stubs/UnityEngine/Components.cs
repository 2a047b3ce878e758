// Stand-in for the Unity engine: the components, services and attributes that the project calls.
// What Unity would draw, play or open is printed instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class Animator : Component
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public string state;

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
            Console.WriteLine(gameObject.name + " Animator " + name + " = " + value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Only records and prints the state name; no clip runs, so the animation events Unity
        /// would fire from it never occur.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine(gameObject.name + " Animator plays " + stateName);
        }
    }

    /// <summary>
    /// Holds only targetVelocity, where Unity's JointMotor also has force and freeSpin.
    /// </summary>
    public struct JointMotor
    {
        public float targetVelocity;
    }

    public class HingeJoint : Component
    {
        public JointMotor motor { get; set; }
    }

    public class CanvasRenderer : Component
    {
        private float alpha = 1f;

        public void SetAlpha(float value)
        {
            alpha = value;
        }

        public float GetAlpha() => alpha;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// A null clip throws here on clip.name, where Unity only reports it and plays nothing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound " + clip.name);
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("Gizmo line " + from + " -> " + to + " " + color);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>Kept in a file of key=value lines in the working folder: read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        public const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetString(string key, string value) => Prefs[key] = value;

        public static void DeleteAll() => Prefs.Clear();

        /// <summary>
        /// Only Save writes the file; Unity also writes the prefs when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>Fetches http(s) and file:// URLs; the stand-in fetches while it is constructed.</summary>
    public class WWW
    {
        public readonly string text;
        public readonly string error;

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : new HttpClient { Timeout = TimeSpan.FromSeconds(10) }.GetStringAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1);
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    internal class NamespaceMarker
    {
    }
}

namespace UnityEngine.Events
{
    internal class NamespaceMarker
    {
    }
}
