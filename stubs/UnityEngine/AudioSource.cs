// Stands in for Unity's engine: a sound player. Nothing is heard: after Play it counts as playing
// for its clip's length in unscaled time (sound goes on while the game is paused), until Stop or
// until its object is deactivated. With playOnAwake it plays each time it comes alive.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_audioClip;
        [SerializeField]
        bool m_PlayOnAwake = true;
        [SerializeField]
        float m_Volume = 1f;
        [SerializeField]
        float m_Pitch = 1f;
        bool _playing;
        double _startTime;
        // Where the next Play starts, when time was set while stopped.
        float _startAt;

        public AudioClip clip
        {
            get => m_audioClip;
            set => m_audioClip = value;
        }

        public bool playOnAwake
        {
            get => m_PlayOnAwake;
            set => m_PlayOnAwake = value;
        }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        public float pitch
        {
            get => m_Pitch;
            set => m_Pitch = value;
        }

        public bool isPlaying => _playing && m_audioClip != null && Time._unscaledTime - _startTime < m_audioClip.length;

        /// <summary>The playing position in seconds; set while stopped, it is where the next Play starts.</summary>
        public float time
        {
            get => isPlaying ? (float)(Time._unscaledTime - _startTime) : _startAt;
            set
            {
                if (isPlaying)
                {
                    _startTime = Time._unscaledTime - value;
                }
                else
                {
                    _startAt = value;
                }
            }
        }

        public void Play()
        {
            _playing = m_audioClip != null;
            _startTime = Time._unscaledTime - _startAt;
            _startAt = 0f;
        }

        public void Stop()
        {
            _playing = false;
            _startAt = 0f;
        }
    }
}
