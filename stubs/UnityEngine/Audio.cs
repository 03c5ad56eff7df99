// Stand-in for Unity's audio (UnityEngine): AudioSource.Play prints "♪ <clip name>" unless AudioListener.volume is 0.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { AudioClip() { } }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, even after a clip would have ended in Unity.
            isPlaying = true;
            if (AudioListener.volume != 0) Console.WriteLine("♪ " + (clip != null ? clip.name : gameObject.name));
        }

        public void Stop() => isPlaying = false;
    }
}
