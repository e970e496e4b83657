// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: only the members that the game's scripts,
// the example host and the tests call. A level is the list of GameObjects that the host's scene builder makes,
// and Engine.Frame runs one frame of it at a fixed step. What a player would see or hear happen
// (a sound played, a level loaded, an address opened) is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // `if (obj)` asks whether the object is there
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null;
        }

        // copies the GameObject that holds original into the level, at position and rotation
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var from = ((Component)original).gameObject;
            var copy = new GameObject(from.name + "(Clone)");
            copy.layer = from.layer;
            foreach (var component in from.components.Skip(1))
            {
                copy.Add((Component)component.MemberwiseClone());
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy.components[from.components.IndexOf((Component)original)];
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        public int layer;
        public string tag;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Add(component);
            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        // by the type's name, as in GetComponent("car")
        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(component => component.GetType().Name == type);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(obj => obj.name == name);
        }

        // calls the method by that name on every script of this object that has it
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, new object[0]);
        }

        internal void SendMessage(string methodName, object[] args)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(methodName, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, options);
        }
    }

    // A child's place follows its parent's; the stand-in does not carry a parent's rotation to its children,
    // and Translate moves in world space (no object that the scripts move is rotated).
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        // calls the script's method by that name, where it has one
        internal void Call(string methodName, object[] args)
        {
            GetType().GetMethod(methodName)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // runs the coroutine to its first yield now, then a step each frame
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        public Bounds bounds { get { return new Bounds { size = sprite == null ? Vector3.zero : sprite.size }; } }
    }

    // Art is blank: a sprite is a name and a size.
    public class Sprite : Object
    {
        public Vector3 size;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            size = new Vector3(width, height, 0);
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;

        public void Play()
        {
            Console.WriteLine("sound " + name + ", volume " + volume);
        }
    }

    // An orthographic camera over a screen of pixelHeight pixels and aspect times as wide.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 1.5f;
        public int pixelHeight = 480;

        public int pixelWidth { get { return (int)(aspect * pixelHeight); } }

        public static Camera main
        {
            get { return Engine.objects.FirstOrDefault(obj => obj.tag == "MainCamera")?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var at = transform.position;
            return new Vector3(at.x + (position.x * 2 / pixelWidth - 1) * aspect * orthographicSize, at.y + (position.y * 2 / pixelHeight - 1) * orthographicSize, at.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var at = transform.position;
            return new Vector3(((position.x - at.x) / (aspect * orthographicSize) + 1) * pixelWidth / 2, ((position.y - at.y) / orthographicSize + 1) * pixelHeight / 2, position.z - at.z);
        }
    }

    // A box of size around its object's place; rotation is not taken into account.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point, Vector2 margin)
        {
            var at = transform.position;
            return Mathf.Abs(point.x - at.x) < (size.x + margin.x) / 2 && Mathf.Abs(point.y - at.y) < (size.y + margin.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The scripts cast along z, so what the ray hits is the box on the layers asked for that holds the origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D { collider = Engine.Boxes().FirstOrDefault(box => (layerMask & 1 << box.gameObject.layer) != 0 && box.Holds(origin, Vector2.zero)) };
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return layerName == "UI" ? 5 : -1;
        }
    }

    public static class Time
    {
        public static readonly float deltaTime = 1f / 60;
    }

    // Kept while the program runs.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out var value) && value is int found ? found : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return prefs.TryGetValue(key, out var value) && value is float found ? found : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // What the host sets before the frame it runs: the keys and the mouse button held, the touches and the tilt.
    public static class Input
    {
        public static readonly List<KeyCode> keys = new List<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool mouseHeld;
        internal static bool mouseHeldBefore;
        public static Vector3 mousePosition;
        public static Vector3 acceleration;

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axisName != "Vertical" ? 0 : (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
        }

        public static bool GetButton(string buttonName)
        {
            return buttonName == "Fire1" && mouseHeld;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return GetButton(buttonName) && !mouseHeldBefore;
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonName == "Fire1" && !mouseHeld && mouseHeldBefore;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;
        internal static string levelToLoad;

        // the level is swapped at the end of the frame
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    // The player's part: the loaded level, its frame and its trigger contacts.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // makes the objects of the level by that name; the host registers it
        public static Action<string> sceneBuilder;
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(string level)
        {
            Application.levelToLoad = null;
            objects.Clear();
            touching.Clear();
            Application.loadedLevelName = level;
            sceneBuilder(level);
            Console.WriteLine("level " + level + " loaded");
            StartNew();
        }

        public static void Frame()
        {
            StartNew();
            Send("Update", script => true);
            Contacts();
            Send("LateUpdate", script => true);
            foreach (var script in Scripts())
            {
                script.coroutines.RemoveAll(routine => !routine.MoveNext());
            }
            Input.mouseHeldBefore = Input.mouseHeld;
            if (Application.levelToLoad != null)
            {
                Load(Application.levelToLoad);
            }
        }

        internal static IEnumerable<Collider2D> Boxes()
        {
            return objects.SelectMany(obj => obj.components.OfType<Collider2D>()).ToList();
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
        }

        // each new script's Start, once before its first Update
        private static void StartNew()
        {
            Send("Start", script => !script.started && (script.started = true));
        }

        private static void Send(string methodName, Func<MonoBehaviour, bool> which)
        {
            foreach (var script in Scripts().Where(which).ToList())
            {
                script.Call(methodName, new object[0]);
            }
        }

        // when two boxes on one layer begin to overlap, each one's object is told of the other
        private static void Contacts()
        {
            var boxes = Boxes();
            foreach (var box in boxes)
            {
                foreach (var other in boxes.Where(other => other != box && other.gameObject.layer == box.gameObject.layer))
                {
                    if (!box.Holds(other.transform.position, other.size))
                    {
                        touching.Remove((box, other));
                    }
                    else if (touching.Add((box, other)))
                    {
                        box.gameObject.SendMessage("OnTriggerEnter2D", new object[] { other });
                    }
                }
            }
        }
    }
}
