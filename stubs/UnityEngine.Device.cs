// Stand-in for Unity's device, platform and asset classes (UnityEngine): screen, input, application,
// saved preferences, resources, sound and the plain value types. The start plays the device.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, Landscape = LandscapeLeft, LandscapeRight }

    /// <summary>The device's screen; the start sets it and turns it.</summary>
    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int width = 1080, height = 1920;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        private static KeyCode? _pressed, _down;

        /// <summary>The start's key press, seen by GetKeyDown in the next frame. Not part of Unity's API.</summary>
        public static void Press(KeyCode key) { _pressed = key; }
        public static bool GetKeyDown(KeyCode key) => _down == key;

        internal static void NextFrame()
        {
            _down = _pressed;
            _pressed = null;
        }
    }

    public enum SystemLanguage { English, Hebrew }

    public static class Application
    {
        public static event Action quitting;
        public static bool isEditor => false;
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("he") ? SystemLanguage.Hebrew : SystemLanguage.English;

        public static void OpenURL(string url) { PlayerLoop.Print("open " + url); }
        public static void Quit()
        {
            PlayerLoop.Print("quit");
            quitting?.Invoke();
        }
    }

    /// <summary>Saved preferences, kept as key=value lines in a file beside the build.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, string> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().GetValueOrDefault(key, "");

        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Reads text assets from the Resources folder shipped beside the build.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            (T)(Object)new TextAsset { name = path, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { PlayerLoop.Print("sound: " + clip.name); }
    }

    public class Animator : Behaviour { }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction _listeners;
        public void AddListener(UnityAction call) { _listeners += call; }
        public void Invoke() { _listeners?.Invoke(); }
    }
}
