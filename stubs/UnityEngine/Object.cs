// A stand-in for the Unity engine: objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        /// <summary>
        /// Only a GameObject can be copied here; any other Object fails the cast, unlike Unity,
        /// which also clones components.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var behaviour in copy.Tree().SelectMany(o => o._components).OfType<MonoBehaviour>())
                behaviour.Call("Awake");
            return copy;
        }

        /// <summary>
        /// Anything but a live GameObject is ignored, so components are never removed, unlike
        /// Unity, which destroys components too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject && gameObject)
                Host.Remove(gameObject, true);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _inScene;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.Add(this);
        }

        public Transform transform => (Transform)_components[0];
        public bool activeSelf { get; private set; } = true;
        internal bool Active => activeSelf && (transform.parent == null || transform.parent.gameObject.Active);

        /// <summary>
        /// This only sets the flag, with no OnEnable or OnDisable call on behaviours, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => _components.OfType<T>().FirstOrDefault();

        public Component GetComponent(string type) => _components.FirstOrDefault(c => c.GetType().Name == type);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public static GameObject Find(string name) => Host.Objects().FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects().Where(o => o.tag == tag).ToArray();

        internal IEnumerable<GameObject> Tree() => transform._children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var component in _components.Skip(1))
                copy.Attach(component.Clone());
            foreach (var child in transform._children.ToList())
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            if (_inScene)
                Host._components.Add(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public Component GetComponent(string type) => gameObject.GetComponent(type);

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        public static void print(object message) => Console.WriteLine(message);

        // Calls this behaviour's method of that name, public or not, with the value where it takes one.
        internal void Call(string method, object value = null)
        {
            var info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Re-parenting keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => _parent;
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        /// <summary>
        /// Only direct children whose name matches exactly are found; Unity's lookup also follows
        /// slash-separated paths.
        /// </summary>
        public Transform FindChild(string name) => _children.FirstOrDefault(c => c.name == name);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class ExecuteInEditModeAttribute : Attribute { }

    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }
}
