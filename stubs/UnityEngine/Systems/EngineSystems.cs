// Stand-in for the engine's per-frame systems (physics, animators, audio, particles, input) behind UnityEngine's Engine frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        // Unordered pairs of colliders, compared by reference.
        private sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y)
            {
                return (ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)) || (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));
            }

            public int GetHashCode((Collider, Collider) p)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item1) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item2);
            }
        }

        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());
        private static HashSet<object> liveAudio = new HashSet<object>(ReferenceEqualityComparer.Instance);
        private static HashSet<object> liveParticles = new HashSet<object>(ReferenceEqualityComparer.Instance);

        // Stand-in-only input: pointer position and button 0 (also touch 0) held or not.
        public static void SetMouse(Vector3 position, bool down)
        {
            Input.SetMouse(position, down);
        }

        // Stand-in-only input: a key held down or released.
        public static void SetKey(KeyCode key, bool down)
        {
            Input.SetKey(key, down);
        }

        // Stand-in-only input: a key pressed for the next frame and released the frame after.
        public static void PressKey(KeyCode key)
        {
            Input.SetKey(key, true);
            Input.tapped.Add(key);
        }

        static partial void PhysicsStep(float fixedDt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                rb.Move(fixedDt);
            }
            List<Collider> live = Physics.Live(Physics.AllLayers);
            HashSet<object> liveSet = new HashSet<object>(live, ReferenceEqualityComparer.Instance);
            Shape[] shapes = new Shape[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                shapes[i] = live[i].WorldShape();
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(new PairComparer());
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Here a pair needs only one trigger, where Unity sends trigger messages only
                    // when at least one of the two colliders has a Rigidbody; colliders on one
                    // object or under one shared Rigidbody are skipped.
                    if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject) || !Physics.Overlap(shapes[i], shapes[j]))
                    {
                        continue;
                    }
                    Rigidbody ra = a.attachedRigidbody;
                    if (ra != null && ReferenceEquals(ra, b.attachedRigidbody))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
            foreach ((Collider, Collider) p in touching)
            {
                // A pair whose collider was disabled, deactivated or destroyed ends without a message, as in Unity.
                if (!now.Contains(p) && liveSet.Contains(p.Item1) && liveSet.Contains(p.Item2))
                {
                    exited.Add(p);
                }
            }
            touching = now;
            // Only enter and exit messages are sent, where Unity also sends OnTriggerStay on every
            // physics step while a pair still overlaps.
            foreach ((Collider a, Collider b) in entered)
            {
                Send(a, b, "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in exited)
            {
                Send(a, b, "OnTriggerExit");
            }
        }

        private static void Send(Collider a, Collider b, string message)
        {
            if (a != null && b != null)
            {
                a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            }
            if (a != null && b != null)
            {
                b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
            }
        }

        static partial void SystemsStep(float dt)
        {
            Input.NextFrame();
            foreach (Animator an in Object.FindObjectsOfType<Animator>())
            {
                an.Advance(Time.deltaTime);
            }
            // Sources and systems that became active start if playOnAwake; ones that went inactive stop.
            AudioSource[] sources = Object.FindObjectsOfType<AudioSource>();
            Track(liveAudio, sources, s => { if (s.playOnAwake) s.Play(); }, s => s.Stop());
            foreach (AudioSource s in sources)
            {
                s.Advance(Time.unscaledDeltaTime);
            }
            ParticleSystem[] systems = Object.FindObjectsOfType<ParticleSystem>();
            Track(liveParticles, systems, p => { if (p.playOnAwake) p.Play(false); }, p => p.Stop(false));
            foreach (ParticleSystem p in systems)
            {
                p.Advance(Time.deltaTime);
            }
        }

        private static void Track<T>(HashSet<object> seen, T[] now, Action<T> entered, Action<T> left) where T : Object
        {
            HashSet<object> next = new HashSet<object>(now, ReferenceEqualityComparer.Instance);
            foreach (object o in seen)
            {
                T t = (T)o;
                if (!next.Contains(o) && t != null)
                {
                    left(t);
                }
            }
            foreach (T t in now)
            {
                if (!seen.Contains(t))
                {
                    entered(t);
                }
            }
            seen.Clear();
            seen.UnionWith(next);
        }

        static partial void SystemsReset()
        {
            Input.Reset();
            touching.Clear();
            liveAudio.Clear();
            liveParticles.Clear();
        }
    }
}
