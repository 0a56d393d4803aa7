// Stand-in for the Unity engine's scene objects (UnityEngine.dll cannot run here): objects,
// components, behaviours, sound, animation and box-collider physics. The frame loop that drives
// them is Host.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>Clones a GameObject, or a component's GameObject, with copies of its components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            clone.components.Clear();
            foreach (Component c in source.components)
            {
                Component copy = (Component)c.Copy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour m)
                    m.started = false;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return original is GameObject ? clone : clone.components[source.components.IndexOf((Component)original)];
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Engine.destroys.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        /// <summary>
        /// Only sets the flag here; Unity's SetActive also calls OnEnable or OnDisable on the
        /// object's behaviours, which this stub never does.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();

        /// <summary>Calls the named method on each behaviour that has it, with the value if it takes one.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour can take passes silently here, while Unity by default
            // logs an error that the message has no receiver.
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                m.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Collider collider => gameObject.GetComponent<Collider>();
        public Animation animation => gameObject.GetComponent<Animation>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Engine.Write(message + "");

        internal object Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            return method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public bool IsInvoking(string methodName) => Engine.invokes.Any(v => v.target == this && v.method == methodName);

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        /// <summary>Runs the routine up to its first yield now, and the rest on later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = (this, routine, 0f);
            if (Engine.Resume(ref running))
                Engine.routines.Add(running);
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second in this stub, whatever it holds; Unity reports the clip's
        /// real length.
        /// </summary>
        public float length = 1;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool mute;
        public AudioClip clip;
        public float minDistance = 1;

        /// <summary>
        /// Nothing is heard here: Play only writes "sound" and the clip name to the engine log.
        /// </summary>
        public void Play() => Engine.Write("sound " + clip?.name);

        /// <summary>
        /// The volume scale is ignored and only the log line is written.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.Write("sound " + clip?.name);

        /// <summary>
        /// The position is ignored, and no temporary object is made to play the clip as Unity does.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Write("sound " + clip?.name);
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animation : Component
    {
        /// <summary>
        /// No clip is played: only "animation" and the object's name go to the log.
        /// </summary>
        public void Play() => Engine.Write("animation " + name);
    }

    /// <summary>An axis-aligned box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box of an active object on the ray; boxes holding the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
            foreach (GameObject obj in Engine.objects.Where(g => g.activeSelf))
            {
                Collider box = obj.GetComponent<Collider>();
                if (box == null)
                    continue;
                Vector3 p = obj.transform.position;
                float[] min = { p.x - box.size.x / 2, p.y - box.size.y / 2, p.z - box.size.z / 2 };
                float[] max = { p.x + box.size.x / 2, p.y + box.size.y / 2, p.z + box.size.z / 2 };
                if (Enumerable.Range(0, 3).All(i => o[i] >= min[i] && o[i] <= max[i]))
                    continue;
                float enter = 0, exit = float.MaxValue;
                int face = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (dir[i] == 0)
                    {
                        if (o[i] < min[i] || o[i] > max[i])
                            exit = -1;
                        continue;
                    }
                    float a = (min[i] - o[i]) / dir[i], b = (max[i] - o[i]) / dir[i];
                    if (Math.Min(a, b) > enter)
                    {
                        enter = Math.Min(a, b);
                        face = i;
                    }
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter > exit || face < 0 || (hitInfo.collider != null && enter >= hitInfo.distance))
                    continue;
                float[] n = new float[3];
                n[face] = -Math.Sign(dir[face]);
                hitInfo = new RaycastHit { distance = enter, point = origin + d * enter, normal = new Vector3(n[0], n[1], n[2]), collider = box };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Boxes here only stop rays, so there is no contact to turn off.</summary>
        public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
    }
}
