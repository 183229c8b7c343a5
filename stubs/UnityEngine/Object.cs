// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// RectTransform, MonoBehaviour). The engine itself is not here; Host.cs plays its part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() => id;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a?.Alive(), b?.Alive());
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;
        Object Alive() => destroyed ? null : this;

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Clone(original, parent);
        /// <summary>
        /// Casts to GameObject, so passing a component throws here, unlike Unity, where Destroy
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Host.Destroy((GameObject)obj);
        /// <summary>
        /// Also casts to GameObject, so a component throws here, while Unity accepts a component
        /// and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) =>
            Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to an
            // object made with new.
            transform = (Transform)Host.Add(this, typeof(RectTransform));
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Host.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)Host.Add(this, typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method on every MonoBehaviour here, the value converted to its parameter.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                var method = Host.Method(behaviour.GetType(), methodName);
                if (method == null) continue;
                received = true;
                var parameters = method.GetParameters();
                var type = parameters.Length == 0 ? null : parameters[0].ParameterType;
                Host.Call(behaviour, method, type == null ? null
                    : new[] { value is IConvertible && type.IsPrimitive ? Convert.ChangeType(value, type) : value });
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        /// <summary>Depth first over this object and its children, active ones only.</summary>
        public T GetComponentInChildren<T>() => Host.Tree(go).Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>())
            .FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field that does not follow the parent, unlike Unity, where a child's world
        /// position moves with its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => go.parent?.transform;
            set => SetParent(value);
        }

        public int childCount => go.children.Count;
        public Transform GetChild(int index) => go.children[index].transform;

        public void SetParent(Transform newParent)
        {
            bool was = go.activeInHierarchy;
            go.parent?.children.Remove(go);
            go.parent = newParent?.go;
            go.parent?.children.Add(go);
            Host.Changed(go, was);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);
    }
}
