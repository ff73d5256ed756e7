// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members the game calls.
// No frames, renderer, hierarchy or scene files; messages go to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        // Calls the script's message method (Awake, OnEnable, OnDisable) if it has one, as the engine does.
        internal void SendMessage(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, null);
    }

    public class Transform : Component
    {
        /// <summary>
        /// Here position and localPosition are separate fields. In Unity, an object without a
        /// parent changes both when either one is set.
        /// </summary>
        public Vector3 position, localPosition, localScale = new Vector3(1, 1, 1);
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component) Activator.CreateInstance(componentType);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                // Awake runs at once here, even on an inactive object. Unity waits until the
                // object is first activated.
                behaviour.SendMessage("Awake");
                if (activeSelf) behaviour.SendMessage("OnEnable");
            }

            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (var behaviour in components.ToArray())
                (behaviour as MonoBehaviour)?.SendMessage(value ? "OnEnable" : "OnDisable");
        }

        // Sees active objects only; the newest one of that name wins.
        public static GameObject Find(string name) => all.FindLast(o => o.activeSelf && o.name == name);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class Font : Object
    {
        public Font(string name) => this.name = name;
    }

    public class AudioClip : Object
    {
    }

    // No sound device: a played clip prints its name.
    public class AudioSource : MonoBehaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log($"sound: {clip.name}");
    }

    public static class Application
    {
        public static string streamingAssetsPath { get; set; } =
            Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// This is settable here, unlike Unity's read-only property, and it lies beside the
        /// program.
        /// </summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(AppContext.BaseDirectory, "PersistentData");
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Font font;
    }

    public class Button : MonoBehaviour
    {
    }
}
