// Stand-in for Unity's frame loop and scene: a plain replacement that runs the scripts the way the
// engine would, not Unity itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> scene = new();
        internal static readonly List<MonoBehaviour> fresh = new();
        internal static readonly List<(Object obj, double due)> destroys = new();
        internal static readonly HashSet<KeyCode> keys = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, double due)> routines = new();
        static HashSet<(Collider, Collider)> touching = new();
        internal static double time;
        static double physicsTime;
        static int frame;

        /// <summary>
        /// Plays one frame: Awake and Start on new components, physics and triggers when a fixed step is
        /// due, Update, coroutines, animators, rendering for each camera, then destruction.
        /// </summary>
        public static void Tick(float deltaTime, params KeyCode[] keysDown)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            keys.UnionWith(keysDown);

            fresh.RemoveAll(b => !b);
            List<MonoBehaviour> ready;
            // Unlike Unity, which calls Awake as soon as a component is added to an active object,
            // Awake and Start both wait for the next Tick here.
            while ((ready = fresh.Where(b => b.gameObject.activeSelf).ToList()).Count > 0)
            {
                fresh.RemoveAll(ready.Contains);
                ready.ForEach(b => Send(b, "Awake"));
                ready.ForEach(b => Send(b, "Start"));
            }

            // Physics runs on its own fixed step, before Update: a frame shorter than the step holds none.
            float step = (float)(time - physicsTime);
            // Unity runs as many fixed steps as the elapsed time holds, with FixedUpdate and
            // gravity. Here one step covers all of the elapsed time, and neither FixedUpdate nor
            // gravity is applied.
            if (step >= Time.fixedDeltaTime)
            {
                physicsTime = time;
                foreach (Rigidbody body in Active<Rigidbody>())
                {
                    body.velocity += body.force / body.mass * step;
                    body.force = Vector3.zero;
                    body.transform.position += body.velocity * step;
                }

                List<Collider> colliders = Active<Collider>().Where(c => c.enabled).ToList();
                var now = new HashSet<(Collider, Collider)>();
                for (int i = 0; i < colliders.Count; i++)
                {
                    for (int j = i + 1; j < colliders.Count; j++)
                    {
                        Collider a = colliders[i], b = colliders[j];
                        // Unity sends trigger messages only when one of the pair has a Rigidbody;
                        // here none is needed.
                        if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                        if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                        string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        now.Add((a, b));
                        SendAll(a.gameObject, message, b);
                        SendAll(b.gameObject, message, a);
                    }
                }
                foreach (var (a, b) in touching.Except(now).Where(pair => pair.Item1 && pair.Item2))
                {
                    SendAll(a.gameObject, "OnTriggerExit", b);
                    SendAll(b.gameObject, "OnTriggerExit", a);
                }
                touching = now;
            }

            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (behaviour.enabled) Send(behaviour, "Update");
            }

            foreach (var routine in routines.ToList())
            {
                if (!routine.owner) routines.Remove(routine);
                else if (routine.frame < frame && time >= routine.due)
                {
                    routines.Remove(routine);
                    Resume(routine.owner, routine.routine);
                }
            }

            foreach (Animator animator in Active<Animator>())
            {
                if (animator.enabled) animator.current.normalizedTime += deltaTime;
            }

            foreach (Camera camera in Active<Camera>().Where(c => c.enabled))
            {
                Camera.current = camera;
                // Unity calls OnWillRenderObject only on objects with a visible renderer; here
                // every enabled behaviour gets it for each camera.
                foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                {
                    if (behaviour.enabled) Send(behaviour, "OnWillRenderObject");
                }
            }
            Camera.current = null;

            foreach (var destroy in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(destroy);
                Kill(destroy.obj);
            }
            keys.Clear();
        }

        /// <summary>
        /// The scene file's part: sets a serialized field, private ones too, by name.
        /// </summary>
        public static void SetField(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Declared);
                if (info == null) continue;
                info.SetValue(target, value);
                return;
            }
            throw new System.MissingFieldException(target.GetType().Name, field);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // WaitForEndOfFrame and any other yield resume after the next frame's Update, not at
            // the end of this frame as in Unity.
            float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0;
            routines.Add((owner, routine, frame, time + wait));
        }

        static List<T> Active<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        static void SendAll(GameObject target, string message, Collider other)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, other);
        }

        /// <summary>
        /// Calls the message method by name, private ones of base classes too; exceptions are thrown as they are.
        /// </summary>
        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Declared);
                if (method == null || method.GetParameters().Length != args.Length) continue;
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject gameObject)
            {
                gameObject.components.ToList().ForEach(Kill);
                scene.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour behaviour) Send(behaviour, "OnDestroy");
            }
            obj.destroyed = true;
        }
    }
}
