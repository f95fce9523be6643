// Stands in for Unity's engine: an Animator. Nothing is animated; parameters start the clips a
// builder attached (AddClip), whose events call methods as the game's own clips would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField]
        RuntimeAnimatorController m_Controller;
        [SerializeField]
        List<AnimationEventClip> m_Clips = new List<AnimationEventClip>();
        readonly Dictionary<string, int> _parameters = new Dictionary<string, int>();
        ClipPlayback _playback;

        public float speed { get; set; } = 1f;

        [SerializeField]
        AnimatorUpdateMode m_UpdateMode;

        public AnimatorUpdateMode updateMode
        {
            get => m_UpdateMode;
            set => m_UpdateMode = value;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set => m_Controller = value;
        }

        /// <summary>Plays the clip attached to that trigger.</summary>
        public void SetTrigger(string name)
        {
            _Play(c => c._key == name && c._value == null);
        }

        /// <summary>When the value changes: true plays the clip attached to the parameter without a value; either plays a clip attached to 1 (true) or 0 (false).</summary>
        public void SetBool(string name, bool value)
        {
            if (_Changed(name, value ? 1 : 0))
            {
                _Play(c => c._key == name && (c._value == null ? value : (c._value != 0) == value));
            }
        }

        /// <summary>When the value changes: plays the clip attached to that value, else the one attached to the parameter without a value.</summary>
        public void SetInteger(string name, int value)
        {
            if (_Changed(name, value) && !_Play(c => c._key == name && c._value == value))
            {
                _Play(c => c._key == name && c._value == null);
            }
        }

        /// <summary>Host side (not Unity API): attaches a clip to a trigger, or to a bool set true, or to an integer set to any value.</summary>
        public void AddClip(string parameter, float length, params (float time, string method)[] events)
        {
            m_Clips.Add(new AnimationEventClip(parameter, null, length, AnimationEventClip._WithoutArguments(events)));
        }

        /// <summary>Host side (not Unity API): attaches a clip to an integer parameter's value (or a bool's: 1 true, 0 false).</summary>
        public void AddClip(string parameter, int value, float length, params (float time, string method)[] events)
        {
            m_Clips.Add(new AnimationEventClip(parameter, value, length, AnimationEventClip._WithoutArguments(events)));
        }

        /// <summary>Host side (not Unity API): as AddClip, with events that pass an int, float or string argument (or null for none).</summary>
        public void AddClip(string parameter, float length, (float time, string method, object argument) first, params (float time, string method, object argument)[] more)
        {
            m_Clips.Add(new AnimationEventClip(parameter, null, length, _Join(first, more)));
        }

        /// <summary>Host side (not Unity API): as AddClip for a value, with events that pass an int, float or string argument (or null for none).</summary>
        public void AddClip(string parameter, int value, float length, (float time, string method, object argument) first, params (float time, string method, object argument)[] more)
        {
            m_Clips.Add(new AnimationEventClip(parameter, value, length, _Join(first, more)));
        }

        static (float, string, object)[] _Join((float, string, object) first, (float, string, object)[] more)
        {
            var events = new List<(float, string, object)> { first };
            events.AddRange(more);
            return events.ToArray();
        }

        bool _Changed(string name, int value)
        {
            if (_parameters.TryGetValue(name, out int old) && old == value)
            {
                return false;
            }
            _parameters[name] = value;
            return true;
        }

        bool _Play(Predicate<AnimationEventClip> match)
        {
            AnimationEventClip clip = m_Clips.Find(match);
            if (clip == null)
            {
                return false;
            }
            (_playback ??= new ClipPlayback(this))._Start(clip);
            return true;
        }
    }
}
