// Stands in for Unity's engine: a UI transform with anchors and a size. Its rect comes from
// sizeDelta and the stretch of its anchors over the parent's rect; anchoredPosition is the
// local position measured from the anchors. Nothing is laid out or drawn.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1,
        }

        public enum Edge
        {
            Left = 0,
            Right = 1,
        }

        [SerializeField]
        internal Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField]
        internal Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField]
        internal Vector2 _sizeDelta = new Vector2(100f, 100f);
        [SerializeField]
        internal Vector2 _pivot = new Vector2(0.5f, 0.5f);

        /// <summary>Changing the anchors keeps anchoredPosition, as in Unity.</summary>
        public Vector2 anchorMin
        {
            get => _anchorMin;
            set
            {
                Vector2 kept = anchoredPosition;
                _anchorMin = value;
                anchoredPosition = kept;
            }
        }

        public Vector2 anchorMax
        {
            get => _anchorMax;
            set
            {
                Vector2 kept = anchoredPosition;
                _anchorMax = value;
                anchoredPosition = kept;
            }
        }

        public Vector2 sizeDelta
        {
            get => _sizeDelta;
            set => _sizeDelta = value;
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = _AnchorReference();
                return new Vector2(_localPosition.x - reference.x, _localPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = _AnchorReference();
                _localPosition = new Vector3(value.x + reference.x, value.y + reference.y, _localPosition.z);
            }
        }

        /// <summary>The rectangle in local space, around the pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 parentSize = _ParentSize();
                float width = _sizeDelta.x + (_anchorMax.x - _anchorMin.x) * parentSize.x;
                float height = _sizeDelta.y + (_anchorMax.y - _anchorMin.y) * parentSize.y;
                return new Rect(-_pivot.x * width, -_pivot.y * height, width, height);
            }
        }

        /// <summary>Sets the size along axis, whatever the anchors stretch.</summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 parentSize = _ParentSize();
            if (axis == Axis.Horizontal)
            {
                _sizeDelta.x = size - parentSize.x * (_anchorMax.x - _anchorMin.x);
            }
            else
            {
                _sizeDelta.y = size - parentSize.y * (_anchorMax.y - _anchorMin.y);
            }
        }

        /// <summary>Anchors to the parent's left or right edge, inset from it, with the given width.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool end = edge == Edge.Right;
            float anchor = end ? 1f : 0f;
            anchorMin = new Vector2(anchor, _anchorMin.y);
            anchorMax = new Vector2(anchor, _anchorMax.y);
            _sizeDelta.x = size;
            Vector2 position = anchoredPosition;
            position.x = end ? -inset - size * (1f - _pivot.x) : inset + size * _pivot.x;
            anchoredPosition = position;
        }

        Vector2 _ParentSize()
        {
            if (_parent is RectTransform p)
            {
                Rect r = p.rect;
                return new Vector2(r.width, r.height);
            }
            return Vector2.zero;
        }

        // Where the pivot sits in the parent's space when anchoredPosition is zero.
        Vector2 _AnchorReference()
        {
            if (!(_parent is RectTransform p))
            {
                return Vector2.zero;
            }
            Rect r = p.rect;
            float ax = _anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x;
            float ay = _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y;
            return new Vector2(r.x + r.width * ax, -p._pivot.y * r.height + r.height * ay);
        }
    }
}
