// Stand-in for the Unity engine: objects, components, transforms and the script lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference gives false here; Unity also gives false for an object that was
        /// destroyed.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map, null);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value)._enabled = b._enabled;
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Changed();
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (!(value is Array a)) return value;
            Array copy = (Array)a.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in SceneManager.objects)
                if (go.activeInHierarchy && go.GetComponent<T>() != null) return go.GetComponent<T>();
            return null;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag not defined in the project
        /// is set.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return SceneManager.objects.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Changed();
        }

        internal void Changed()
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray()) b.Refresh();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.Changed();
        }

        internal void Message(string method, params object[] args)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray()) b.Send(method, args);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too; Unity's GetComponentInChildren skips components
            // on inactive objects unless asked to include them.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            // Here too inactive objects count, unlike Unity's default.
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject go = new GameObject(name) { tag = tag, active = active };
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform._parent = parent;
            parent?.children.Add(go.transform);
            map[this] = go;
            map[transform] = go.transform;
            foreach (Component c in components.Skip(1))
            {
                Component k = (Component)Activator.CreateInstance(c.GetType());
                k.gameObject = go;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(map, go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal virtual void Tick() { }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                gameObject.Changed();
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value.normalized : Quaternion.Inverse(_parent.rotation) * value.normalized; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true, awoken, started, live;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; Refresh(); }
        }

        /// <summary>
        /// Brings the script in line with its object: Awake once the object is first active, then
        /// OnEnable or OnDisable as it comes to run or stops.
        /// </summary>
        internal void Refresh()
        {
            if (PlayerLoop.building) return;
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            bool on = _enabled && awoken && gameObject.activeInHierarchy;
            if (on == live) return;
            live = on;
            Send(on ? "OnEnable" : "OnDisable");
        }

        internal void Send(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script method reaches the caller and stops the frame; Unity
                // logs it and carries on.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Schedule(this, methodName, null, time);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.pending.RemoveAll(p => p.routine == routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.pending.RemoveAll(p => p.owner == this && p.routine != null);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }
}
