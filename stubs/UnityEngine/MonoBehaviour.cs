// Stands in for Unity's engine: a script component. EngineHost calls its Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy and OnApplicationPause as Unity orders them, and runs
// its coroutines and Invokes.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        /// <summary>Runs routine to its first yield now, then on from frame to frame. Not on an inactive object (logged, as in Unity).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new System.ArgumentNullException(nameof(routine));
            }
            if (!_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineHost._StartCoroutine(this, routine);
        }

        /// <summary>Starts the coroutine this behaviour's method of that name (no arguments) returns.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = BehaviourMethods.Find(GetType(), methodName, 0);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)EngineHost.Call(this, method, null));
        }

        /// <summary>Calls this behaviour's method of that name (no arguments) after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost._invokes.Add(new InvokeCall(this, methodName, Time._time + time));
        }

        /// <summary>Cancels this behaviour's pending Invokes of the method of that name.</summary>
        public void CancelInvoke(string methodName)
        {
            EngineHost._invokes.RemoveAll(call => ReferenceEquals(call._target, this) && call._method == methodName);
        }

        /// <summary>Cancels all of this behaviour's pending Invokes.</summary>
        public void CancelInvoke()
        {
            EngineHost._invokes.RemoveAll(call => ReferenceEquals(call._target, this));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
