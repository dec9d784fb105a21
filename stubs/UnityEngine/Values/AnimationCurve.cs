// Stand-in for UnityEngine's AnimationCurve and Keyframe (engine not available here); evaluates linearly between keys.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        // Keys are time-sorted; outside them the first/last value holds; 0 with no keys.
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe k0 = keys[i - 1];
                Keyframe k1 = keys[i];
                if (time <= k1.time)
                {
                    float dt = k1.time - k0.time;
                    return dt <= 0f ? k1.value : k0.value + (k1.value - k0.value) * (time - k0.time) / dt;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
