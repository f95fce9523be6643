// Stands in for Unity's engine: a GameObject, holding a Transform (or RectTransform) and its
// other components. Lifecycle calls (Awake, OnEnable, OnDisable...) are made through EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _dontDestroyOnLoad;

        /// <summary>A new active root object in the loaded scene.</summary>
        public GameObject(string name) : this(name, false)
        {
            EngineHost._roots.Add(this);
        }

        /// <summary>A GameObject in no scene yet (Instantiate places the copy once it is whole).</summary>
        internal GameObject(string name, bool withRectTransform)
        {
            this.name = name;
            _transform = withRectTransform ? new RectTransform() : new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
        }

        public GameObject gameObject => this;

        public Transform transform => _transform;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy);

        /// <summary>Activates or deactivates the object; behaviours in it get Awake/OnEnable or OnDisable as their hierarchy comes alive or goes.</summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was && !now)
            {
                EngineHost._Deactivated(this);
            }
            else if (!was && now)
            {
                EngineHost._Activated(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)_AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>The object's T components, in order (the Transform first).</summary>
        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        /// <summary>The T components of this object and all below it, depth first; without includeInactive only those of active objects.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                _Collect(this, found, includeInactive);
            }
            return found.ToArray();
        }

        static void _Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go._activeSelf)
            {
                return;
            }
            foreach (Component c in go._components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go._transform._children)
            {
                _Collect(child._gameObject, found, includeInactive);
            }
        }

        internal Component _GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a component of the given type, first adding what its [RequireComponent] asks for.
        /// A RectTransform takes the Transform's place. The new component comes alive at once
        /// when the object is alive (not while a scene is being built, not in a prefab).
        /// </summary>
        internal Component _AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (_GetComponent(need.m_Type0) == null)
                {
                    _AddComponent(need.m_Type0);
                }
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return _ReplaceTransform(type);
            }
            Component c = _NewComponent(type);
            EngineHost._ComponentAdded(c);
            return c;
        }

        /// <summary>Makes a component of the given type on this object with no lifecycle call: its constructor and field initialisers run.</summary>
        internal Component _NewComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            return c;
        }

        Transform _ReplaceTransform(Type type)
        {
            Transform old = _transform;
            if (type.IsInstanceOfType(old))
            {
                return old;
            }
            var t = (Transform)Activator.CreateInstance(type, true);
            t._gameObject = this;
            t._localPosition = old._localPosition;
            t._localRotation = old._localRotation;
            t._localScale = old._localScale;
            t._parent = old._parent;
            t._children.AddRange(old._children);
            foreach (Transform child in t._children)
            {
                child._parent = t;
            }
            if (old._parent != null)
            {
                List<Transform> siblings = old._parent._children;
                siblings[siblings.IndexOf(old)] = t;
            }
            _components[_components.IndexOf(old)] = t;
            _transform = t;
            return t;
        }
    }
}
