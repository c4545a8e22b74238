// Stand-in for Unity's player loop (not Unity's code), as shared/DESIGN.md says: simulated time,
// the order of a frame, coroutines, the mouse over sprites, the commands that drive input, and
// the screen listing of what the last frame drew.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30;
        public static TextWriter Out = Console.Out;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Task> requests = new List<Task>();
        internal static bool quit;
        static int frame;
        static List<string> screen = new List<string>();
        // Each script type's Start, Update, OnGUI and OnMouseOver, looked up once.
        static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();

        public static bool Quitting { get { return quit; } }

        // A new, empty scene at time 0.
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            requests.Clear();
            quit = false;
            frame = 0;
            screen = new List<string>();
            Time.timeSinceLevelLoad = 0;
            Input.mousePosition = new Vector3(-100, -100, 0);
            GUI.ResetFocus();
        }

        public static void Frame()
        {
            // A frame does not begin while a request is in flight (bounded real wait).
            Task.WaitAll(requests.ToArray(), TimeSpan.FromSeconds(15));
            requests.RemoveAll(r => r.IsCompleted);
            frame++;
            Time.timeSinceLevelLoad += FrameTime;

            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Call(b, "Start");
                }

            GameObject over = UnderMouse();
            if (over != null)
                foreach (MonoBehaviour b in over.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnMouseOver");

            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");

            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && Due(c)) Step(c);
            coroutines.RemoveAll(c => c.done);

            GUI.BeginFrame();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
            GUI.EndFrame();
            screen = Sprites().Concat(GUI.drawn).ToList();

            Input.down = Input.up = false;
            Input.keyUp = null;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).ToList();
        }

        // An exception ends only the call that threw it, as in Unity.
        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m;
            if (!callbacks.TryGetValue((b.GetType(), method), out m))
                callbacks[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            string where = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
            Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + where);
        }

        static bool Due(Coroutine c)
        {
            if (c.sinceFrame >= frame) return false;
            if (c.waitingFor is WaitForSeconds) return Time.timeSinceLevelLoad >= c.until;
            if (c.waitingFor is WWW) return ((WWW)c.waitingFor).isDone;
            return true;
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.waitingFor = c.routine.Current;
                c.sinceFrame = frame;
                WaitForSeconds w = c.waitingFor as WaitForSeconds;
                if (w != null) c.until = Time.timeSinceLevelLoad + w.seconds;
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
            }
        }

        // One world unit is 102.4 pixels; the origin is the screen's centre.
        static Rect ScreenRect(GameObject o, Sprite s)
        {
            float unit = Camera.main.pixelsPerUnit;
            float w = Math.Abs(s.bounds.size.x * o.transform.localScale.x) * unit;
            float h = Math.Abs(s.bounds.size.y * o.transform.localScale.y) * unit;
            // Unity's screen points have y up; the listing's have it down.
            Vector3 c = Camera.main.WorldToScreenPoint(o.transform.position);
            return new Rect(c.x - w / 2, Screen.height - c.y - h / 2, w, h);
        }

        static IEnumerable<GameObject> Drawn()
        {
            Rect view = new Rect(0, 0, Screen.width, Screen.height);
            return objects.Where(o =>
            {
                SpriteRenderer r = o.GetComponent<SpriteRenderer>();
                if (r == null || !r.enabled || r.sprite == null) return false;
                Rect s = ScreenRect(o, r.sprite);
                return s.x < view.width && s.x + s.width > 0 && s.y < view.height && s.y + s.height > 0;
            }).OrderByDescending(o => o.transform.position.z);
        }

        static IEnumerable<string> Sprites()
        {
            return Drawn().Select(o =>
            {
                Sprite s = o.GetComponent<SpriteRenderer>().sprite;
                Rect r = ScreenRect(o, s);
                return string.Format("sprite {0:0} {1:0} {2:0} {3:0} {4} {5}", r.x, r.y, r.width, r.height, o.name, s.name);
            });
        }

        // The nearest drawn object with a collider whose sprite holds the mouse.
        static GameObject UnderMouse()
        {
            Vector2 m = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            return Drawn().Where(o => o.GetComponent<Collider2D>() != null
                && ScreenRect(o, o.GetComponent<SpriteRenderer>().sprite).Contains(m)).LastOrDefault();
        }

        // The commands. X and Y have their origin at the top left.
        // A click: the press frame, the release frame, then one second, so that a next click is
        // not a double click.
        public static void Click(float x, float y)
        {
            Press(x, y);
            Release();
            Wait(1);
        }

        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
            Input.down = Input.held = true;
            Frame();
        }

        public static void Release()
        {
            Input.held = false;
            Input.up = true;
            Frame();
        }

        public static void TypeText(string text)
        {
            GUI.typed = text;
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.keyUp = key;
            Frame();
        }

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - FrameTime / 2 && !quit; t += FrameTime) Frame();
        }

        public static string Listing()
        {
            return string.Join(Environment.NewLine, screen);
        }
    }
}
