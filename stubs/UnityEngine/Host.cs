// Stand-in for Unity: the player loop and the scene, which the host (example, tests) drives step by step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each Step runs FixedUpdate and Update once with a fixed 0.02 seconds, where Unity may
        /// run several FixedUpdate calls per frame, or none.
        /// </summary>
        public const float deltaTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        private static readonly List<(Object obj, double time)> destroys = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private const double EPSILON = 0.0001;
        internal static double time;
        internal static bool clearPending;

        // A prefab: an object that is not in the scene; its copies are.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.asset = true;
            return prefab;
        }

        // Advances the player loop: Start, FixedUpdate, physics, Update, due Invokes and Destroys, then a pending LoadLevel.
        public static void Step(int steps = 1)
        {
            for (int i = 0; i < steps; i++)
            {
                time += deltaTime;
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (!behaviour.started && Running(behaviour))
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start", null);
                    }
                }
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (Running(behaviour))
                    {
                        Call(behaviour, "FixedUpdate", null);
                    }
                }
                foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
                {
                    body.Simulate(deltaTime);
                }
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (Running(behaviour))
                    {
                        Call(behaviour, "Update", null);
                    }
                }
                foreach (var invoke in invokes.Where(v => v.time <= time + EPSILON).OrderBy(v => v.time).ToList())
                {
                    invokes.Remove(invoke);
                    if (!invoke.target.destroyed)
                    {
                        Call(invoke.target, invoke.method, null);
                    }
                }
                foreach (var destroy in destroys.Where(d => d.time <= time + EPSILON).ToList())
                {
                    destroys.Remove(destroy);
                    DestroyNow(destroy.obj);
                }
                Input.EndStep();
                if (clearPending)
                {
                    Clear();
                }
            }
        }

        // Empties the scene, as loading another scene does.
        public static void Clear()
        {
            // Objects are only flagged as destroyed here. No OnDisable or OnDestroy is called,
            // unlike in Unity when it unloads a scene.
            foreach (GameObject o in objects.ToList())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            clearPending = false;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static bool Running(MonoBehaviour behaviour)
        {
            return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
        }

        // Awake for every behaviour of an object just activated, and of its active children.
        internal static void Wake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Awake(behaviour);
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, time + delay));
        }

        // A method named by a message or Invoke: the most derived class first, private ones included.
        internal static void Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo method = value != null ? Method(target.GetType(), name, 1) : null;
            object[] arguments = { value };
            if (method == null)
            {
                method = Method(target.GetType(), name, 0);
                arguments = null;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script leaves Step and reaches the host, where Unity would
                // log it and carry on with the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        internal static void Destroy(Object obj, float delay)
        {
            destroys.Add((obj, time + delay));
        }

        private static void DestroyNow(Object obj)
        {
            // No OnDestroy is called in this stub, unlike Unity's Destroy.
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                gameObject.transform.parent = null;
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        // Instantiate: copies the object with its components and children; public fields are copied
        // and references inside the copied tree point at the copy, as Unity's serialization does.
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (Object o in copies.Values)
            {
                if (o is Component component)
                {
                    foreach (FieldInfo field in PublicFields(component.GetType()))
                    {
                        if (field.GetValue(component) is Object reference && copies.TryGetValue(reference, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            if (position != null)
            {
                copy.transform.position = position.Value;
            }
            if (rotation != null)
            {
                copy.transform.rotation = rotation.Value;
            }
            Wake(copy);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            CopyFields(original.transform, copy.transform);
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                CopyFields(component, made);
                copy.Attach(made);
                copies[component] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to)
        {
            foreach (FieldInfo field in PublicFields(from.GetType()))
            {
                // Reference values are shared, not copied, so an array or list field points at the
                // same instance in the original and the copy. Unity gives the copy its own
                // serialized values. Private [SerializeField] fields are not copied here, though
                // Unity copies them.
                field.SetValue(to, field.GetValue(from));
            }
        }

        private static IEnumerable<FieldInfo> PublicFields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly);
        }
    }
}
