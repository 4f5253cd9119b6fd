// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): the hierarchy, components, find by name and tag,
// Instantiate as a deep copy and Destroy. Unity is not on these machines; the frame loop that
// drives the behaviours is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : false; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        /// <summary>
        /// Only a GameObject is accepted, so a component throws InvalidCastException; Unity copies
        /// its GameObject and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone((GameObject)original);
        }

        public static void Destroy(Object obj)
        {
            // Unity destroys at the end of the frame.
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c && c != null) { c.gameObject.components.Remove(c); c.destroyed = true; }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, where Unity's new GameObject gets a
            // plain Transform.
            components.Add(new RectTransform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelfValue = value; }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            // Awake runs here even on an inactive object; Unity delays it until the object becomes
            // active.
            if (c is MonoBehaviour mb) Engine.Awake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>
        /// Inactive objects are searched here, unlike Unity's parameterless form, which skips them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // Searches this object first, then its children depth first (inactive ones too).
            var own = GetComponent(typeof(T));
            if (own != null) return (T)(object)own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // A name is matched whole here, while Unity's GameObject.Find reads a '/' as a path.
            foreach (var go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array in this stub, unlike Unity, which throws.
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in new List<Transform>(transform.children)) child.gameObject.DestroyNow();
            if (transform.parent != null) transform.parent.children.Remove(transform);
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            Engine.objects.Remove(this);
        }

        public override string ToString() { return name; }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public new string name { get { return owner.name; } set { owner.name = value; } }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts at the frame's coroutine step; Unity runs it to its first yield
            // inside StartCoroutine.
            var co = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(co);
            return co;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, which applies them to the
            // world position.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // This gives the local rotation, while Unity's rotation and eulerAngles are world
            // values.
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Vector3 eulerAngles
        {
            get { return localEulerAngles; }
            set { localEulerAngles = value; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Finds a direct child by name, or a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var child in current.children)
                    if (child.gameObject.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    /// <summary>Instantiate: copies a GameObject with its children and components and their field values.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            foreach (var pair in map)
                if (pair.Value is MonoBehaviour mb) Engine.Awake(mb);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelfValue = original.activeSelfValue };
            map[original] = copy;
            var from = original.transform;
            var to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            if (from is RectTransform rf) to.sizeDelta = rf.sizeDelta;
            map[from] = to;
            if (parent != null) to.SetParent(parent, false);
            foreach (var c in original.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in from.children) CopyTree(child.gameObject, to, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                // Every field, private and non-serialized ones too, is copied, while Unity's
                // Instantiate copies only serialized fields.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var newList = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var item in list) newList.Add(item);
                        value = newList;
                    }
                    else if (value is Events.UnityEventBase ev) value = ev.Copy();
                    f.SetValue(to, value);
                }
            }
        }
    }
}
