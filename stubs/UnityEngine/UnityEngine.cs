// A plain stand-in for the Unity engine, which can't be had here: only the members that src/ and
// example/ call. Nothing is rendered, heard or simulated; what a player would see or hear is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement { static class SceneManager { } }

namespace UnityEngine.UI
{
    public class RawImage : Behaviour { public Rect uvRect = new Rect(0, 0, 1, 1); }
}

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion { }

    public struct Rect
    {
        public float x, y;
        /// <summary>
        /// Width and height are dropped here, unlike Unity's Rect, which keeps them.
        /// </summary>
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; }
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Console.WriteLine("spawned " + clone.name);
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Removes a GameObject at once and ignores any other object. Unity also destroys
            // components and delays destruction until after the current Update loop.
            if (obj is GameObject gameObject && Engine.scene.Remove(gameObject)) Console.WriteLine("destroyed " + obj.name);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Also finds inactive objects, unlike Unity, whose GameObject.Find returns only active
        /// ones.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name);

        public void SetActive(bool value)
        {
            if (value != activeSelf) Console.WriteLine(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) received |= behaviour.Call(methodName, value);
            if (!received) Console.WriteLine("error: no receiver for " + methodName + " on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return method != null;
        }
    }

    // The stand-in's own, for the host: Load empties the scene, Frame plays one frame.
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Load()
        {
            scene.Clear();
            invokes.Clear();
            started.Clear();
            Time.time = 0;
            Input.leftButton = false;
            QualitySettings.vSyncCount = 1;
            Application.targetFrameRate = -1;
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            List<MonoBehaviour> fresh = behaviours.FindAll(started.Add);
            // Awake runs at the next frame here, whereas Unity runs it as soon as the component is
            // added.
            fresh.ForEach(b => b.Call("Awake"));
            fresh.ForEach(b => b.Call("Start"));
            // Update also reaches disabled behaviours and inactive objects, unlike Unity, which
            // skips them.
            behaviours.ForEach(b => b.Call("Update"));
            foreach (var due in invokes.FindAll(i => i.time <= Time.time))
            {
                invokes.Remove(due);
                due.target.Call(due.methodName);
            }
            Time.time += Time.deltaTime;
            Input.leftButton = false;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity, which measures each frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool leftButton;
        public static bool GetMouseButtonDown(int button) => button == 0 && leftButton;
        public static void PressLeftButton() => leftButton = true;
    }

    public static class QualitySettings { public static int vSyncCount; }

    public static class Application
    {
        public static int targetFrameRate;
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public class Camera : Behaviour { public float orthographicSize; }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force)
        {
            // Velocity changes at once by force times 0.02, and nothing else moves the body. Unity
            // applies forces, mass and gravity during its physics steps.
            velocity.x += force.x * 0.02f;
            velocity.y += force.y * 0.02f;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Console.WriteLine(gameObject.name + " trigger " + name);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            Console.WriteLine(gameObject.name + " " + name + " " + value);
        }

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(gameObject.name + " plays " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine(gameObject.name + " stops " + clip.name);
        }
    }

    public class Collision2D { public GameObject gameObject; }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }
}
