// Stands in for Unity's engine: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        // Awake has been called (or, for an engine part, it has come alive once).
        internal bool _awoken;
        // OnEnable has been called and OnDisable not since: active, enabled and alive.
        internal bool _live;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject._transform;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => _gameObject.GetComponentsInChildren<T>(includeInactive);
    }
}
