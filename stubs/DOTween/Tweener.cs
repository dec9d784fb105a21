// Stand-in for DOTween's Tweener and TweenCallback (DOTween not available here).
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal readonly UnityEngine.Object target;
        internal bool active = true;
        internal bool isIndependentUpdate;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        Ease ease = Ease.OutQuad;
        int loops = 1;
        LoopType loopType = LoopType.Restart;
        float delay, delayLeft, position;
        int completedLoops;
        bool playing = true;
        TweenCallback onComplete, onStepComplete;

        // startup runs when the tween starts (after its delay): it captures the start value and
        // returns the setter for an eased fraction (0 = start value, 1 = end value).
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            DOTween.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // -1 loops forever; 0 counts as one loop.
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delayLeft = delay;
            return this;
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            this.isIndependentUpdate = isIndependentUpdate;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener OnStepComplete(TweenCallback action)
        {
            onStepComplete = action;
            return this;
        }

        // A killed tween stays where it is, unless complete is true (then it jumps to its end first).
        internal void KillTween(bool complete)
        {
            if (!active)
                return;
            active = false;
            if (complete && loops != -1)
            {
                Start();
                completedLoops = loops - 1;
                Apply(duration);
                if (onComplete != null)
                    onComplete();
            }
        }

        /// <summary>
        /// Pause and Play return nothing here, so they cannot be chained the way DOTween's can,
        /// since DOTween's return the tween.
        /// </summary>
        public void Pause()
        {
            playing = false;
        }

        public void Play()
        {
            playing = true;
        }

        // Back to the start value and paused.
        internal void RewindTween()
        {
            if (!active)
                return;
            position = 0;
            completedLoops = 0;
            delayLeft = delay;
            playing = false;
            if (apply != null)
                Apply(0);
        }

        void Start()
        {
            if (apply == null)
                apply = startup();
        }

        // Sets the value for a position inside the current loop; a Yoyo loop of odd index runs backwards.
        void Apply(float pos)
        {
            float t = duration > 0 ? Math.Min(1, Math.Max(0, pos / duration)) : 1;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
                t = 1 - t;
            apply(Evaluate(ease, t));
        }

        internal void Update(float dt)
        {
            if (target == null)
            {
                active = false;
                return;
            }
            if (!playing)
                return;
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0)
                    return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            Start();
            position += dt;
            while (position >= duration)
            {
                position = duration > 0 ? position - duration : 0;
                Apply(duration);
                completedLoops++;
                if (onStepComplete != null)
                    onStepComplete();
                if (!active)
                    return;
                if (loops != -1 && completedLoops >= loops)
                {
                    active = false;
                    if (onComplete != null)
                        onComplete();
                    return;
                }
                if (!playing || duration <= 0)
                {
                    position = 0;
                    break;
                }
            }
            Apply(position);
        }

        /// <summary>
        /// Only Linear, InCubic, OutCubic and OutQuart get their own curve here. Every other ease,
        /// OutQuad included, falls back to the OutQuad curve, whereas DOTween gives each ease its
        /// own. For example, InQuad at t = 0.5 gives -0.5 * (0.5 - 2) = 0.75 here, not the 0.25
        /// DOTween would give.
        /// </summary>
        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    t -= 1;
                    return t * t * t + 1;
                case Ease.OutQuart:
                    t -= 1;
                    return 1 - t * t * t * t;
                default:
                    return -t * (t - 2);
            }
        }
    }

    // Kill and Rewind are DOTween's extension methods: on a null tween they do nothing.
    public static class TweenExtensions
    {
        public static void Kill(this Tweener t, bool complete = false)
        {
            if (t != null)
                t.KillTween(complete);
        }

        public static void Rewind(this Tweener t)
        {
            if (t != null)
                t.RewindTween();
        }
    }
}
