// Stand-in for the Unity engine's services (UnityEngine.dll cannot run here): time, screen,
// input, the immediate-mode GUI, player prefs (in memory), scene loading, resources and the
// device. Host.Engine feeds them each frame.
using System.Collections.Generic;
using Host;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1000 by 500 here, where Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1000;
        public static int height = 500;
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public enum EventType { Layout, MouseUp, Repaint }

    /// <summary>The GUI event that the running OnGUI pass handles.</summary>
    public class Event
    {
        public static Event current = new Event();
        public EventType type;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

        /// <summary>A pressed key is held for one frame here, so it is both held and just down.</summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        public static Touch[] touches => new List<Touch>(fingers.Values).ToArray();
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = { new GUIStyle(), new GUIStyle(), new GUIStyle() };
    }

    /// <summary>Records each control of the pass in Host.Engine.draws; the pending click goes to the first that holds it.</summary>
    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;
        internal static Vector2 offset;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        static Rect Place(string kind, Rect r, string name)
        {
            r = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
            Engine.draws.Add(new GuiDraw(kind, r, name, color.a));
            return r;
        }

        static bool Clicked(Rect r)
        {
            if (Engine.click is Vector2 at && r.Contains(at))
            {
                Engine.click = null;
                return true;
            }
            return false;
        }

        static string Name(string text, GUIStyle style) =>
            !string.IsNullOrEmpty(text) ? text : style?.normal.background?.name ?? style?.name;

        public static bool Button(Rect position, string text, GUIStyle style) => Clicked(Place("button", position, Name(text, style)));

        public static bool Button(Rect position, Texture image, GUIStyle style) => Clicked(Place("button", position, image?.name));

        /// <summary>
        /// Returns true once per pending click, like Button; Unity's RepeatButton returns true on
        /// every frame while the control is held down.
        /// </summary>
        public static bool RepeatButton(Rect position, string text, GUIStyle style) => Clicked(Place("repeatbutton", position, Name(text, style)));

        public static void Label(Rect position, string text) => Place("label", position, text);

        public static void Label(Rect position, string text, GUIStyle style) => Place("label", position, text);

        public static void DrawTexture(Rect position, Texture image) => Place("texture", position, image?.name);

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup() => offset = groups.Pop();

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            Vector2 at = Engine.click ?? default;
            Rect r = Place("hslider", position, value.ToString("0.##"));
            // The click's x, taken in proportion along the slider's width, sets the value at once;
            // in Unity the value changes by dragging the thumb.
            return Clicked(r) ? leftValue + (rightValue - leftValue) * (at.x - r.x) / r.width : value;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
        {
            Vector2 at = Engine.click ?? default;
            Rect r = Place("vslider", position, value.ToString("0.##"));
            return Clicked(r) ? topValue + (bottomValue - topValue) * (at.y - r.y) / r.height : value;
        }
    }

    /// <summary>Kept in memory for the run; Save has nothing to write.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";

        public static void SetString(string key, string value) => values[key] = value;

        public static void Save() { }

        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Scene loads are logged; which scene runs is the host's choice.</summary>
    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int index) => Engine.Write("load level " + index);

        public static void LoadLevel(string name) => Engine.Write("load level " + name);

        /// <summary>
        /// Only logged and the run goes on, unlike Unity, where Quit ends a player build.
        /// </summary>
        public static void Quit() => Engine.Write("quit");

        /// <summary>
        /// No browser is opened; the address is only logged.
        /// </summary>
        public static void OpenURL(string url) => Engine.Write("open " + url);
    }

    public static class Resources
    {
        /// <summary>The game's art is not here: each path gives a blank texture of that name.</summary>
        public static Object Load(string path) => new Texture2D { name = path };
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        /// <summary>
        /// Ignored here; on Android, Unity sets the style of the spinner that
        /// StartActivityIndicator shows.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

        public static void StartActivityIndicator() => Engine.Write("busy indicator on");

        public static void StopActivityIndicator() => Engine.Write("busy indicator off");
    }

    /// <summary>Nothing is drawn here, so the debug lines are dropped.</summary>
    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
