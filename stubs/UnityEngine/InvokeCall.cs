// Stands in for Unity's engine: a method named to MonoBehaviour.Invoke, due at a scaled time.
namespace UnityEngine
{
    internal sealed class InvokeCall
    {
        internal readonly MonoBehaviour _target;
        internal readonly string _method;
        internal readonly double _due;

        internal InvokeCall(MonoBehaviour target, string method, double due)
        {
            _target = target;
            _method = method;
            _due = due;
        }
    }
}
