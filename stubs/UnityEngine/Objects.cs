// Stand-in for Unity's scene objects, assets and services (not Unity's code): only the members that
// src/ calls, working as shared/DESIGN.md says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // No native memory is held here, so there is nothing to free.
        public static void Destroy(Object obj) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Collider2D : Component { }
    public class PolygonCollider2D : Collider2D { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        // Pixels are blank, as no renderer is rebuilt; a cut keeps the name of the sheet it came from.
        static readonly ConditionalWeakTable<Color[], string> cutFrom = new ConditionalWeakTable<Color[], string>();

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Color[] GetPixels(int x, int y, int w, int h)
        {
            Color[] pixels = new Color[Math.Max(0, w * h)];
            cutFrom.AddOrUpdate(pixels, name);
            return pixels;
        }

        public void SetPixels(Color[] pixels)
        {
            string source;
            if (cutFrom.TryGetValue(pixels, out source)) name = source;
        }

        /// <summary>
        /// Apply does nothing in this stub, unlike Unity, which uploads the texture's pixels to the
        /// graphics card.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        // Sprites are 100 pixels a unit.
        public Bounds bounds { get { return new Bounds { size = new Vector3(texture.width / 100f, texture.height / 100f, 0) }; } }
    }

    public class Font : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        static string root;

        // The Resources/ folder of the repository, found upward from the program, or RESOURCES.
        static string Root()
        {
            if (root != null) return root;
            root = Environment.GetEnvironmentVariable("RESOURCES");
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); root == null && d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) root = Path.Combine(d.FullName, "Resources");
            return root ?? "Resources";
        }

        static Texture2D LoadTexture(string path)
        {
            Texture2D t;
            if (textures.TryGetValue(path, out t)) return t;
            string file = Path.Combine(Root(), path + ".png");
            if (File.Exists(file))
            {
                byte[] head = new byte[24];
                using (FileStream f = File.OpenRead(file)) f.ReadExactly(head, 0, 24);
                // A PNG's IHDR holds width and height, big-endian, at bytes 16 and 20.
                t = new Texture2D(head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19],
                    head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]) { name = path };
            }
            textures[path] = t;
            return t;
        }

        static Sprite LoadSprite(string path)
        {
            Sprite s;
            if (sprites.TryGetValue(path, out s)) return s;
            Texture2D t = LoadTexture(path);
            s = t == null ? null : new Sprite { texture = t, name = Path.GetFileName(path) };
            sprites[path] = s;
            return s;
        }

        public static Object Load(string path) { return LoadTexture(path); }

        public static Object Load(string path, Type type) { return type == typeof(Sprite) ? LoadSprite(path) : Load(path); }

        public static T Load<T>(string path) where T : Object
        {
            return (typeof(T) == typeof(Sprite) ? (Object)LoadSprite(path) : LoadTexture(path)) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root(), path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.png")
                .Select(f => Path.GetFileNameWithoutExtension(f))
                .OrderBy(n => int.Parse(new string(n.Where(char.IsDigit).ToArray()).PadLeft(1, '0')))
                .Select(n => Load<T>(path + "/" + n)).ToArray();
        }
    }

    public class Camera
    {
        /// <summary>
        /// Camera.main is a fixed field here, unlike Unity, where it is a property that looks up
        /// the enabled camera tagged MainCamera and can be null.
        /// </summary>
        public static Camera main = new Camera();
        public float orthographicSize = 5;

        // Orthographic, looking at the origin: the origin is the screen's centre (y up, as Unity's
        // screen points are).
        internal float pixelsPerUnit { get { return Screen.height / (orthographicSize * 2); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3(Screen.width / 2f + p.x * pixelsPerUnit, Screen.height / 2f + p.y * pixelsPerUnit, p.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 600 by 1024 in this stub, unlike Unity, where it follows the
        /// actual window or display.
        /// </summary>
        public static int width { get { return 600; } }
        public static int height { get { return 1024; } }
    }

    public static class Time
    {
        public static float timeSinceLevelLoad;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// OpenURL only prints the URL to Engine.Out here, unlike Unity, which hands it to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine("open URL " + url); }
        /// <summary>
        /// Quit only sets a flag here, unlike Unity, which closes a built player.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The identifier comes from DEVICE_ID or the machine name here, unlike Unity, which
        /// reports an identifier of the device itself.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get { return Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-" + Environment.MachineName; }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal object waitingFor;
        internal int sinceFrame;
        internal float until;
        internal bool done;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
    }
}
