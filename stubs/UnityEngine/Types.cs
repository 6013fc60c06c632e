// Stand-in of the Unity engine, not Unity: the values, services and components that the scripts use, plainly.
// What the engine would do outside the scripts (a log line, a scene loaded, a sound played...) is printed and kept in Engine.log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
    public record struct Vector3(float x, float y, float z) {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public record struct Color(float r, float g, float b, float a) {
        public static Color black => new Color(0, 0, 0, 1);
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public record struct Color32(byte r, byte g, byte b, byte a) {
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory for this run; Unity's PlayerPrefs keeps them on disk between
        /// runs.
        /// </summary>
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
    }

    public static class Debug {
        public static void Log(object message, Object context = null) => Engine.Print(message?.ToString());
    }

    public static class Gizmos {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) => Engine.Print("Gizmo cube " + color + " at " + center + " size " + size);
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) => Engine.Print("Gizmo icon " + name + " at " + center);
    }

    public enum KeyCode { None, Escape }

    public static class Input {
        public static bool GetKeyUp(KeyCode key) => key != KeyCode.None && key == Engine.keyUp;
    }

    public enum SystemLanguage { English, Spanish, Portuguese, Unknown }

    public static class Application {
        // The machine's language, from LANG.
        public static SystemLanguage systemLanguage {
            get {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("en") ? SystemLanguage.English : lang.StartsWith("es") ? SystemLanguage.Spanish
                    : lang.StartsWith("pt") ? SystemLanguage.Portuguese : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) => Engine.Print("URL opened: " + url);
    }

    public static class Time {
        /// <summary>
        /// Plain fields that Engine.Frame writes; in Unity both are read-only properties.
        /// </summary>
        public static float deltaTime, time;
    }

    public class WaitForSeconds {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class RangeAttribute : Attribute {
        /// <summary>
        /// The arguments are dropped; Unity's RangeAttribute keeps min and max for the Inspector.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) { }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute {
        public SpaceAttribute(float height) { }
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component {
        public Material material;
    }

    public class Animator : Behaviour {
        /// <summary>
        /// Only prints; no controller or parameter state is kept, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string trigger) => Engine.Print("Animator trigger " + trigger + " set on " + gameObject.name);
    }

    public class Animation : Behaviour {
        public void Play() => Engine.Print("Animation played on " + gameObject.name);
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public void Play() => Engine.Print("Clip played: " + clip?.name);
    }

    // Reports go to the active platform; with none, they fail.
    public static class Social {
        public static SocialPlatforms.ISocialPlatform Active;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (Active == null) callback(false);
            else Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            if (Active == null) callback(false);
            else Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface ISocialPlatform {
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }

    public class Image : Behaviour {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// Only prints the name; nothing is loaded or unloaded, unlike Unity.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.Print("Scene loaded: " + sceneName);
    }
}

namespace UnityEngine.Analytics {
    public static class Analytics {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Engine.Print("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(pair => pair.Key + " = " + pair.Value)));
    }
}
