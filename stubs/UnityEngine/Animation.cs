// Stands in for Unity's engine: the legacy Animation component. Play starts the clip of that
// name a builder attached (AddClip), whose events call methods as the game's clips would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [SerializeField]
        List<AnimationEventClip> m_Clips = new List<AnimationEventClip>();
        ClipPlayback _playback;

        /// <summary>Plays the clip of that name from its start; false if there is none.</summary>
        public bool Play(string animation)
        {
            AnimationEventClip clip = m_Clips.Find(c => c._key == animation);
            if (clip == null)
            {
                return false;
            }
            (_playback ??= new ClipPlayback(this))._Start(clip);
            return true;
        }

        /// <summary>Host side (not Unity API): attaches a clip of that name, length and events.</summary>
        public void AddClip(string name, float length, params (float time, string method)[] events)
        {
            m_Clips.Add(new AnimationEventClip(name, null, length, AnimationEventClip._WithoutArguments(events)));
        }
    }
}
