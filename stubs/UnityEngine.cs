// A plain stand-in for the Unity engine, the host that runs MyAdsManager: only the members that
// the project's code, its example and its tests call. It is not Unity and renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // There are no scenes here, so every object already outlives scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        private static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// Runs the routine up to its first yield at once; RunFrame runs the rest.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add(routine);
        }

        /// <summary>
        /// The stand-in's own call, made in the player loop's place: runs one frame of every
        /// started coroutine whose last yield is done. True while any coroutine is still running.
        /// </summary>
        public static bool RunFrame()
        {
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (routine.Current is AsyncOperation operation && false == operation.isDone)
                    continue;
                if (false == routine.MoveNext())
                    coroutines.Remove(routine);
            }
            return coroutines.Count > 0;
        }
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public static GameObject Find(string name) => all.Find(obj => obj.name == name);

        /// <summary>
        /// Creates the component and runs its Awake inside the call, as Unity does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        /// <summary>
        /// Calls the method of that name, with the value, on every component that has one.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, new[] { value });
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        // The build copies Assets/StreamingAssets next to the program, as a player build does.
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public class AsyncOperation
    {
        internal System.Threading.Tasks.Task task;

        public bool isDone => task.IsCompleted;
    }

    /// <summary>
    /// Stands in for Unity's bridge to Java: the Java class of that name is the stand-in class of
    /// the same full name in this assembly, and its static methods are called by name.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)type.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, args);
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
