// Stand-in for UnityEngine's Animator, AnimatorStateInfo and AnimatorTransitionInfo (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private string name;
        private float time;

        internal AnimatorStateInfo(string name, float time)
        {
            this.name = name;
            this.time = time;
        }

        public float normalizedTime { get { return time; } }

        // Every state lasts one second per loop here.
        public float length { get { return 1f; } }

        public bool IsName(string stateName)
        {
            return name != null && (stateName == name || stateName == "Base Layer." + name);
        }
    }

    // There are no transitions here, so every value is zero.
    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get { return 0f; } }
    }

    // No controller assets: states change only by Play, parameters are only stored.
    public class Animator : Behaviour
    {
        public float speed = 1;
        private string state = "";
        private float time;
        private List<string> paramNames = new List<string>();
        private List<float> paramValues = new List<float>();

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateName != state)
                {
                    time = 0;
                }
            }
            else
            {
                time = normalizedTime;
            }
            // Any name becomes the current state here, while Unity warns and keeps its state when
            // the controller has no such state.
            state = stateName;
        }

        // Hash 0 means the current state, as in Unity; other hashes are not known here and match no name.
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(stateNameHash == 0 ? state : "#" + stateNameHash, layer, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, time);
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            return new AnimatorTransitionInfo();
        }

        public void SetBool(string name, bool value) { Set(name, value ? 1 : 0); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public bool GetBool(string name) { return Get(name) != 0; }
        public int GetInteger(string name) { return (int)Get(name); }
        public float GetFloat(string name) { return Get(name); }

        /// <summary>
        /// An unknown name is stored here as a new parameter; Unity knows only the controller's
        /// parameters and warns instead of storing.
        /// </summary>
        private void Set(string name, float value)
        {
            int i = paramNames.IndexOf(name);
            if (i < 0)
            {
                paramNames.Add(name);
                paramValues.Add(value);
            }
            else
            {
                paramValues[i] = value;
            }
        }

        private float Get(string name)
        {
            int i = paramNames.IndexOf(name);
            return i < 0 ? 0 : paramValues[i];
        }

        internal void Advance(float dt)
        {
            time += dt * speed;
        }
    }
}
