// Stand-in for Unity's UI, events, navigation, scene loading and the Behavior and Properties
// packages: a plain replacement written from the scripts' calls, not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        Action<T> _calls;

        public void AddListener(Action<T> call) => _calls += call;
        public void Invoke(T arg) => _calls?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    public class Dropdown : Behaviour
    {
        public class OptionData(string text)
        {
            public string text = text;
        }

        int _value;

        public List<OptionData> options { get; } = new();
        public Events.UnityEvent<int> onValueChanged { get; } = new();

        /// <summary>
        /// Clamped to the options; a change raises onValueChanged.
        /// </summary>
        public int value
        {
            get => _value;
            set
            {
                value = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (value == _value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<OptionData> options) => this.options.AddRange(options);
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Records where it is sent; nothing moves it.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float stoppingDistance { get; set; }
        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Logs the name and destroys every object of the current scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Debug.Log($"Loading scene {sceneName}");
            Engine.scene.ToList().ForEach(g => Object.Destroy(g));
        }
    }
}

namespace Unity.Behavior
{
    public abstract class Node
    {
        public enum Status { Running, Success, Failure }

        bool _running;

        protected virtual Status OnStart() => Status.Success;
        protected virtual Status OnUpdate() => Status.Success;

        /// <summary>
        /// Stands in for the graph agent: OnStart when the node is not running, else OnUpdate.
        /// </summary>
        public Status Tick()
        {
            Status status = _running ? OnUpdate() : OnStart();
            _running = status == Status.Running;
            return status;
        }
    }

    public abstract class Action : Node { }

    public class BlackboardVariable<T>
    {
        public T Value { get; set; }

        public BlackboardVariable(T value = default) => Value = value;
    }

    public class NodeDescriptionAttribute(string name = null, string story = null, string category = null, string id = null) : Attribute { }
    public class BlackboardEnumAttribute : Attribute { }
}

namespace Unity.Properties
{
    public class GeneratePropertyBagAttribute : Attribute { }
}
