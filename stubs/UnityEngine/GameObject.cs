// Stand-in for the Unity engine: game objects, components and the transform hierarchy, with the
// messages that the engine sends to scripts (through Engine, the loop that Unity runs).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (null == transform.parent || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<Component> components => _components;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            _components.Add(transform);
            Engine.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            _components.Add(component);
            if (activeInHierarchy)
                Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name on every script of this object: one taking the value, or
        /// one taking no parameter.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.Call(behaviour, methodName, value);
            if (!received)
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
        }

        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public int childCount => _children.Count;

        public Vector3 position
        {
            // Here the parent's position is only added to the local one; Unity also applies the
            // parent's rotation and scale.
            get { return null == parent ? localPosition : parent.position + localPosition; }
            set { localPosition = null == parent ? value : value - parent.position; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// The local position is kept, so the world position changes; Unity's SetParent keeps the
        /// world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
            if (was != gameObject.activeInHierarchy)
                Engine.Activate(gameObject, !was);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls nothing in this stub; Unity calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awake;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(this, routine);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _root;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool _done;
    }

    /// <summary>
    /// Yielding this waits for the next frame here, as any value that is not an enumerator does;
    /// Unity resumes at the end of the same frame.
    /// </summary>
    public sealed class WaitForEndOfFrame
    {
    }
}
