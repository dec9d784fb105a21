// Stand-in for DOTween's DO... shortcut extension methods on Unity types (DOTween not available here).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        static Vector3 LerpVector(Vector3 s, Vector3 e, float t, bool snapping)
        {
            Vector3 v = new Vector3(s.x + (e.x - s.x) * t, s.y + (e.y - s.y) * t, s.z + (e.z - s.z) * t);
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        static float LerpUnclamped(float s, float e, float t)
        {
            return s + (e - s) * t;
        }

        // Transform

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.position;
                return t => target.position = LerpVector(s, endValue, t, snapping);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return t => target.localPosition = LerpVector(s, endValue, t, snapping);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.localPosition.x;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.x = snapping ? (float)Math.Round(LerpUnclamped(s, endValue, t)) : LerpUnclamped(s, endValue, t);
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.localPosition.y;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.y = snapping ? (float)Math.Round(LerpUnclamped(s, endValue, t)) : LerpUnclamped(s, endValue, t);
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.localScale;
                return t => target.localScale = LerpVector(s, endValue, t, false);
            });
        }

        // Fast takes the shortest way on each axis; FastBeyond360 goes the full difference of the angles.
        static Vector3 RotateEnd(Vector3 s, Vector3 e, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360)
                return e;
            return new Vector3(s.x + Delta(s.x, e.x), s.y + Delta(s.y, e.y), s.z + Delta(s.z, e.z));
        }

        static float Delta(float a, float b)
        {
            float d = (b - a) % 360;
            if (d > 180)
                d -= 360;
            else if (d < -180)
                d += 360;
            return d;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.eulerAngles;
                Vector3 e = RotateEnd(s, endValue, mode);
                return t => target.eulerAngles = LerpVector(s, e, t, false);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                Vector3 e = RotateEnd(s, endValue, mode);
                return t => target.localEulerAngles = LerpVector(s, e, t, false);
            });
        }

        // Straight lines from the current local position through each waypoint, at even speed along the path.
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3[] points = new Vector3[path.Length + 1];
                points[0] = target.localPosition;
                path.CopyTo(points, 1);
                float[] lengths = new float[path.Length];
                float total = 0;
                for (int i = 0; i < lengths.Length; i++)
                {
                    lengths[i] = Vector3.Distance(points[i], points[i + 1]);
                    total += lengths[i];
                }
                return t =>
                {
                    float d = t * total;
                    int i = 0;
                    while (i < lengths.Length - 1 && d > lengths[i])
                        d -= lengths[i++];
                    if (lengths.Length > 0)
                        target.localPosition = LerpVector(points[i], points[i + 1], lengths[i] > 0 ? d / lengths[i] : 1, false);
                };
            });
        }

        // Random offsets around the start local position, fading out and ending back on it.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            // vibrato and randomness are ignored in this stub, unlike DOTween, which uses them for
            // how much the shake vibrates and how far its direction may vary. Here each update
            // picks a new random offset on every axis, up to strength times the share of time
            // left.
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return t =>
                {
                    float k = strength * (1 - t);
                    Vector3 o = new Vector3(Rand() * k, Rand() * k, Rand() * k);
                    target.localPosition = LerpVector(s, s + o, 1, snapping);
                };
            }).SetEase(Ease.Linear);
        }

        static float Rand()
        {
            return (float)(random.NextDouble() * 2 - 1);
        }

        // RectTransform

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.anchoredPosition3D;
                return t => target.anchoredPosition3D = LerpVector(s, endValue, t, snapping);
            });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector2 s = target.sizeDelta;
                return t =>
                {
                    Vector3 v = LerpVector(new Vector3(s.x, s.y, 0), new Vector3(endValue.x, endValue.y, 0), t, snapping);
                    target.sizeDelta = new Vector2(v.x, v.y);
                };
            });
        }

        // Camera

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.fieldOfView;
                return t => target.fieldOfView = LerpUnclamped(s, endValue, t);
            });
        }

        // Material

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color s = target.color;
                return t => target.color = new Color(LerpUnclamped(s.r, endValue.r, t), LerpUnclamped(s.g, endValue.g, t), LerpUnclamped(s.b, endValue.b, t), LerpUnclamped(s.a, endValue.a, t));
            });
        }

        public static Tweener DOVector(this Material target, Vector4 endValue, string property, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector4 s = target.GetVector(property);
                return t => target.SetVector(property, new Vector4(LerpUnclamped(s.x, endValue.x, t), LerpUnclamped(s.y, endValue.y, t), LerpUnclamped(s.z, endValue.z, t), LerpUnclamped(s.w, endValue.w, t)));
            });
        }

        public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector2 s = target.mainTextureOffset;
                return t => target.mainTextureOffset = new Vector2(LerpUnclamped(s.x, endValue.x, t), LerpUnclamped(s.y, endValue.y, t));
            });
        }

        // UI

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.color.a;
                return t =>
                {
                    Color c = target.color;
                    c.a = LerpUnclamped(s, endValue, t);
                    target.color = c;
                };
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.fillAmount;
                return t => target.fillAmount = LerpUnclamped(s, endValue, t);
            });
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.value;
                return t => target.value = snapping ? (float)Math.Round(LerpUnclamped(s, endValue, t)) : LerpUnclamped(s, endValue, t);
            });
        }

        // By target

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.ForTarget(target, t => t.Kill(complete));
        }

        public static int DOPause(this Component target)
        {
            return DOTween.ForTarget(target, t => t.Pause());
        }

        public static int DOPlay(this Component target)
        {
            return DOTween.ForTarget(target, t => t.Play());
        }
    }
}
