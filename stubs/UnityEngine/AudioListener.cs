// Stands in for Unity's engine: the listener; its volume is the game's master volume (kept, not heard).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        static float _volume = 1f;

        public static float volume
        {
            get => _volume;
            set => _volume = value;
        }
    }
}
