// Stand-in for DOTween (DG.Tweening): tweens driven each frame by a hidden runner.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Func<float, float> ease = f => f * (2 - f);
        internal TweenCallback onComplete;
        internal bool playing = true, started, killed;

        internal abstract void Startup();
        internal abstract void Apply(float f);

        internal void Goto(float f)
        {
            if (!started) { started = true; Startup(); }
            Apply(ease(f));
        }

        internal void Update(float dt)
        {
            if (target == null) { killed = true; return; }
            elapsed += dt;
            int n = duration > 0 ? (int)(elapsed / duration) : int.MaxValue;
            if (loops < 0 || n < loops)
                Goto(loopType == LoopType.Yoyo && n % 2 == 1 ? n + 1 - elapsed / duration : elapsed / duration - n);
            else
                Complete();
        }

        internal void Complete()
        {
            Goto(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
            killed = true;
            onComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false);
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T, float, T> lerp;
        T start, end;

        internal TweenerCore(Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T end)
        {
            this.get = get;
            this.set = set;
            this.lerp = lerp;
            this.end = end;
        }

        internal override void Startup() { start = get(); }
        internal override void Apply(float f) { set(lerp(start, end, f)); }

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false)
        {
            end = (T)newEndValue;
            if (newDuration > 0) duration = newDuration;
            if (snapStartValue) start = get();
            elapsed = 0;
            if (started) Goto(0);
            return this;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            tweens.Capacity = Math.Max(tweens.Count, tweenersCapacity + sequencesCapacity);
        }

        internal static Tweener To<T>(Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(runner.gameObject);
            }
            var t = new TweenerCore<T>(get, set, lerp, end) { target = target, duration = duration };
            tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
                if (!t.killed && t.playing) t.Update(dt);
            tweens.RemoveAll(t => t.killed);
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.ease = f => animCurve == null || animCurve.keys.Length == 0 ? f : animCurve.Evaluate(f);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete) t.Complete();
            t.killed = true;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Object o, Func<float> get, Action<float> set, float end, float d) => DOTween.To(o, get, set, end, d, (a, b, f) => a + (b - a) * f);
        static Tweener To(Object o, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d) => DOTween.To(o, get, set, end, d, (a, b, f) => a + (b - a) * f);

        static Tweener Shake(Transform t, Func<Vector3> get, Action<Vector3> set, float duration, float strength, bool fadeOut)
        {
            var tw = DOTween.To(t, get, set, Vector3.zero, duration, (a, b, f) => f >= 1 ? a
                : a + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * (strength * (fadeOut ? 1 - f : 1)));
            tw.ease = f => f;
            return tw;
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) => To(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) => To(t, () => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue, duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) => To(t, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, endValue, duration);
        public static Tweener DOMoveZ(this Transform t, float endValue, float duration) => To(t, () => t.position.z, z => { var p = t.position; p.z = z; t.position = p; }, endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) => To(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) => To(t, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) => To(t, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => To(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        /// <summary>
        /// The mode argument is ignored in this stub, which always interpolates eulerAngles
        /// directly. In DOTween, Fast takes the shortest way and never rotates beyond 360 degrees,
        /// while FastBeyond360 can rotate past 360.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => To(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);

        /// <summary>
        /// vibrato, randomness and snapping are ignored in this stub, and it picks a new random
        /// offset every frame. DOTween instead uses vibrato for how many times it shakes and
        /// randomness to limit how much each shake changes direction.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => Shake(t, () => t.position, v => t.position = v, duration, strength, fadeOut);

        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => Shake(t, () => t.localScale, v => t.localScale = v, duration, strength, fadeOut);

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration) => To(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) => To(t, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) => To(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, endValue, duration);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => DOTween.To(g, () => g.color, c => g.color = c, endValue, duration, Color.Lerp);
    }
}
