// A plain stand-in for the Unity engine, not a copy of it: only the members that src/ and the example call.
// Calls that only the stand-in has, made by the host in Unity's place:
// Engine.NewScene(): destroys the last scene (OnDestroy), starts an empty one
// Engine.Frame(): loads the scene the first time (Awake, OnEnable), then runs Start and Update
// Input.SetAxis(name, value): sets an axis
// Input.Press(keyOrButton): a KeyCode or button name is down for the next frame
// SubsystemManager.Add(subsystem): adds an XR device
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using N = System.Numerics;

    /// <summary>
    /// Runs one frame of the scene by hand in Unity's place, calling only Awake, OnEnable,
    /// OnDisable, Start, Update and OnDestroy, and no physics or trigger messages, so tests call
    /// trigger methods directly.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> s_Scene = new List<GameObject>();
        internal static bool s_Loaded;

        public static void NewScene()
        {
            foreach (var gameObject in s_Scene.Where(gameObject => gameObject.transform.parent == null).ToArray()) { Object.Destroy(gameObject); }
            s_Loaded = false;
            Input.s_Axes.Clear();
        }

        public static void Frame()
        {
            if (!s_Loaded) {
                s_Loaded = true;
                foreach (var behaviour in Behaviours()) { behaviour.Refresh(); }
            }
            foreach (var behaviour in Behaviours().Where(behaviour => behaviour.m_Live && !behaviour.m_Started)) {
                behaviour.m_Started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in Behaviours().Where(behaviour => behaviour.m_Live)) { behaviour.Send("Update"); }
            Input.s_Down.Clear();
        }

        private static Behaviour[] Behaviours() => Object.FindObjectsOfType<Behaviour>(true);
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object => Engine.s_Scene.Where(gameObject => includeInactive || gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.m_Components).OfType<T>().ToArray();

        /// <summary>
        /// Takes the GameObject and every child out of the scene and sends OnDestroy at once, where
        /// Unity waits until the end of the frame. Because the argument is cast to GameObject,
        /// passing a component throws here, while Unity would destroy just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            foreach (var component in ((GameObject)obj).GetComponentsInChildren<Component>(true)) {
                Engine.s_Scene.Remove(component.gameObject);
                if (component is Behaviour behaviour && behaviour.m_Awoken) { behaviour.Send("OnDestroy"); }
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.s_Scene.Add(this);
        }

        public Transform transform { get; }
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (var behaviour in GetComponentsInChildren<Behaviour>(true)) { behaviour.Refresh(); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            m_Components.Add(component);
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var components = m_Components.OfType<T>().Where(component => includeInactive || activeInHierarchy);
            return components.Concat(transform.m_Children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public static GameObject Find(string name) => Engine.s_Scene.FirstOrDefault(gameObject => gameObject.activeInHierarchy && gameObject.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        internal bool m_Awoken, m_Started, m_Live;

        public bool enabled { get => m_Enabled; set { m_Enabled = value; Refresh(); } }

        // Awake once the GameObject is active in a loaded scene, then OnEnable or OnDisable as the behaviour goes live or stops.
        internal void Refresh()
        {
            if (!Engine.s_Loaded) { return; }
            if (gameObject.activeInHierarchy && !m_Awoken) { m_Awoken = true; Send("Awake"); }
            var live = m_Awoken && m_Enabled && gameObject.activeInHierarchy;
            if (live != m_Live) { m_Live = live; Send(live ? "OnEnable" : "OnDisable"); }
        }

        // Calls the message's method without parameters, private or declared in a base class too.
        internal void Send(string message)
        {
            for (var type = GetType(); type != typeof(Behaviour); type = type.BaseType) {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null) { method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
            }
        }
    }

    public class MonoBehaviour : Behaviour { }
    public class Camera : Behaviour { }

    // Positions and rotations are world values.
    public class Transform : Component
    {
        internal List<Transform> m_Children = new List<Transform>();
        private Transform m_Parent;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        /// <summary>
        /// Setting a parent adds the child to the new parent's list without removing it from the
        /// old one, and setting null throws here. Unity moves the child between parents and
        /// detaches it on null.
        /// </summary>
        public Transform parent { get => m_Parent; set { m_Parent = value; value.m_Children.Add(this); } }
        public int childCount => m_Children.Count;

        public Transform GetChild(int index) => m_Children[index];

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public record struct Vector3(N.Vector3 Value)
    {
        public Vector3(float x, float y, float z) : this(new N.Vector3(x, y, z)) { }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator *(Vector3 vector, float scale) => new Vector3(vector.Value * scale);
        public static Vector3 operator /(Vector3 vector, float divisor) => new Vector3(vector.Value / divisor);
    }

    public record struct Quaternion(N.Quaternion Value)
    {
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Degrees round z, then x, then y, as in Unity.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
        public static Vector3 operator *(Quaternion rotation, Vector3 vector) => new Vector3(N.Vector3.Transform(vector.Value, rotation.Value));
    }

    public record struct Color(float r, float g, float b, float a);

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class CapsuleCollider : Collider
    {
        public float height { get; set; }
        public float radius { get; set; }
        public Vector3 center { get; set; }
    }

    public enum QueryTriggerInteraction { Ignore = 1 }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        // Each collider on the masked layers is a sphere of radius 0.5 round its position; the nearest hit wins.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            var nearest = maxDistance;
            var normal = N.Vector3.Normalize(direction.Value);
            foreach (var collider in Object.FindObjectsOfType<Collider>()) {
                var offset = collider.transform.position.Value - origin.Value;
                var distance = N.Vector3.Dot(offset, normal);
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && !(collider.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) && distance >= 0 && distance <= nearest && (offset - normal * distance).Length() <= 0.5f) {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>
    /// NameToLayer finds only the listed names, so a layer added in the project settings gives -1
    /// here, while Unity returns its number.
    /// </summary>
    public struct LayerMask
    {
        // Unity's built-in layers.
        public static int NameToLayer(string layerName) => Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }, layerName);
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static HashSet<object> s_Down = new HashSet<object>();

        public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
        public static void Press(object keyOrButton) => s_Down.Add(keyOrButton);
        /// <summary>
        /// An axis that was never set reads 0 here, while Unity throws an ArgumentException for an
        /// axis missing from its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => s_Axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetButtonDown(string buttonName) => s_Down.Contains(buttonName);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class SubsystemManager
    {
        internal static List<object> s_Subsystems = new List<object>();

        public static void Add(object subsystem) => s_Subsystems.Add(subsystem);
        public static void GetInstances<T>(List<T> subsystems) => subsystems.AddRange(s_Subsystems.OfType<T>());
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class SerializeField : Attribute { }
}
