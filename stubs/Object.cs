// Stand-in for the Unity engine: objects, game objects, components and the scene that holds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity names the copy with a "(Clone)" suffix and calls its Awake at once. Here the name
        /// is kept, and Awake waits for the next Step.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Unity destroys at the end of the frame. This stub removes the object or component at
        /// once, children included.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.Remove();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            // As in a loaded scene, serialized collections, strings and events start empty rather than null.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) != null || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                {
                    continue;
                }
                if (type.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type == typeof(string))
                {
                    field.SetValue(component, "");
                }
                else if (typeof(UnityEvent).IsAssignableFrom(type) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
            return (T)Attach(component);
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.Where(child => child.gameObject.activeSelf)
                .SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// A tag that is not defined gives an empty array here, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();

        /// <summary>
        /// By default Unity logs an error when no script has the method. This stub then does
        /// nothing.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                script.Call(methodName, value);
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            foreach (Component component in components.Skip(1))
            {
                copy.Attach(component.Copy());
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Remove();
            }
            destroyed = true;
            components.ForEach(component => component.destroyed = true);
            scene.Remove(this);
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal Component Copy()
        {
            // This is a shallow copy. Fields pointing at objects inside the copied hierarchy still
            // point at the originals, where Unity remaps them to the clone, and reference fields
            // such as events are shared.
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour script)
            {
                script.awoken = script.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Unity logs an error and starts nothing on an inactive object. This stub runs the routine
        /// anyway.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Run();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Host.coroutines.Where(c => c.owner == this).ToArray())
            {
                coroutine.Stop();
            }
        }

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    /// <summary>
    /// Children follow their parent's position; the parent's rotation and scale are not applied to them.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
