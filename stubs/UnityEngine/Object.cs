// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): a plain replacement that lets the scripts run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objectName;
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here; a component makes the cast throw. The copy is
            // not woken either: no Awake or OnEnable runs unless a scene load wakes it, and Start
            // comes later in a frame. Unity can instantiate components and calls Awake and
            // OnEnable on an active copy at once.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            Engine.AddRoot(copy);
            return copy;
        }

        /// <summary>
        /// The rotation argument is ignored here, whereas Unity applies it to the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>Destroys at the end of the frame, or after delay seconds; null is ignored.</summary>
        public static void Destroy(Object o, float delay = 0f)
        {
            if (o) Engine.QueueDestroy(o, delay);
        }

        public static void DestroyImmediate(Object o)
        {
            if (!o) return;
            if (o is GameObject go) go.DestroyNow();
            else if (o is Component c) c.DestroyNow();
            else o.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>A field-by-field copy under a new identity.</summary>
        internal Object CopyObject()
        {
            Object o = (Object)MemberwiseClone();
            o.id = ++nextId;
            return o;
        }

        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return id; }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.AddRoot(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            if (!value) Sleep(this);
            active = value;
            if (!was && activeInHierarchy && !Engine.loading) Wake();
        }

        /// <summary>Awake (first time) and OnEnable on this object and its active children.</summary>
        internal void Wake()
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
            {
                if (!activeInHierarchy) return;
                if (!b.awoken) { b.awoken = true; Engine.Call(b, "Awake"); }
                if (b.enabled && activeInHierarchy && !b.destroyed) Engine.Call(b, "OnEnable");
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeInHierarchy) child.gameObject.Wake();
        }

        /// <summary>OnDisable and stopped coroutines on the part of the tree that is about to go inactive.</summary>
        static void Sleep(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (b.enabled) Engine.Call(b, "OnDisable");
            Engine.StopRoutines(go);
            foreach (Transform child in go.transform.children.ToList()) Sleep(child.gameObject);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            Sleep(this);
            MarkDestroyed(this);
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.RemoveRoot(this);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>Copies this object, its components and children, with fresh lifecycles.</summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject go = (GameObject)CopyObject();
            go.prefab = false;
            go.components = components.Select(c => c.CopyFor(go)).ToList();
            go.transform.children = new List<Transform>();
            go.transform.Attach(parent);
            foreach (Transform child in transform.children) child.gameObject.Copy(go.transform);
            return go;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy && !Engine.loading)
            {
                b.awoken = true;
                Engine.Call(b, "Awake");
                if (b.enabled && activeInHierarchy) Engine.Call(b, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the named method, public or not, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(b, methodName);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Only a plain name is compared here. Unity's Find also accepts a "/" path through the
            // hierarchy.
            return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal virtual Component CopyFor(GameObject owner)
        {
            Component c = (Component)CopyObject();
            c.gameObject = owner;
            return c;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (this is Behaviour b && b.enabled && gameObject.activeInHierarchy) Engine.Call(b, "OnDisable");
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    /// <summary>Position kept relative to the parent; the world position adds up the parents'.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;

        public Vector3 position
        {
            // World position here only adds up the parents' positions. Unity also applies the
            // parents' rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.RemoveRoot(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.AddRoot(gameObject);
                position = world;
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool Live { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }

        internal override Component CopyFor(GameObject owner)
        {
            Behaviour b = (Behaviour)base.CopyFor(owner);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once; later steps run in the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Engine.Routine started = new Engine.Routine { owner = this, steps = routine };
            Engine.Resume(started);
            return started;
        }

        public void StopCoroutine(Coroutine routine) { Engine.StopRoutine(routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
