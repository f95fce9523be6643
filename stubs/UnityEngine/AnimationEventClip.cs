// Stands in for Unity's engine: an animation clip as far as the game can tell: what starts it (an
// Animator parameter, or an Animation clip name), its length, and its events: at set times it
// calls named methods on the GameObject's MonoBehaviours (with an int, float or string argument
// if one is given).
using System;

namespace UnityEngine
{
    internal sealed class AnimationEventClip
    {
        internal readonly string _key;
        internal readonly int? _value;
        internal readonly float _length;
        internal readonly (float time, string method, object argument)[] _events;

        internal AnimationEventClip(string key, int? value, float length, (float time, string method, object argument)[] events)
        {
            _key = key;
            _value = value;
            _length = length;
            _events = (((float, string, object)[])events.Clone());
            Array.Sort(_events, (a, b) => a.time.CompareTo(b.time));
        }

        internal static (float, string, object)[] _WithoutArguments((float time, string method)[] events)
        {
            return Array.ConvertAll(events, e => (e.time, e.method, (object)null));
        }
    }
}
