// Stand-in for the Unity engine, written from its callers in src/, example/ and tests/: not the engine, nor a port of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool Alive => !destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.pending.Add(obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        // Copies the whole tree with its components' public fields; lists become new lists, and a
        // reference into the copied tree points at the copy.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Instantiate(original, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
                map[component] = copy.Attach(component.GetType());
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object copy))
                return copy;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copied.Add(Map(item, map));
                return copied;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unity reads a name with slashes as a path. Here it must equal the whole name.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // Active objects only, this one included.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Adds first each component that [RequireComponent] asks for and the object lacks.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(require.type.IsInstanceOfType))
                    AddComponent(require.type);
            return Attach(type);
        }

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal void Kill()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Kill();
            destroyed = true;
            transform.parent?.children.Remove(transform);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Alive => gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);

        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
