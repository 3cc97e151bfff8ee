// Stand-in for UnityEngine's AudioClip and AudioSource (the Unity engine can't be had here): no sound is
// made; a source counts as playing for the clip's length of unscaled time (a looping one until Stop),
// a one-shot too.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = (float)lengthSamples / frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        // Stand-in only: the clip of the last PlayOneShot, for a test to read.
        public AudioClip lastOneShotClip { get; private set; }

        private bool playing;
        private float playStart;
        private float oneShotEnd;

        public bool isPlaying
        {
            get
            {
                if (Time.unscaledTime < oneShotEnd)
                    return true;
                return playing && clip != null && (loop || Time.unscaledTime < playStart + clip.length);
            }
        }

        public void Play()
        {
            playing = true;
            playStart = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShotClip = clip;
            if (Time.unscaledTime + clip.length > oneShotEnd)
                oneShotEnd = Time.unscaledTime + clip.length;
        }
    }
}
