// Stands in for Unity's engine: an audio mixer. Nothing is heard; exposed parameters are kept.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _parameters[name] = value;
            return true;
        }

        /// <summary>The value last set for name; false if none was.</summary>
        public bool GetFloat(string name, out float value) => _parameters.TryGetValue(name, out value);
    }
}
