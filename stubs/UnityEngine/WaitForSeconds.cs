// Stands in for Unity's engine: a coroutine yielding this waits that many seconds of scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }
}
