// Stand-in for the Unity engine: objects, components, behaviours and transforms, only what the game's
// scripts call. No rendering; World.cs runs them in frames of simulated time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj) { World.destroyQueue.Add(obj); }

        public static T FindObjectOfType<T>() where T : Object
        {
            return World.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            World.objects.Add(this);
            World.roots.Add(transform);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// In this stub, SetActive only flips the flag. Unity would also send OnEnable or OnDisable
        /// to the object's behaviours, and Awake to any that had not woken yet.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // This stub sends Awake at once even when the GameObject is inactive. Unity delays
            // Awake until the object becomes active.
            World.Call(component, "Awake");
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= World.Call(behaviour, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            // In this stub, enabling runs only the internal OnEnabled hook and disabling runs
            // nothing. Unity sends the script's own OnEnable and OnDisable messages.
            set { bool enabling = value && !isEnabled; isEnabled = value; if (enabling) OnEnabled(); }
        }

        internal virtual void OnEnabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return World.StartCoroutine(this, methodName, false, null); }
        public Coroutine StartCoroutine(string methodName, object value) { return World.StartCoroutine(this, methodName, true, value); }

        public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { World.Invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { World.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }
    }

    public sealed class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        internal Transform(GameObject owner) { gameObject = owner; }

        internal List<Transform> siblings { get { return parentTransform != null ? parentTransform.children : World.roots; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (value == parentTransform) return;
                Vector3 world = position;
                siblings.Remove(this);
                parentTransform = value;
                siblings.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // World position here is just the sum of local positions up the parent chain. Unlike
            // Unity, a parent's rotation and scale are ignored.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return siblings.IndexOf(this); }
        public void SetSiblingIndex(int index) { siblings.Remove(this); siblings.Insert(System.Math.Min(index, siblings.Count), this); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(siblings.Count); }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                if (t == other) return true;
            return false;
        }
    }
}
