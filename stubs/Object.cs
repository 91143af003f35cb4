// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool Destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.Destroyed; }

        // An object tests false when null or destroyed.
        public static implicit operator bool(Object obj) { return !IsNull(obj); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Equality here is plain reference identity, so a destroyed object's Equals(null) is
        /// false. Unity's Equals compares the way its == operator does, where a destroyed object
        /// equals null.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Destruction happens at once in this stub: children go first, then every component is
        /// flagged and the object leaves the scene list. Unity instead defers Destroy until after
        /// the current frame's update loop, so there the object still tests true for the rest of
        /// that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--) Destroy(go.transform.GetChild(i).gameObject);
                foreach (Component c in go.Components) c.Destroyed = true;
                go.transform.SetParent(null);
                Engine.Objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.Components.Remove(c);
            }
            obj.Destroyed = true;
        }

        // Components of the given type on objects active in the scene.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject o in Engine.Objects)
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component c in o.Components)
                {
                    if (c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Clone(original, null, map);
            // References into the original's hierarchy point at the copy's, as the engine does.
            foreach (object o in map.Values)
            {
                if (!(o is Component c)) continue;
                for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source.transform] = copy.transform;
            foreach (Component c in source.Components)
            {
                if (c is Transform) continue;
                Component cc = c.Copy();
                copy.Attach(cc);
                map[c] = cc;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Clone(source.transform.GetChild(i).gameObject, copy.transform, map);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> Components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;


        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            Components.Add(c);
            if (c is MonoBehaviour b) Engine.Behaviours.Add(b);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        // A child of an inactive parent is inactive.
        public bool activeInHierarchy
        {
            get { return active && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// behaviours when its active state changes.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject o in Engine.Objects)
            {
                if (o.name == name && o.activeInHierarchy) return o;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// MemberwiseClone copies every field, private and non-serialized ones included, and the
        /// clone shares any list or array the original holds. Unity's Instantiate copies only
        /// serialized fields and gives the clone its own lists.
        /// </summary>
        internal virtual Component Copy() { Component c = (Component)MemberwiseClone(); c.Destroyed = false; return c; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public sealed class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Started;

        internal override Component Copy()
        {
            MonoBehaviour b = (MonoBehaviour)base.Copy();
            b.Awoken = false;
            b.Started = false;
            return b;
        }

        // Runs to the first yield at once.
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }
}
