// Stand-in for the Unity player (UnityEngine.dll): the frame loop with its messages by reflection,
// plain box physics, scenes that the host builds, Instantiate and Destroy, time, input, the device's
// Application, PlayerPrefs (a file under persistentDataPath) and SceneManager. What reaches the device
// or a service is printed as one line and kept in Engine.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        public static readonly List<string> Log = new List<string>();
        public static bool quit;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool building;
        internal static Scene scene;
        internal static string pendingScene;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Print(string line) {
            Log.Add(line);
            Console.WriteLine(line);
        }

        public static void Reset(string dataPath) {
            roots.Clear();
            scenes.Clear();
            doomed.Clear();
            touching.Clear();
            Log.Clear();
            pendingScene = null;
            quit = false;
            Time.timeScale = 1f;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Loads the first scene, as the player does when the app starts.
        public static void Start(string name) => Load(name, false);

        // A frame; the user's input, when there is some, is taken after physics, before Update.
        public static void Frame(Action input = null) {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && Live(b))) {
                b.started = true;
                b.Send("Start");
            }
            if (Time.timeScale > 0f) {
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started && Live(b))) b.Send("FixedUpdate");
                Physics();
            }
            input?.Invoke();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started && Live(b))) b.Send("Update");
            Input.Next();
            doomed.ForEach(Kill);
            doomed.Clear();
            if (pendingScene != null) {
                string name = pendingScene;
                pendingScene = null;
                Load(name, true);
            }
        }

        public static void SendAll(string message, params object[] args) {
            foreach (MonoBehaviour b in Behaviours()) b.Send(message, args);
        }

        internal static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(r => r.Tree());

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        static bool Live(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Load(string name, bool announce) {
            roots.Where(r => !r.keep).ToList().ForEach(Kill);
            int index = scenes.FindIndex(s => s.name == name);
            scene = new Scene(name, index);
            building = true;
            scenes[index].build();
            building = false;
            foreach (GameObject g in Objects().Where(g => g.activeInHierarchy && !g.woken).ToList()) g.Wake();
            if (announce) SendAll("OnLevelWasLoaded", index);
        }

        // A prefab: an object tree kept out of the scene, to be instantiated.
        public static GameObject Prefab(string name, params Type[] components) {
            GameObject g = new GameObject(name, components);
            roots.Remove(g);
            return g;
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Copy(original, map);
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) {
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (!building) clone.Tree().Where(g => g.activeInHierarchy).ToList().ForEach(g => g.Wake());
            return clone;
        }

        static GameObject Copy(GameObject o, Dictionary<object, object> map) {
            GameObject g = new GameObject(o.name, o.transform.GetType()) { tag = o.tag, activeSelf = o.activeSelf };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.localScale = o.transform.localScale;
            foreach (Component c in o.components.Where(c => !(c is Transform))) map[c] = g.AddComponent(c.GetType());
            foreach (Transform child in o.transform.children) Copy(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        // Points a copied reference into the clone, as Instantiate does.
        static object Map(object v, Dictionary<object, object> map) {
            if (v is Object && map.TryGetValue(v, out object m)) return m;
            if (v is UnityEvent e) return e.Copy(x => Map(x, map));
            if (!(v is Array a)) return v;
            Array c = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) c.SetValue(Map(a.GetValue(i), map), i);
            return c;
        }

        internal static void Destroy(Object o) {
            if (o) doomed.Add(o);
        }

        static void Kill(Object o) {
            if (o is Component c) {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            } else if (o is GameObject g && !g.destroyed) {
                if (g.transform.parent is null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
                foreach (GameObject x in g.Tree()) {
                    x.destroyed = true;
                    x.components.ForEach(k => k.destroyed = true);
                }
            }
        }

        // Velocities move the bodies (no gravity); a pair of boxes that starts to overlap, one of them on a
        // Rigidbody, gets OnTriggerEnter (either is a trigger) or OnCollisionEnter.
        static void Physics() {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) {
                rb.transform.position += rb.velocity * Time.deltaTime;
                rb.transform.rotation = Quaternion.Euler(rb.transform.rotation.eulerAngles + rb.angularVelocity * (Mathf.Rad2Deg * Time.deltaTime));
            }
            Collider[] cs = Object.FindObjectsOfType<Collider>();
            touching.RemoveWhere(p => !p.Item1 || !p.Item2);
            for (int i = 0; i < cs.Length; i++) {
                for (int j = i + 1; j < cs.Length; j++) {
                    Collider a = cs[i], b = cs[j];
                    (Collider, Collider) pair = a.id < b.id ? (a, b) : (b, a);
                    if ((a.Body() == null && b.Body() == null) || !a.Overlaps(b)) {
                        touching.Remove(pair);
                    } else if (!touching.Add(pair)) {
                        continue;
                    } else if (a.isTrigger || b.isTrigger) {
                        a.gameObject.SendAll("OnTriggerEnter", b);
                        b.gameObject.SendAll("OnTriggerEnter", a);
                    } else {
                        a.gameObject.SendAll("OnCollisionEnter", new Collision(b));
                        b.gameObject.SendAll("OnCollisionEnter", new Collision(a));
                    }
                }
            }
        }

        internal static MethodInfo Method(Type type, string name) {
            if (!methods.TryGetValue((type, name), out MethodInfo m)) {
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        // Calls a script's method; what it throws is logged and the frame goes on, as in Unity.
        internal static void Call(object target, MethodInfo m, object[] args) {
            try {
                m.Invoke(target, args);
            } catch (TargetInvocationException e) {
                Print("error: " + e.InnerException);
            }
        }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { Escape, LeftArrow, RightArrow }

    public static class Input {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        // The key goes down in this frame and up in the next.
        public static void Press(KeyCode key) => down.Add(key);

        internal static void Next() {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
        }
    }

    public enum SystemLanguage { English, Polish, German, Russian, Chinese, ChineseSimplified, ChineseTraditional, Korean, Japanese, Spanish, French, Italian }

    public static class Application {
        public static bool isEditor => false;
        public static string persistentDataPath = "";
        public static string bundleIdentifier = "com.carsnake";
        public static SystemLanguage systemLanguage =
            Enum.TryParse(CultureInfo.CurrentUICulture.Parent.EnglishName, out SystemLanguage l) ? l : SystemLanguage.English;
        public static int targetFrameRate;
        public static void OpenURL(string url) => Engine.Print("URL opened: " + url);
        public static void CaptureScreenshot(string filename) { }
        public static void Quit() {
            Engine.Print("app quit");
            Engine.quit = true;
        }
    }

    public static class Screen {
        public static int width = 1080;
    }

    public static class Debug {
        public static void Log(object message) => Console.Error.WriteLine("log: " + message);
    }

    public static class PlayerPrefs {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        internal static void Load() {
            prefs = System.IO.File.Exists(File)
                ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)).ToDictionary(p => p[0], p => p[1] == "i" ? int.Parse(p[2]) : (object)p[2])
                : new Dictionary<string, object>();
        }

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
        public static void Save() {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
        public int buildIndex;
        public Scene(string name, int buildIndex) {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager {
        public static Scene GetActiveScene() => Engine.scene;
        public static void LoadScene(string name) => Engine.pendingScene = name;
    }
}
