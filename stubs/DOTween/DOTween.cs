// Stand-in for DOTween's DOTween class: the list of active tweens, advanced by the engine's frame loop (DOTween not available here).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static bool hooked;

        internal static void Add(Tweener t)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.TweenUpdate += Update;
            }
            tweens.Add(t);
        }

        // Tweens made during this update start on the next one.
        static void Update(float scaledDt, float unscaledDt)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.active)
                    t.Update(t.isIndependentUpdate ? unscaledDt : scaledDt);
            }
            tweens.RemoveAll(t => !t.active);
        }

        // Kills every tween where it is (tests call it between runs).
        public static void KillAll()
        {
            foreach (Tweener t in tweens.ToArray())
                t.active = false;
            tweens.Clear();
        }

        // Applies action to every live tween on target; returns how many there were.
        internal static int ForTarget(Object target, System.Action<Tweener> action)
        {
            int n = 0;
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.active && ReferenceEquals(t.target, target))
                {
                    action(t);
                    n++;
                }
            }
            return n;
        }
    }
}
