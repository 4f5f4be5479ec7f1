// A plain stand-in for the Unity engine, not Unity: objects, components and the frame loop that
// sends the scripts their messages. Engine is this stand-in's own surface for the host part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Clones a GameObject with its components' public field values.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // A component passed as original throws InvalidCastException here, whereas Unity
            // clones that component's whole GameObject and returns the matching component of the
            // clone.
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Children are not cloned, and each component gets only its public instance fields
            // copied; Unity clones the whole hierarchy and its serialized private fields as well.
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                clone.AddComponent(component.GetType(), component);
            }
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), null);
        }

        internal Component AddComponent(Type type, Component template)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type, null);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (template != null)
            {
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(component, field.GetValue(template));
                }
            }
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.behaviours.Add((MonoBehaviour)component);
            }
            component.Send("Awake");
            return component;
        }

        Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.objects.Where(o => o.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            // The message goes to every component, with no error when none has the method; Unity
            // sends it only to scripts and, by default, logs an error when there is no receiver.
            foreach (var component in components.ToArray())
            {
                component.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Calls the script's method of that name, whatever its access, if it has one.</summary>
        internal void Send(string message, params object[] args)
        {
            var key = Tuple.Create(GetType(), message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var type = GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(this, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Position and rotation stand alone here, so moving or turning a parent leaves its
        /// children in place, unlike Unity, where children follow.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// The stand-in's own surface for the host part (the example and the tests), which plays the
    /// engine: Frame runs one frame, Reset empties the scene and the engine's state.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> doomed = new List<Object>();

        /// <summary>Start before a behaviour's first Update, then Update, FixedUpdate and OnGUI.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.smoothDeltaTime = Time.smoothDeltaTime == 0 ? Time.deltaTime : Mathf.Lerp(Time.smoothDeltaTime, Time.deltaTime, 0.5f);
            foreach (var behaviour in Enabled().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            // Update runs before FixedUpdate here, and FixedUpdate runs once a frame with the
            // frame's deltaTime; Unity runs FixedUpdate first, zero or more times a frame, on a
            // fixed step.
            SendAll("Update");
            SendAll("FixedUpdate");
            GUI.drawn.Clear();
            // OnGUI is sent once a frame here; Unity sends it once per GUI event, at least a
            // layout pass and a repaint pass.
            SendAll("OnGUI");
            GUI.click = null;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (var obj in doomed.ToArray())
            {
                Remove(obj);
            }
            doomed.Clear();
        }

        static IEnumerable<MonoBehaviour> Enabled()
        {
            return behaviours.ToArray().Where(b => b.enabled && !b.destroyed);
        }

        static void SendAll(string message)
        {
            foreach (var behaviour in Enabled())
            {
                behaviour.Send(message);
            }
        }

        static void Remove(Object obj)
        {
            var gameObject = obj as GameObject;
            if (!ReferenceEquals(gameObject, null))
            {
                objects.Remove(gameObject);
                for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                {
                    Remove(gameObject.transform.GetChild(i).gameObject);
                }
                gameObject.components.ForEach(Remove);
            }
            obj.destroyed = true;
            var behaviour = obj as MonoBehaviour;
            if (!ReferenceEquals(behaviour, null))
            {
                behaviours.Remove(behaviour);
            }
        }

        public static void Reset()
        {
            objects.ToList().ForEach(Remove);
            doomed.Clear();
            Time.time = Time.deltaTime = Time.smoothDeltaTime = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            Input.axes.Clear();
            Screen.SetResolution(800, 480, false);
            Application.isEditor = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevel = 0;
            PlayerPrefs.values.Clear();
            AudioSource.played.Clear();
            GUI.drawn.Clear();
            GUI.click = null;
            GUI.contentColor = Color.white;
            GUI.matrix.m = System.Numerics.Matrix3x2.Identity;
            Resources.folder = Resources.programFolder;
        }
    }
}
