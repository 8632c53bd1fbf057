// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): a plain
// replacement written from what src/ and host/ call, with only those members. It keeps a scene of game
// objects and calls their scripts' event functions the way the engine does; Engine is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// What the host does: load a scene, set its inspector values and run frames.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static bool loading;
        internal static JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static Dictionary<(Type, string), MethodInfo> functions = new Dictionary<(Type, string), MethodInfo>();
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Objects made in build wake (Awake, OnEnable) only once build has set their fields, as in a loaded scene.
        /// </summary>
        public static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in scene.ToList())
            {
                g.Refresh();
            }
        }

        public static void Set(object target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate, triggers, Update, coroutine steps and OnGUI.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && b.gameObject.live)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Each("FixedUpdate");
            Triggers();
            Each("Update");
            foreach (MonoBehaviour b in Live())
            {
                b.Step();
            }
            // OnGUI runs once per frame here, while Unity calls it for every GUI event, at least
            // once for layout and once for repaint.
            Each("OnGUI");
            Input.EndFrame();
            GUILayout.clicked = null;
        }

        internal static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, ALL);
                if (f != null)
                {
                    return f;
                }
            }
            throw new MissingFieldException(type.Name, name);
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m;
            if (!functions.TryGetValue((b.GetType(), name), out m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, ALL);
                }
                functions[(b.GetType(), name)] = m;
            }
            if (m != null)
            {
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        private static List<MonoBehaviour> Live()
        {
            return scene.Where(g => g.live).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        private static void Each(string function)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.gameObject.live)
                {
                    Call(b, function);
                }
            }
        }

        /// <summary>
        /// Calls OnTriggerEnter on both sides of each pair of colliders that began to overlap.
        /// </summary>
        private static void Triggers()
        {
            List<Collider> cs = scene.Where(g => g.live).SelectMany(g => g.components).OfType<Collider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
            {
                for (int j = i + 1; j < cs.Count; j++)
                {
                    // Two colliders count as overlapping when their positions are nearer than the
                    // sum of their reaches, so only spheres touch and a plain Collider reaches
                    // zero; there is no isTrigger flag, Rigidbody requirement, OnTriggerStay or
                    // OnTriggerExit, all of which Unity has.
                    if (Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].Reach + cs[j].Reach)
                    {
                        now.Add((cs[i], cs[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Except(touching).ToList())
            {
                Enter(a, b);
                Enter(b, a);
            }
            touching = now;
        }

        private static void Enter(Collider c, Collider other)
        {
            foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (c.gameObject.live && other.gameObject.live)
                {
                    Call(b, "OnTriggerEnter", other);
                }
            }
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; a component passed in makes the cast give null
            // and the call throw, while Unity also copies a component's object and returns the
            // copy's matching component.
            return (T)(Object)(original as GameObject).Clone();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.scene.Where(g => g.live).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        private bool inScene;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components) : this(name, components, true)
        {
        }

        internal GameObject(string name, Type[] types, bool inScene)
        {
            this.name = name;
            activeSelf = true;
            transform = (Transform)Activator.CreateInstance(types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            transform.gameObject = this;
            components.Add(transform);
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
            if (inScene)
            {
                Show();
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (live && c is MonoBehaviour)
            {
                Wake((MonoBehaviour)c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        private void Show()
        {
            inScene = true;
            Engine.scene.Add(this);
            Refresh();
        }

        /// <summary>
        /// Follows a change of active in hierarchy: Awake once and OnEnable, or OnDisable, then the children.
        /// </summary>
        internal void Refresh()
        {
            bool now = inScene && !Engine.loading && activeInHierarchy;
            if (now == live)
            {
                return;
            }
            live = now;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (live != now)
                {
                    return;
                }
                if (now)
                {
                    Wake(b);
                }
                else
                {
                    Engine.Call(b, "OnDisable");
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Refresh();
            }
        }

        private void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Engine.Call(b, "Awake");
            }
            if (live)
            {
                Engine.Call(b, "OnEnable");
            }
        }

        /// <summary>
        /// A live copy: each component with its serialized fields (public or [SerializeField]).
        /// </summary>
        internal GameObject Clone()
        {
            GameObject g = new GameObject(name + "(Clone)", new Type[0], false) { tag = tag, activeSelf = activeSelf };
            foreach (Component c in components)
            {
                // Field values are copied as they are, so a reference to another object or
                // component of the original still points at the original, and children are not
                // copied; Unity copies the whole hierarchy and remaps such references to the copy.
                Component copy = c is Transform ? g.transform : g.AddComponent(c.GetType());
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            f.SetValue(copy, f.GetValue(c));
                        }
                    }
                }
            }
            g.Show();
            return g;
        }

        /// <summary>
        /// A prefab file: its tag, and each component by type name with its serialized field values.
        /// </summary>
        internal static GameObject Parse(string name, string text)
        {
            GameObject g = new GameObject(name, new Type[0], false);
            foreach (JsonProperty p in JsonDocument.Parse(text).RootElement.EnumerateObject())
            {
                if (p.Name == "tag")
                {
                    g.tag = p.Value.GetString();
                    continue;
                }
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(p.Name) ?? a.GetType("UnityEngine." + p.Name)).First(t => t != null);
                Component c = g.AddComponent(type);
                foreach (JsonProperty f in p.Value.EnumerateObject())
                {
                    FieldInfo info = Engine.Field(type, f.Name);
                    info.SetValue(c, f.Value.Deserialize(info.FieldType, Engine.json));
                }
            }
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        private List<IEnumerator> routines = new List<IEnumerator>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add(routine);
            }
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal void Step()
        {
            foreach (IEnumerator r in routines.ToList())
            {
                // Each routine moves one step per frame whatever it yielded, so a wait object such
                // as WaitForSeconds lasts one frame here, unlike in Unity.
                if (routines.Contains(r) && gameObject.live && !r.MoveNext())
                {
                    routines.Remove(r);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                // A null parent throws here, while Unity takes null as moving the transform back
                // to the root.
                value.children.Add(this);
                gameObject.Refresh();
            }
        }

        public Vector3 position
        {
            // Position only adds the parents' local positions, leaving out their rotation and
            // scale, which Unity applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        internal float Scale
        {
            get { return localScale.x * (parent == null ? 1 : parent.Scale); }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Collider : Component
    {
        internal virtual float Reach
        {
            get { return 0; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Reach
        {
            get { return radius * transform.Scale; }
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only a flag here: no sound plays and isPlaying stays true until Pause, while in
            // Unity it turns false when the clip ends.
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Material : Object
    {
        private Dictionary<string, object> values = new Dictionary<string, object>();

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            values[name] = value;
        }

        public Color GetColor(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? (Color)v : default(Color);
        }

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }

        public float GetFloat(string name)
        {
            object v;
            return values.TryGetValue(name, out v) ? (float)v : 0;
        }

        public void SetVector(string name, Vector4 value)
        {
            values[name] = value;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset from path.json or a prefab from path.prefab under Resources/ beside the binaries; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            bool prefab = typeof(T) == typeof(GameObject);
            // Only a .json file is read as a TextAsset here; Unity also loads .txt, .bytes and
            // other text asset files.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + (prefab ? ".prefab" : ".json"));
            if (!File.Exists(file))
            {
                return null;
            }
            string text = File.ReadAllText(file);
            return (T)(prefab ? GameObject.Parse(Path.GetFileName(path), text) : (Object)new TextAsset { text = text });
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // System.Text.Json here also fills public properties, while Unity's JsonUtility fills
            // only serializable fields.
            return JsonSerializer.Deserialize<T>(json, Engine.json);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public Vector2 normalized
        {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector2(); }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3(); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static implicit operator Vector4(Vector3 v)
        {
            return new Vector4 { x = v.x, y = v.y, z = v.z };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            // Math.Clamp throws when min is above max, which Unity's Mathf.Clamp does not.
            return Math.Clamp(value, min, max);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame is one fixed step.
        /// </summary>
        public static float deltaTime
        {
            // Fixed 0.02 here, whatever time passes, while Unity measures the time of each frame;
            // FixedUpdate too runs exactly once per frame here, not as often as elapsed time
            // demands.
            get { return fixedDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }
    }

    public static class Screen
    {
        public static int width = 1600;
        public static int height = 900;
    }

    public enum KeyCode
    {
        J = 106
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>
    /// The host sets the state; Down and Up answer true only in the frame after the change.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        private static bool mouse;
        private static HashSet<object> down = new HashSet<object>();
        private static HashSet<object> up = new HashSet<object>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetMouseButton(int button)
        {
            // The button argument is ignored: every button reads the single state SetMouse keeps,
            // while Unity tracks each button on its own.
            return mouse;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up.Contains(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static void SetMouse(bool pressed, Vector3 position)
        {
            if (pressed != mouse)
            {
                (pressed ? down : up).Add(0);
            }
            mouse = pressed;
            mousePosition = position;
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            (pressed ? down : up).Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        /// <summary>
        /// The label the host clicked; the first Button drawn with it answers true.
        /// </summary>
        public static string clicked;

        public static GUILayoutOption Width(float width)
        {
            // Layout options are ignored here; Unity's GUILayout.Width and Height give options
            // that fix the size.
            return null;
        }

        public static GUILayoutOption Height(float height)
        {
            return null;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            if (text != clicked)
            {
                return false;
            }
            clicked = null;
            return true;
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Only Chinese or English here, taken from the process's UI culture; Unity reports the
        /// device's language among many more values.
        /// </summary>
        public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so values are lost when the process ends, while Unity saves them to
        /// disk.
        /// </summary>
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            content.anchoredPosition = position;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
