// The engine stand-in's host loop, not Unity API: in the game, Unity builds the scene, runs the
// frames and feeds the input; here the example and the tests do it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>One control or texture drawn in the last GUI pass; rects are in screen pixels.</summary>
    public record GuiDraw(string Kind, Rect Rect, string Name, float Alpha)
    {
        public override string ToString() => $"{Kind} {Rect} {Name}" + (Alpha < 1 ? $" alpha {Alpha:0.##}" : "");
    }

    public static class Engine
    {
        /// <summary>Seconds of one frame at time scale 1.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(UnityEngine.Object obj, float time)> destroys = new List<(UnityEngine.Object, float)>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static List<GuiDraw> draws = new List<GuiDraw>();
        internal static Vector2? click;

        public static IReadOnlyList<GameObject> Objects => objects;
        public static IReadOnlyList<GuiDraw> Draws { get; private set; } = new List<GuiDraw>();
        public static IDictionary<string, object> Prefs => PlayerPrefs.values;

        /// <summary>Print output, scene loads, URLs, quit, sounds, animations and banners, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        internal static void Write(string line) => Log.Add(line);

        /// <summary>Empties the scene and starts its clock; player prefs and banners are kept.</summary>
        public static void Reset(int width, int height)
        {
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            Log.Clear();
            Draws = new List<GuiDraw>();
            Input.down.Clear();
            Input.axes.Clear();
            Input.fingers.Clear();
            click = null;
            Screen.width = width;
            Screen.height = height;
            Time.time = 0;
            Time.timeScale = 1;
            LeanTween.Reset();
        }

        static List<MonoBehaviour> Behaviours(bool started) =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.started == started).ToList();

        /// <summary>Awake and Start once, FixedUpdate, Update, due invokes and coroutines, tweens, OnGUI for the input event and for the repaint, then the frame's destroys.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh = Behaviours(false);
            foreach (string step in new[] { "Awake", "Start" })
                foreach (MonoBehaviour m in fresh)
                {
                    m.started = true;
                    m.Call(step);
                }
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour m in Behaviours(true))
                    m.Call(step);
            for (int i; (i = invokes.FindIndex(v => v.time <= Time.time)) >= 0;)
            {
                var due = invokes[i];
                invokes.RemoveAt(i);
                due.target.Call(due.method);
            }
            foreach (var routine in routines.Where(r => r.until <= Time.time).ToList())
            {
                var running = routine;
                routines.Remove(routine);
                if (Resume(ref running))
                    routines.Add(running);
            }
            LeanTween.Update(Time.deltaTime);
            foreach (EventType pass in new[] { click == null ? EventType.Layout : EventType.MouseUp, EventType.Repaint })
            {
                Event.current.type = pass;
                draws = new List<GuiDraw>();
                GUI.color = Color.white;
                GUI.offset = default;
                foreach (MonoBehaviour m in Behaviours(true))
                    m.Call("OnGUI");
                click = null;
            }
            Draws = draws;
            Input.down.Clear();
            foreach (var gone in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(gone);
                if (gone.obj is Component c)
                    c.gameObject.components.Remove(c);
                objects.Remove(gone.obj as GameObject);
                invokes.RemoveAll(v => v.target == gone.obj || v.target.gameObject == gone.obj);
                routines.RemoveAll(r => r.owner == gone.obj || r.owner.gameObject == gone.obj);
            }
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal static bool Resume(ref (MonoBehaviour owner, IEnumerator routine, float until) running)
        {
            if (!running.routine.MoveNext())
                return false;
            running.until = Time.time + (running.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>Runs the frames of that many seconds of play at time scale 1.</summary>
        public static void Wait(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        /// <summary>Holds the key down for one frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
            Frame();
        }

        /// <summary>Clicks the GUI point (from the top left) in the next frame's GUI pass.</summary>
        public static void Click(float x, float y)
        {
            click = new Vector2(x, y);
            Frame();
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>Puts a finger down, or moves it, at the screen point (from the bottom left).</summary>
        public static void Touch(int fingerId, float x, float y) =>
            Input.fingers[fingerId] = new Touch { fingerId = fingerId, position = new Vector2(x, y) };

        public static void Lift(int fingerId) => Input.fingers.Remove(fingerId);

        /// <summary>The physics contact of two objects: each is told of the other's collider, then a frame runs.</summary>
        public static void Collide(GameObject obj, GameObject other)
        {
            obj.SendMessage("OnCollisionEnter", new Collision { collider = other.GetComponent<Collider>() });
            other.SendMessage("OnCollisionEnter", new Collision { collider = obj.GetComponent<Collider>() });
            Frame();
        }

        /// <summary>Something enters the object's trigger, then a frame runs.</summary>
        public static void Trigger(GameObject obj)
        {
            obj.SendMessage("OnTriggerEnter", null);
            Frame();
        }
    }
}
