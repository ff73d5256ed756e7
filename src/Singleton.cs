using UnityEngine;

namespace Evvezo.Utils
{
    /// <summary>
    /// The one instance of a plain class, made on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance => _instance ??= new T();
    }

    /// <summary>
    /// The instance in the scene, which registers itself in Awake; without one, a new GameObject with T added.
    /// </summary>
    public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance => _instance ??= new GameObject(typeof(T).Name).AddComponent<T>();

        protected virtual void Awake()
        {
            _instance = this as T;
        }
    }
}
