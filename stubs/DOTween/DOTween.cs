// Stands in for DOTween (DG.Tweening): the tweens the game calls, run by the stand-in engine's frame time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub defines only these five eases, while DOTween itself has many more, such as
    /// InOutSine and OutBounce.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad, InBack, OutBack }

    /// <summary>
    /// Only Fast exists here, while DOTween also offers FastBeyond360, WorldAxisAdd and
    /// LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast }

    public class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onKill, onComplete;
        internal bool dead;
    }

    public class Tweener : Tween { }

    static class TweenManager
    {
        static readonly List<Tween> all = new List<Tween>();

        static TweenManager()
        {
            Host.Tick += Update;
            Host.Resetting += () => { foreach (var t in all) t.dead = true; all.Clear(); };
        }

        internal static Tweener Add(Object target, float duration, Func<Action<float>> begin)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin };
            all.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (var t in all.ToArray())
            {
                if (t.dead) continue;
                if (t.target == null || t.target is Component c && c.gameObject == null)
                {
                    t.dead = true;
                    continue;
                }
                if (t.apply == null) t.apply = t.begin();
                t.elapsed += Time.deltaTime;
                bool done = t.duration <= 0 || t.elapsed >= t.duration;
                t.apply(done ? 1 : Evaluate(t.ease, t.elapsed / t.duration));
                if (!done) continue;
                t.dead = true;
                t.onComplete?.Invoke();
                t.onKill?.Invoke();
            }
            all.RemoveAll(t => t.dead);
        }

        static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return -t * (t - 2);
            }
        }
    }

    /// <summary>
    /// This stub provides only SetEase, OnKill and OnComplete, while DOTween also has settings such
    /// as SetDelay, SetLoops and SetUpdate.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float F(float a, float b, float p) { return p == 1 ? b : a + (b - a) * p; }

        static Vector3 V(Vector3 a, Vector3 b, float p) { return new Vector3(F(a.x, b.x, p), F(a.y, b.y, p), F(a.z, b.z, p)); }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(target, duration, () => { var a = target.localScale; return p => target.localScale = V(a, endValue, p); });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(target, duration, () => { var a = target.localPosition; return p => target.localPosition = V(a, endValue, p); });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(target, duration, () =>
            {
                var a = target.localPosition.x;
                return p => { var v = target.localPosition; v.x = F(a, endValue, p); target.localPosition = v; };
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(target, duration, () =>
            {
                var a = target.localPosition.y;
                return p => { var v = target.localPosition; v.y = F(a, endValue, p); target.localPosition = v; };
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenManager.Add(target, duration, () =>
            {
                var a = target.localEulerAngles;
                var b = a + new Vector3(Delta(a.x, endValue.x), Delta(a.y, endValue.y), Delta(a.z, endValue.z));
                return p => target.localEulerAngles = p == 1 ? endValue : V(a, b, p);
            });
        }

        static float Delta(float a, float b) { return ((b - a) % 360 + 540) % 360 - 180; }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenManager.Add(target, duration, () =>
            {
                var a = target.color.a;
                return p => { var c = target.color; c.a = F(a, endValue, p); target.color = c; };
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return TweenManager.Add(target, duration, () =>
            {
                var a = target.color;
                return p => target.color = new Color(F(a.r, endValue.r, p), F(a.g, endValue.g, p), F(a.b, endValue.b, p), F(a.a, endValue.a, p));
            });
        }

        /// <summary>
        /// This stub has no optional richTextEnabled, scrambleMode or scrambleChars parameters,
        /// which DOTween's DOText accepts.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return TweenManager.Add(target, duration, () => p =>
                target.text = endValue.Substring(0, Math.Clamp((int)Math.Round(endValue.Length * p), 0, endValue.Length)));
        }
    }
}
