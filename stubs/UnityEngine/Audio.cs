// Stand-in for the Unity engine: sound as a device, plain. A source plays its clip for the clip's
// length (looping or not) and prints "[sound] CLIP" when it starts; nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public float time;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0f;
            UnPause();
        }

        public void UnPause()
        {
            if (!enabled || clip == null) return;
            isPlaying = true;
            Console.WriteLine("[sound] " + clip.name);
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        /// <summary>Sound plays in real time, whatever the time scale.</summary>
        internal override void Tick()
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time = clip.length > 0f ? time % clip.length : 0f;
            else Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
