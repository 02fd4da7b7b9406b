/*
 * Base for components that keep one shared instance of T. When none is registered, Instance looks
 * for an existing object in the scene and otherwise creates a new GameObject with T. Awake
 * registers the first instance and destroys later ones, and OnDestroy clears the slot.
 */
using UnityEngine;

namespace Patterns
{
    public abstract class Singleton<T> : MonoBehaviour where T : Component
    {
        protected static T instance;

        public static T Instance
        {
            get
            {
                if (instance is null)
                {
                    instance = FindAnyObjectByType<T>();
                }
                if (instance is not null)
                {
                    return instance;
                }

                Debug.LogWarning($"Could not get {typeof(T)}, creating default instance! This is likely not ideal.");
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }

        /// <summary>
        /// Unlike Instance, this never searches for an instance or creates one.
        /// </summary>
        public static bool HasInstance()
        {
            return instance is not null;
        }

        protected virtual void Awake()
        {
            if (instance == null)
            {
                instance = this as T;
                return;
            }
            else if (instance != this)
            {
                Debug.LogWarning($"Duplicate instance of {typeof(T)} destroyed!", this);
                // The whole GameObject is destroyed, not only this component.
                Destroy(gameObject);
            }
        }

        protected void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
