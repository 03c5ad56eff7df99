// Stand-in for Unity's animation, particles and colliders (UnityEngine): they keep the state the code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public string trigger { get; private set; }
        public void Play(string stateName) => state = stateName;
        public void SetTrigger(string name) => trigger = name;
    }

    public class AnimationState
    {
        public float normalizedTime, speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new();
        public bool isPlaying { get; private set; }
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
        /// <summary>
        /// Always returns true, even with no clip, whereas Unity's Play returns false when there is
        /// no default clip.
        /// </summary>
        public bool Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
}
