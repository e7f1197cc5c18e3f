// Stand-in for the Unity engine (not Unity): scene objects, components, behaviours and
// coroutines, as the game's scripts call them. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene: a name, and copying and removing objects.
    /// </summary>
    public class Object
    {
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Copies the object with its children and components, field values included; references
        /// inside the copied hierarchy point at the copies and each renderer gets its own material.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, null, map);
            foreach (object made in map.Values.ToList())
            {
                if (made is Component component)
                {
                    component.Remap(map);
                }
            }
            if (copy.activeInHierarchy)
            {
                Host.Enter(copy);
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name, false);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (Component component in original.components.Skip(1))
            {
                Component made = component.Copy();
                map[component] = made;
                copy.Attach(made);
            }
            foreach (Transform child in original.transform)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// The components of type T on active objects, in the order their objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            Host.destroyed.Add(go);
        }

        /// <summary>
        /// The host runs one scene, so nothing is unloaded and this has nothing to keep.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
        }
    }

    /// <summary>
    /// A scene object: a transform, components, a tag, a layer and an active flag.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            activeSelf = active;
            Host.objects.Add(this);
            Attach(new Transform());
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Behaviours under an object that becomes active wake and are enabled; under one that
        /// becomes inactive they are disabled and their coroutines stop.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Host.Enter(this);
            }
            else if (was && !activeInHierarchy)
            {
                Host.Leave(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Host.Wake(behaviour);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Host.behaviours.Add(behaviour);
            }
        }
    }

    /// <summary>
    /// A part of a scene object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }

        /// <summary>
        /// Points the copy's references to objects of the copied hierarchy at their copies.
        /// </summary>
        internal void Remap(Dictionary<object, object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value != null && map.TryGetValue(value, out object copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A component with a behaviour of its own.
    /// </summary>
    public class Behaviour : Component
    {
    }

    /// <summary>
    /// Base of the game's scripts: the host calls their Awake, OnEnable, Start, Update, OnDisable,
    /// OnTriggerEnter and OnApplicationQuit, and runs their coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }

        /// <summary>
        /// Runs the routine to its first yield at once; the host resumes it in later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>
        /// Stops only a running coroutine of this behaviour made from this same enumerator.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Host.coroutines.Where(c => c.owner == this && c.routine == routine))
            {
                coroutine.done = true;
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Host.coroutines.Where(c => c.owner == this))
            {
                coroutine.done = true;
            }
        }
    }

    /// <summary>
    /// Waits the given seconds of game time.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Waits until its test is true, checked once a frame.
    /// </summary>
    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    /// <summary>
    /// A running routine of one behaviour.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        private object wait;
        private float resumeAt;
        internal int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (wait is WaitForSeconds)
            {
                return Time.time >= resumeAt;
            }
            if (wait is WaitUntil until)
            {
                return until.predicate();
            }
            return true;
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            wait = routine.Current;
            if (wait is WaitForSeconds seconds)
            {
                resumeAt = Time.time + seconds.seconds;
            }
        }
    }

    /// <summary>
    /// Position and rotation in a parent-child hierarchy; enumerating it gives its children.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// Turns by the given angles about the object's own axes.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        /// <summary>
        /// Turns the forward axis toward the point, keeping the world up axis up.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = (worldPosition - position).normalized;
            if (direction.magnitude == 0)
            {
                return;
            }
            float yaw = (float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Asin(direction.y) * 180 / Math.PI);
            rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Quaternion.Inverse(rotation) * (point - position);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
