// Stands in for Unity's engine: a rectangle.
namespace UnityEngine
{
    public struct Rect
    {
        float _x, _y, _width, _height;

        public Rect(float x, float y, float width, float height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        public float x { get => _x; set => _x = value; }
        public float width { get => _width; set => _width = value; }
        public float height { get => _height; set => _height = value; }

        /// <summary>The left edge; setting it keeps the right edge where it is.</summary>
        public float xMin
        {
            get => _x;
            set
            {
                float right = xMax;
                _x = value;
                _width = right - _x;
            }
        }

        /// <summary>The right edge; setting it keeps the left edge where it is.</summary>
        public float xMax
        {
            get => _x + _width;
            set => _width = value - _x;
        }
    }
}
