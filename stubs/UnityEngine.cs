// Stand-in for Unity's UnityEngine: a plain replacement written from the scripts' calls, not Unity
// itself. Engine.cs plays its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Takes effect at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));

        /// <summary>
        /// Copies the object and its components field by field into the scene, active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the copy is always active and its Awake waits for the next Tick.
            // References between the original's components also keep pointing at the original,
            // because each clone is a shallow field copy.
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.Add(clone);
            }
            return copy;
        }

        public static T FindAnyObjectByType<T>() where T : Object =>
            Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        internal void Add(Component component)
        {
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.fresh.Add(behaviour);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.gameObject = this;
            Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        /// <summary>
        /// Only the flag changes; unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value, Vector3.up);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity also calls the instance's Awake and OnEnable; here the instance is only
        /// constructed.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never goes back to false here, whereas Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    /// <summary>
    /// Every collider is a sphere of the given radius around its transform.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        internal Vector3 force;

        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }

        /// <summary>
        /// Pushes the body for one physics step.
        /// </summary>
        public void AddForce(Vector3 force) => this.force += force;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public static Camera current { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public float normalizedTime;

        public bool IsName(string name) => name == state;
    }

    /// <summary>
    /// The scene fills states, from a trigger to the state it enters, as the controller asset would.
    /// Every clip is one second long.
    /// </summary>
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new();

        public readonly Dictionary<string, string> states = new();
        readonly Dictionary<string, bool> bools = new();
        internal AnimatorStateInfo current;

        public static int StringToHash(string name)
        {
            names[name.GetHashCode()] = name;
            // string.GetHashCode differs between .NET processes, unlike Unity's fixed hash, so ids
            // hold only within one run.
            return name.GetHashCode();
        }

        public void SetTrigger(string name)
        {
            if (states.TryGetValue(name, out string state)) current = new AnimatorStateInfo { state = state };
        }

        /// <summary>
        /// An id not made by StringToHash throws KeyNotFoundException here, where Unity does not
        /// throw.
        /// </summary>
        public void SetTrigger(int id) => SetTrigger(names[id]);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;
    }

    public enum KeyCode { A, D, E, Mouse0 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random random = new();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// context is ignored here; Unity uses it to highlight that object in the editor.
        /// </summary>
        public static void LogWarning(object message, Object context = null) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }

    public class SerializeField : Attribute { }
    public class SerializeReference : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class TooltipAttribute(string tooltip) : Attribute { }
    public class HeaderAttribute(string header) : Attribute { }
    public class RangeAttribute(float min, float max) : Attribute { }
    public class RequireComponent(params Type[] types) : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}
