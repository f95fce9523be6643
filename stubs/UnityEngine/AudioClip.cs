// Stands in for Unity's engine: a sound asset. There is no sound; it has a name and a length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Host side (not Unity API): a clip of that name lasting length seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }
}
