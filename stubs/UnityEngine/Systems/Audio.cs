// Stand-in for UnityEngine's AudioSource and AudioClip (engine not available here).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Seconds; settable here since there are no audio assets.
        public float length;
    }

    // Plays silently for clip.length seconds of real time.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1;
        private bool playing;
        private bool paused;
        private float _time;

        public bool isPlaying { get { return playing && !paused; } }

        public float time { get { return _time; } set { _time = value; } }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            _time = 0;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            _time = 0;
        }

        public void Pause()
        {
            paused = playing;
        }

        internal void Advance(float dt)
        {
            if (!isPlaying)
            {
                return;
            }
            if (clip == null)
            {
                Stop();
                return;
            }
            _time += dt;
            if (_time >= clip.length)
            {
                if (loop)
                {
                    _time = clip.length > 0 ? _time % clip.length : 0;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
