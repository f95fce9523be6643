// Stands in for Unity's engine: position, rotation and scale in a parent/child hierarchy. World
// values go through every parent's position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField]
        internal Vector3 _localPosition;
        [SerializeField]
        internal Quaternion _localRotation = Quaternion.identity;
        [SerializeField]
        internal Vector3 _localScale = Vector3.one;
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent._InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : Quaternion._Multiply(_parent.rotation, _localRotation);
            set => _localRotation = _parent == null ? value : Quaternion._Multiply(Quaternion._Inverse(_parent.rotation), value);
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        /// <summary>Moves under parent, keeping the world position, rotation and scale.</summary>
        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>Moves under parent (null: to the scene's roots); with worldPositionStays the world position, rotation and scale stay, else the local ones.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent))
            {
                return;
            }
            bool wasActive = _gameObject.activeInHierarchy;
            Vector3 pos = position, scale = _LossyScale();
            Quaternion rot = rotation;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            else
            {
                EngineHost._roots.Remove(_gameObject);
            }
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
            }
            else
            {
                EngineHost._roots.Add(_gameObject);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                _localScale = parent == null ? scale : Vector3._Divide(scale, parent._LossyScale());
            }
            bool isActive = _gameObject.activeInHierarchy;
            if (wasActive && !isActive)
            {
                EngineHost._Deactivated(_gameObject);
            }
            else if (!wasActive && isActive)
            {
                EngineHost._Activated(_gameObject);
            }
        }

        /// <summary>Moves this transform to the given place among its siblings.</summary>
        public void SetSiblingIndex(int index)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
                _parent._children.Insert(Mathf.Clamp(index, 0, _parent._children.Count), this);
            }
            else if (EngineHost._roots.Remove(_gameObject))
            {
                EngineHost._roots.Insert(Mathf.Clamp(index, 0, EngineHost._roots.Count), _gameObject);
            }
        }

        /// <summary>A point in this transform's space, in world space.</summary>
        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 inParent = _localPosition + Quaternion._Rotate(_localRotation, Vector3._Scale(_localScale, position));
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        /// <summary>Moves by translation along this transform's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + Quaternion._Rotate(rotation, translation);
        }

        /// <summary>Turns angle degrees around axis, in this transform's own space.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            _localRotation = Quaternion._Multiply(_localRotation, Quaternion.AngleAxis(angle, axis));
        }

        internal Vector3 _InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = _parent == null ? world : _parent._InverseTransformPoint(world);
            return Vector3._Divide(Quaternion._Rotate(Quaternion._Inverse(_localRotation), inParent - _localPosition), _localScale);
        }

        /// <summary>
        /// Scales multiply axis by axis, and every rotation is left out, whereas Unity's lossyScale
        /// takes rotated parents into account: a child turned 90° about z under a parent scaled (2,
        /// 1, 1) gets (2, 1, 1) here, but about (1, 2, 1) in Unity.
        /// </summary>
        internal Vector3 _LossyScale() => _parent == null ? _localScale : Vector3._Scale(_parent._LossyScale(), _localScale);
    }
}
