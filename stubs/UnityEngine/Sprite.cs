// Stands in for Unity's engine: an image asset. There are no pixels; a sprite has a name and,
// if the host gives one, a size in pixels (Image.SetNativeSize reads it).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite()
        {
        }

        /// <summary>Host side (not Unity API): a sprite of that name and pixel size.</summary>
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(0f, 0f, width, height);
        }

        public Rect rect { get; }
    }
}
