// Stand-in for the Unity engine, holding only what this project calls: the frame loop and the engine's statics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The engine's own part, for the start and the tests: runs the frames of the scene.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> destroying = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeSelf);
        static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // One frame, in Unity's order: Start, contacts, Update; then input is cleared and destroyed objects leave.
        public static void Update(float seconds)
        {
            Time.frame = seconds;
            foreach (MonoBehaviour m in Scripts().Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            List<CircleCollider2D> colliders = Active().Select(g => g.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Any two overlapping circle colliders make contact with no Rigidbody2D,
                    // unlike Unity, which needs one on at least one side.
                    if (Mathf.Sqrt(d.x * d.x + d.y * d.y) >= Radius(a) + Radius(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Contact(a, b, trigger);
                    Contact(b, a, trigger);
                }
            touching = now;
            foreach (MonoBehaviour m in Scripts().Where(m => m.started))
                Call(m, "Update");
            Input.keys.Clear();
            Input.click = null;
            foreach (GameObject g in destroying)
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            destroying.Clear();
        }

        public static void Clear()
        {
            objects.Clear();
            touching.Clear();
        }

        static float Radius(CircleCollider2D c) => c.radius * Math.Max(Math.Abs(c.transform.localScale.x), Math.Abs(c.transform.localScale.y));

        static void Contact(Collider2D self, Collider2D other, bool trigger)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>())
                if (trigger) Call(m, "OnTriggerEnter2D", other);
                else Call(m, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }

        // A script's exception is printed and the frame goes on, as in Unity.
        static void Call(MonoBehaviour m, string method, params object[] args)
        {
            try
            {
                m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        internal static float frame;
        public static float timeScale = 1;
        public static float deltaTime => frame * timeScale;
    }

    /// <summary>
    /// Only B exists, unlike Unity's KeyCode, which names every key.
    /// </summary>
    public enum KeyCode { B }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Vector3? click;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only button 0 is ever down here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && click != null;

        // Held for the next frame.
        public static void Press(KeyCode key) => keys.Add(key);
        public static void Click(Vector3 screenPoint) => click = mousePosition = screenPoint;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, unlike Unity, where Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>
        /// Only records the number, unlike Unity, which loads the scene; Scenes.Frame does the
        /// loading.
        /// </summary>
        public static void LoadLevel(int level) => loadedLevel = level;
    }

    // Kept in a text file of key=value lines, so that values outlive the program.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().GetValueOrDefault(key);
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        // One asset for each file in Resources/<path> beside the program, named after the file, in name order.
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            return files.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}
