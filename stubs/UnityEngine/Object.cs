// Stands in for Unity's engine: the base of everything the engine keeps (objects, components,
// assets). A destroyed object compares equal to null, as in Unity.
namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool _destroyed;

        /// <summary>The object's name; a component's name is its GameObject's.</summary>
        public string name
        {
            get => this is Component c && c._gameObject != null ? c._gameObject._name : _name;
            set
            {
                if (this is Component c && c._gameObject != null)
                {
                    c._gameObject._name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        /// <summary>
        /// A copy of original. For a GameObject or component, the whole hierarchy under its
        /// GameObject is copied (see ObjectCloner), named "name(Clone)", and comes alive at once.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)ObjectCloner._Clone(original);
        }

        /// <summary>Destroys obj at the end of the frame (a GameObject with its children).</summary>
        public static void Destroy(Object obj)
        {
            EngineHost._DestroyLater(obj);
        }

        /// <summary>Destroys obj now.</summary>
        public static void DestroyImmediate(Object obj)
        {
            EngineHost._DestroyNow(obj);
        }

        /// <summary>Keeps a root GameObject (or a component's root GameObject) through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c._gameObject : target as GameObject;
            if (go == null)
            {
                return;
            }
            if (go._transform._parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go._dontDestroyOnLoad = true;
        }

        internal Object _MemberwiseCopy() => (Object)MemberwiseClone();

        static bool _IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = _IsNull(x), yNull = _IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !_IsNull(exists);

        public override string ToString() => name;
    }
}
