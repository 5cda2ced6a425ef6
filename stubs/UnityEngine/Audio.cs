// Stand-in for the Unity engine (UnityEngine): audio clips, sources and the listener; no sound, state only.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// A clip not made through Create reports a fixed 120 seconds here, while in Unity its
        /// length comes from its audio data.
        /// </summary>
        public float length { get; private set; } = 120f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        private AudioClip current;
        [NonSerialized] private bool playing;
        [NonSerialized] private bool paused;
        [NonSerialized] private float position;
        [NonSerialized] private float startedAt;

        public AudioClip clip
        {
            get { return current; }
            set
            {
                Stop();
                current = value;
            }
        }

        public bool isPlaying
        {
            get { return playing && !paused && (loop || Elapsed() < ClipLength()); }
        }

        public float time
        {
            get
            {
                if (!playing || paused)
                {
                    return position;
                }
                float elapsed = Elapsed();
                float length = ClipLength();
                if (loop)
                {
                    return length > 0f ? elapsed % length : 0f;
                }
                return elapsed < length ? elapsed : 0f;
            }
            set
            {
                position = value;
                startedAt = Time.time;
            }
        }

        public void Play()
        {
            if (current == null)
            {
                return;
            }
            position = isPlaying ? 0f : time;
            startedAt = Time.time;
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
        }

        public void Pause()
        {
            if (playing && !paused)
            {
                position = time;
                paused = true;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                startedAt = Time.time;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(go, clip.length);
        }

        private float Elapsed()
        {
            return paused ? position : position + (Time.time - startedAt);
        }

        private float ClipLength()
        {
            return current != null ? current.length : 0f;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
