// Stand-in for the Unity engine (UnityEngine): only the members that the scripts and the start use.
// Unity is not rebuilt here; Engine runs scenes, frames, Invoke and Destroy as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Identity here is a struct with no fields at all, unlike Unity's, which holds the
        /// rotation (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds per frame, added to time by each Engine.Frame; Unity measures every
        /// frame's real length.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        /// <summary>
        /// A settable field here; in Unity mousePosition is read-only and comes from the device.
        /// </summary>
        public static Vector3 mousePosition;
    }

    /// <summary>
    /// Only main and ScreenToWorldPoint exist, and ScreenToWorldPoint returns its input unchanged,
    /// z included, where Unity converts through the camera and reads z as distance.
    /// </summary>
    public class Camera
    {
        public static Camera main = new Camera();

        //the stand-in screen has world coordinates
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool alive => !destroyed;
        internal Object Clone() => (Object)MemberwiseClone();
        public static implicit operator bool(Object o) => o != null && o.alive;
        /// <summary>
        /// Destroy casts its argument to GameObject, so a component passed in throws, while Unity's
        /// also removes a single component; the object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.dead.Add((GameObject)obj);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = ((GameObject)original).Copy(map);
            copy.name += "(Clone)";
            copy.SetActive(true);
            copy.transform.position = position;
            //point each copied reference to the original's own parts at the copy's
            foreach (var c in map.Values.OfType<Component>())
            {
                for (var t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c), to;
                        if (v == null)
                            continue;
                        if (map.TryGetValue(v, out to))
                            f.SetValue(c, to);
                        else if (v is Delegate d && d.Target != null && map.TryGetValue(d.Target, out to))
                            f.SetValue(c, Delegate.CreateDelegate(d.GetType(), to, d.Method));
                        else if (v is Material m)
                            f.SetValue(c, m.Clone());
                    }
                }
            }
            Engine.Awake();
            return copy;
        }
    }

    public class Texture : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
        internal Vector2 offset, scale = new Vector2(1, 1);

        public void SetTextureScale(string property, Vector2 value) => scale = value;
        public void SetTextureOffset(string property, Vector2 value) => offset = value;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            Engine.toAwake.Add(c);
            return c;
        }

        internal GameObject Copy(Dictionary<object, object> map)
        {
            var copy = (GameObject)Clone();
            map[this] = copy;
            copy.components = components.Select(c => (Component)(map[c] = c.Clone())).ToList();
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            Engine.all.Add(copy);
            Engine.toAwake.AddRange(copy.components);
            foreach (var child in transform.children)
                copy.transform.children.Add(child.gameObject.Copy(map).transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool alive => gameObject.alive;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual string Show() => null;
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only the parent's position is subtracted or added; Unity also applies the parent's
        /// rotation and scale.
        /// </summary>
        public Vector3 localPosition
        {
            get => parent ? position - parent.position : position;
            set => position = parent ? value + parent.position : value;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;

        internal override string Show() => "mesh " + mesh?.name;
    }

    public class Renderer : Component
    {
        Material own;

        //the renderer's own material
        public Material material => own ??= new Material();

        internal override string Show() => $"at {transform.position} picture {material.mainTexture?.name} offset {material.offset} scale {material.scale}";
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play()
        {
            // Play only writes the clip's name, and only while AudioListener.volume is above zero,
            // ignoring the source's own volume; Unity plays the clip whatever the listener volume.
            if (AudioListener.volume > 0)
                Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Resources
    {
        //a texture named by its path, when a file of that name is under Resources/
        public static Object Load(string path)
        {
            path = path.Replace('\\', '/');
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            // Any file of that name gives a Texture carrying only the path as its name, whatever
            // the file holds; Unity loads the real asset from a Resources folder of the project.
            return Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length > 0 ? new Texture { name = path } : null;
        }
    }

    //runs what Unity's player loop would: Awake, Start, Invoke, Destroy and scene loads
    public static class Engine
    {
        internal static List<GameObject> all = new List<GameObject>(), dead = new List<GameObject>();
        internal static List<Component> toAwake = new List<Component>(), toStart = new List<Component>();
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new();
        internal static string sceneToLoad;

        internal static bool busy => invokes.Count > 0 || toStart.Count > 0 || dead.Count > 0 || sceneToLoad != null;

        internal static void Send(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);

        //awake every new component of an active object
        internal static void Awake()
        {
            var fresh = toAwake.Where(c => c is MonoBehaviour && c.gameObject.activeSelf).ToList();
            toAwake.Clear();
            toStart.AddRange(fresh);
            fresh.ForEach(c => Send(c, "Awake"));
        }

        internal static void Frame()
        {
            Time.time += Time.deltaTime;
            while (toStart.Count > 0)
            {
                var c = toStart[0];
                toStart.RemoveAt(0);
                if (c)
                    Send(c, "Start");
            }
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.target)
                    Send(i.target, i.method);
            }
            dead.ForEach(Kill);
            dead.Clear();
            if (sceneToLoad != null)
            {
                all.Where(o => !o.transform.parent).ToList().ForEach(Kill);
                invokes.Clear();
                toAwake.Clear();
                toStart.Clear();
                var build = SceneManagement.SceneManager.scenes[sceneToLoad];
                sceneToLoad = null;
                build();
                Awake();
            }
        }

        static void Kill(GameObject o)
        {
            o.destroyed = true;
            all.Remove(o);
            o.transform.parent = null;
            o.transform.children.ToList().ForEach(c => Kill(c.gameObject));
        }
    }
}
