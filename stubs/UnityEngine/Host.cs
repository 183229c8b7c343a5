// Stand-in for the Unity engine's player loop and its 2D physics step (velocity only), plus the
// host API that the example and the tests use in the engine's place: scenes registered in build
// order, frames stepped on a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Timer> timers = new List<Timer>();
        static bool loading;
        static string pendingScene;
        static int frame;
        static double clock;

        class Timer
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public MethodInfo method;
            public double due;
            public int frame;
        }

        internal static SceneManagement.Scene ActiveScene { get; private set; }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Unloads every object not kept by DontDestroyOnLoad, then builds the scene and wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.parent == null && !g.kept).ToList()) Kill(g);
            int index = scenes.FindIndex(s => s.name == name);
            ActiveScene = new SceneManagement.Scene { name = name, buildIndex = index };
            int first = objects.Count;
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (var g in objects.Skip(first).Where(g => g.parent == null).ToList()) Activate(g);
        }

        internal static void RequestScene(string name) => pendingScene = name;
        internal static string SceneName(int buildIndex) => scenes[buildIndex].name;

        /// <summary>One frame: Start where due, physics, Update, coroutines and invokes, then destroys and a scene load.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            clock += Time.deltaTime;
            var behaviours = Behaviours().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                if (!Running(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            // Physics before the scripts' Update: a Dynamic body moves by its velocity; no gravity, no collisions.
            foreach (var body in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                if (body.bodyType != RigidbodyType2D.Dynamic) continue;
                body.transform.position.x += body.velocity.x * Time.deltaTime;
                body.transform.position.y += body.velocity.y * Time.deltaTime;
            }
            foreach (var b in behaviours.Where(b => b.started && Running(b))) Send(b, "Update");
            foreach (var t in timers.Where(t => t.frame < frame && t.due <= clock + 1e-4).ToList())
            {
                if (!timers.Remove(t)) continue;
                if (t.method != null) Call(t.owner, t.method, null);
                else Advance(t);
            }
            foreach (var g in doomed.ToList()) Kill(g);
            doomed.Clear();
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            LoadScene(scene);
        }

        /// <summary>Runs frames for that many real seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
        }

        /// <summary>Sends OnApplicationPause to every active behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in Behaviours().ToList()) Send(b, "OnApplicationPause", paused);
        }

        /// <summary>Destroys every object, kept ones too, and forgets the scenes, the prefs and the time scale.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.parent == null).ToList()) Kill(g);
            scenes.Clear();
            timers.Clear();
            doomed.Clear();
            pendingScene = null;
            PlayerPrefs.Open(null);
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
        }

        /// <summary>Names the PlayerPrefs file: read now, written by PlayerPrefs.Save.</summary>
        public static void OpenPrefs(string path) => PlayerPrefs.Open(path);

        /// <summary>The live objects, in creation order.</summary>
        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed);

        /// <summary>The first object of that name, active or not.</summary>
        public static GameObject FindAny(string name) => Live().FirstOrDefault(g => g.name == name);

        internal static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.children.ToList().SelectMany(Tree));

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

        static bool Running(MonoBehaviour b) => !b.destroyed && b.go.activeInHierarchy;

        internal static Component Add(GameObject go, Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.go = go;
            go.components.Add(component);
            if (component is MonoBehaviour b && go.activeInHierarchy && !loading) Wake(b);
            return component;
        }

        /// <summary>The object and its descendants that are active themselves, down to the first inactive one.</summary>
        static IEnumerable<GameObject> ActiveTree(GameObject g) =>
            new[] { g }.Concat(g.children.Where(c => c.active).ToList().SelectMany(ActiveTree));

        /// <summary>Awake (once) and OnEnable for each behaviour of an object that is now active in the hierarchy.</summary>
        static void Activate(GameObject root)
        {
            if (loading || !root.activeInHierarchy) return;
            foreach (var g in ActiveTree(root))
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        internal static void Changed(GameObject go, bool wasActive)
        {
            if (loading || wasActive == go.activeInHierarchy) return;
            if (!wasActive)
            {
                Activate(go);
                return;
            }
            foreach (var b in ActiveTree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
            {
                Send(b, "OnDisable");
                timers.RemoveAll(t => t.owner == b && t.routine != null);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (loading) Kill(go);
            else doomed.Add(go);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.children.ToList()) Kill(child);
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            timers.RemoveAll(t => t.owner.go == go);
            go.parent?.children.Remove(go);
            objects.Remove(go);
        }

        /// <summary>Copies the object's whole tree with its components and field values; references inside the tree point at the copies.</summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            var copy = Copy(source, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                    }
                }
            }
            copy.transform.SetParent(parent);
            loading = wasLoading;
            Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1)) map[c] = Add(copy, c.GetType());
            foreach (var child in source.children) Copy(child, map).transform.SetParent(copy.transform);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Advance(new Timer { owner = owner, routine = routine });

        /// <summary>Runs the coroutine to its next yield and schedules it: WaitForSeconds on scaled time, anything else next frame.</summary>
        static void Advance(Timer timer)
        {
            try
            {
                if (!timer.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
                return;
            }
            timer.due = clock + ((timer.routine.Current as WaitForSeconds)?.seconds ?? 0);
            timer.frame = frame;
            timers.Add(timer);
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            var method = Method(owner.GetType(), methodName);
            if (method == null) Debug.Log("Trying to Invoke method: " + methodName + " couldn't be called.");
            else timers.Add(new Timer { owner = owner, method = method, due = clock + time, frame = frame });
        }

        /// <summary>The named method, private ones and those of base classes too.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
                if (method != null) return method;
            }
            return null;
        }

        static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var method = Method(b.GetType(), name);
            if (method != null) Call(b, method, method.GetParameters().Length == 0 ? null : args);
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in the engine.</summary>
        internal static void Call(MonoBehaviour b, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.ToString());
            }
        }
    }
}
