// Stands in for Unity's engine: the clock. It is simulated: the host advances it one fixed step a
// frame (EngineHost.Frame), so runs are fast and repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        static float _timeScale = 1f;
        internal static double _time;
        internal static double _unscaledTime;
        internal static float _deltaTime;
        internal static float _unscaledDeltaTime;

        /// <summary>Scaled seconds since the last frame: the host's step times timeScale.</summary>
        public static float deltaTime => _deltaTime;

        /// <summary>Seconds since the last frame, whatever timeScale is.</summary>
        public static float unscaledDeltaTime => _unscaledDeltaTime;

        /// <summary>Scaled seconds since the start.</summary>
        public static float time => (float)_time;

        public static float timeScale
        {
            get => _timeScale;
            set => _timeScale = value;
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void _Reset()
        {
            _time = 0;
            _unscaledTime = 0;
            _deltaTime = 0f;
            _unscaledDeltaTime = 0f;
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        internal static void _Advance(float step)
        {
            _unscaledTime += step;
            _unscaledDeltaTime = step;
            _deltaTime = step * _timeScale;
            _time += _deltaTime;
        }
    }
}
