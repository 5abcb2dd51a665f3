// Stand-in for the UnityEngine game engine, which can't be had here: only the members the project's
// code calls, plus what the host (example/, tests/) needs to play the engine's part: the frame step
// (MonoBehaviour.RunFrame), clearing the scene and PlayerPrefs.SetInt/DeleteAll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Here only GameObjects are removed, and at once. Unity also destroys components, and
            // it does so after the current Update loop.
            GameObject go = obj as GameObject;
            if (go != null)
                go.Remove();
        }

        // The stand-in loads no other scene, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;

        public GameObject()
        {
            scene.Add(this);
        }

        public GameObject(string name) : this()
        {
            this.name = name;
        }

        public static GameObject Find(string name)
        {
            return scene.Find(go => go.name == name);
        }

        /// <summary>Removes every object, as a new start of the game has none.</summary>
        public static void ClearScene()
        {
            scene.Clear();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour.Run(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Tree().SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        private IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(children.SelectMany(child => child.Tree()));
        }

        /// <summary>Calls the public method of that name on each component, as the native side does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                // GetMethod without flags finds only public methods, while Unity's SendMessage
                // also reaches private ones.
                MethodInfo method = component.GetType().GetMethod(methodName);
                if (method == null)
                    continue;
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
                received = true;
            }
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal void Remove()
        {
            scene.Remove(this);
            if (parent != null)
                parent.children.Remove(this);
            foreach (GameObject child in children.ToArray())
                child.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Renderer renderer
        {
            get { return gameObject.GetComponent<Renderer>(); }
        }
    }

    public class MonoBehaviour : Component
    {
        private bool started;

        /// <summary>
        /// One engine frame: the clock moves on by deltaTime, then Start runs once on each new
        /// behaviour, then Update and LateUpdate on every behaviour in the scene.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.realtimeSinceStartup += deltaTime;
            MonoBehaviour[] live = GameObject.scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Run(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
                Run(behaviour, "Update");
            foreach (MonoBehaviour behaviour in live)
                Run(behaviour, "LateUpdate");
        }

        internal static void Run(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Here the value moves only when RunFrame adds deltaTime, unlike Unity, where it is the
        /// real time since startup.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here. Unity adds the required component when a class carrying this
        /// attribute is added.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public static class Resources
    {
        /// <summary>Finds the asset among the files under Resources/ beside the program.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length == 0)
                return null;
            // A matching file yields only a new empty object of the requested type, named after
            // the file. Unity loads the asset's content.
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        // The stand-in holds no asset memory to free.
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float startSize;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory here and are lost when the process ends, whereas Unity keeps
        /// them across runs.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }
}
