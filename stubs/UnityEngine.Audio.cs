// Stand-in for Unity's audio mixer (UnityEngine.Audio): a snapshot that the sound code moves to.
using UnityEngine;

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) { Debug.Log("audio snapshot " + name + " over " + timeToReach + "s"); }
    }
}
