// Stands in for Unity's engine: a running coroutine of a MonoBehaviour. EngineHost steps it once
// a frame after Update, when what it last yielded is over: null or anything else (the next
// frame), WaitForSeconds (scaled time), another Coroutine or IEnumerator (until that one ends),
// a WWW (its request is made there and then; the next frame) or an AsyncOperation (until done).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour _owner;
        readonly IEnumerator _routine;
        internal bool _done;
        long _resumeFrame;
        double _resumeTime;
        Coroutine _waitFor;
        AsyncOperation _waitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        internal bool _IsReady => _resumeFrame <= EngineHost._frameCount
            && Time._time >= _resumeTime - 1E-05
            && (_waitFor == null || _waitFor._done)
            && (_waitOperation == null || _waitOperation._isDone);

        /// <summary>Runs the routine to its next yield and notes what to wait for; an exception is logged and ends it.</summary>
        internal void _Step()
        {
            bool more = EngineHost._Guard(() => _routine.MoveNext(), false);
            if (!more)
            {
                _done = true;
                return;
            }
            object yielded = _routine.Current;
            _resumeFrame = EngineHost._frameCount + 1;
            _resumeTime = 0;
            _waitFor = null;
            _waitOperation = null;
            switch (yielded)
            {
                case WaitForSeconds wait:
                    _resumeTime = Time._time + wait._seconds;
                    break;
                case Coroutine other:
                    _waitFor = other;
                    break;
                case IEnumerator nested:
                    _waitFor = EngineHost._StartCoroutine(_owner, nested);
                    break;
                case WWW request:
                    request._Complete();
                    break;
                case AsyncOperation operation:
                    _waitOperation = operation;
                    break;
            }
        }
    }
}
