// Stands in for Unity's engine: the clip an Animator or Animation is playing. EngineHost advances
// it each frame by scaled time (times the Animator's speed) while its component is active and
// enabled, and it calls each event's method as the clip passes the event's time.
using System;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class ClipPlayback
    {
        readonly Behaviour _owner;
        AnimationEventClip _clip;
        float _time;
        int _nextEvent;

        internal ClipPlayback(Behaviour owner)
        {
            _owner = owner;
        }

        internal bool _Unscaled => _owner is Animator animator && animator.updateMode == AnimatorUpdateMode.UnscaledTime;

        internal bool _IsPlaying => _clip != null && !_owner._destroyed;

        /// <summary>Plays clip from its start, in place of what was playing.</summary>
        internal void _Start(AnimationEventClip clip)
        {
            _clip = clip;
            _time = 0f;
            _nextEvent = 0;
            if (!EngineHost._playing.Contains(this))
            {
                EngineHost._playing.Add(this);
            }
        }

        internal void _Advance(float deltaTime)
        {
            if (!_IsPlaying || !_owner._isActiveAndEnabled)
            {
                return;
            }
            AnimationEventClip clip = _clip;
            _time += deltaTime * (_owner is Animator animator ? animator.speed : 1f);
            while (_clip == clip && _nextEvent < clip._events.Length && clip._events[_nextEvent].time <= _time)
            {
                _Fire(clip._events[_nextEvent++]);
            }
            if (_clip == clip && _time >= clip._length && _nextEvent >= clip._events.Length)
            {
                _clip = null;
            }
        }

        // As Unity's animation events: every MonoBehaviour of the GameObject with that method gets the call.
        void _Fire((float time, string method, object argument) e)
        {
            bool received = false;
            foreach (Component c in _owner._gameObject._components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b._destroyed)
                {
                    continue;
                }
                int count = e.argument == null ? 0 : 1;
                MethodInfo method = BehaviourMethods.Find(b.GetType(), e.method, count) ?? BehaviourMethods.Find(b.GetType(), e.method, 1 - count);
                if (method == null)
                {
                    continue;
                }
                received = true;
                object[] arguments = null;
                if (method.GetParameters().Length == 1)
                {
                    Type type = method.GetParameters()[0].ParameterType;
                    object value = e.argument == null ? (type.IsValueType ? Activator.CreateInstance(type) : null) : Convert.ChangeType(e.argument, type);
                    arguments = new[] { value };
                }
                EngineHost.Call(b, method, arguments);
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + e.method + "' on '" + _owner.name + "' has no receiver!");
            }
        }
    }
}
