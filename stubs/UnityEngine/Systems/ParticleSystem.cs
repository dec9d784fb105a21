// Stand-in for UnityEngine's ParticleSystem (engine not available here).
namespace UnityEngine
{
    // Emits nothing; it is alive from Play for duration seconds, or until stopped when looping.
    public class ParticleSystem : Component
    {
        public float duration = 5;
        public bool loop = true;
        public bool playOnAwake = true;
        private bool playing;
        private bool paused;
        private float _time;

        public bool isPlaying { get { return playing && !paused; } }

        public float time { get { return _time; } }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (!p.playing)
                {
                    p._time = 0;
                }
                p.playing = true;
                p.paused = false;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                p.playing = false;
                p.paused = false;
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                p.paused = p.playing;
            }
        }

        /// <summary>
        /// This stub does nothing, because no particles exist, where Unity removes the system's
        /// live particles.
        /// </summary>
        public void Clear(bool withChildren = true)
        {
        }

        /// <summary>
        /// Here alive means only that the playing flag is set, where Unity also counts particles
        /// that are still alive after Stop.
        /// </summary>
        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (p.playing)
                {
                    return true;
                }
            }
            return false;
        }

        // Advances by t seconds and leaves the system paused, as Unity does.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (restart)
                {
                    p._time = 0;
                }
                p.playing = true;
                p.paused = false;
                p.Advance(t);
                p.paused = p.playing;
            }
        }

        internal void Advance(float dt)
        {
            if (!isPlaying)
            {
                return;
            }
            _time += dt;
            if (!loop && _time >= duration)
            {
                playing = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
        }
    }
}
