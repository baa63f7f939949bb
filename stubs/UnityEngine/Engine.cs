// A plain stand-in for the Unity engine: its object model (Object, GameObject, Component,
// MonoBehaviour, Transform), its frame loop and the static services that the scripts call.
// Engine is the host's side: it runs frames, keeps the scene and the prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static List<Timer> timers = new List<Timer>();
        static double time;

        class Timer
        {
            public double due;
            public MonoBehaviour owner;
            public Action act;
        }

        public static void Clear()
        {
            objects.Clear();
            prefabs.Clear();
            timers.Clear();
            time = 0;
            Input.Clear();
            SceneManagement.SceneManager.requested = null;
        }

        // Registers a prefab for Resources.Load and takes it out of the scene.
        public static void Prefab(string path, GameObject prefab)
        {
            objects.Remove(prefab);
            prefabs[path] = prefab;
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            Input.NextFrame();
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
            foreach (MonoBehaviour b in live)
                if (!b.started && objects.Contains(b.gameObject))
                {
                    b.started = true;
                    // Awake is never called here, unlike Unity, which calls it on each new object
                    // before its Start.
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in live)
                if (b.enabled && objects.Contains(b.gameObject)) Call(b, "Update", null);
            for (Timer due; (due = timers.Find(t => t.due <= time)) != null; )
            {
                timers.Remove(due);
                if (due.owner == null || objects.Contains(due.owner.gameObject)) due.act();
            }
        }

        internal static void Later(float seconds, MonoBehaviour owner, Action act)
        {
            timers.Add(new Timer { due = time + seconds, owner = owner, act = act });
        }

        internal static void Call(object target, string method, object arg)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
        }

        internal static void Remove(GameObject go)
        {
            objects.Remove(go);
            go.transform.parent = null;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Removes the object and its children at once and accepts only a GameObject, unlike Unity,
        /// which waits until the end of the frame and can also remove a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Remove((GameObject)obj);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Later(t, null, () => Engine.Remove((GameObject)obj));
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which keeps the object when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // A copy of a prefab in the scene; fields that pointed at the prefab's own parts point at the copy's.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Accepts only a GameObject and calls no Awake on the copy, unlike Unity, which can
            // also copy a component together with its object.
            GameObject source = (GameObject)(Object)original;
            GameObject copy = (GameObject)source.MemberwiseClone();
            copy.name = source.name + "(Clone)";
            copy.components = new List<Component>();
            Dictionary<Object, Object> map = new Dictionary<Object, Object> { { source, copy } };
            foreach (Component c in source.components)
            {
                Component k = (Component)c.MemberwiseClone();
                k.name = copy.name;
                map[c] = k;
                copy.components.Add(k);
            }
            foreach (Object o in map.Values)
                for (Type t = o.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object v = f.GetValue(o) as Object;
                        if (v != null && map.ContainsKey(v)) f.SetValue(o, map[v]);
                    }
            // The copy gets no children, unlike Unity, which copies the whole hierarchy.
            copy.transform.children = new List<Transform>();
            Engine.objects.Add(copy);
            return (T)(Object)copy;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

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
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public Component[] GetComponents()
        {
            return components.ToArray();
        }

        /// <summary>
        /// A method that no script has is skipped without a word, unlike Unity, which by default
        /// logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, this, () => Engine.Call(this, methodName, null));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentT;

        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        // No rotation is kept, so both spaces move alike.
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            GameObject prefab;
            Engine.prefabs.TryGetValue(path, out prefab);
            return prefab;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        A, B, D, J, K, M, N, Q, R, Tab
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> next = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key) || down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        // Host side: a press is down for the next frame; a held key stays down until released.
        public static void Press(KeyCode key)
        {
            next.Add(key);
        }

        public static void Hold(KeyCode key)
        {
            held.Add(key);
            next.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }

        internal static void NextFrame()
        {
            down = next;
            next = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            next.Clear();
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return rng.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)rng.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
