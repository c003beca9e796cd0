// Small working replacement for DOTween (DG.Tweening, DG.Tweening.Core). Tweens run over scaled or
// unscaled time, read their start values when they start after their delay, and are ticked once a frame
// by a hidden behaviour that is kept across scenes. A tween whose target or link is destroyed is killed.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, InCubic, OutBack, OutQuad }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd }
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public class Tween
    {
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale, started, killed;
        internal UnityEngine.Object target;
        internal GameObject link;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        /// <summary>Moves the tween on; true once it is over.</summary>
        internal virtual bool Step(float dt)
        {
            if (killed) return true;
            if (Gone(target) || Gone(link)) return killed = true;
            elapsed += dt;
            if (elapsed < delay) return false;
            Begin();
            float t = elapsed - delay;
            bool done = loops >= 0 && t >= duration * loops;
            apply?.Invoke(Eased(done || duration <= 0 ? 1 : t % duration / duration));
            if (done) Complete();
            return done;
        }

        internal virtual void End(bool complete)
        {
            if (killed) return;
            if (!complete)
            {
                killed = true;
                return;
            }
            Begin();
            apply?.Invoke(1);
            Complete();
        }

        void Begin()
        {
            if (started) return;
            started = true;
            begin?.Invoke();
        }

        internal void Complete()
        {
            killed = true;
            onComplete?.Invoke();
        }

        static bool Gone(UnityEngine.Object o) { return !ReferenceEquals(o, null) && !o; }

        float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.InCubic: return t * t * t;
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return -t * (t - 2);
            }
        }
    }

    public class Tweener : Tween { }

    /// <summary>Runs its tweens on its own timeline: Append after the ones before, Join beside the last.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        float lastStart;

        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Join(tween);
        }

        public Sequence Join(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            tween.delay += lastStart;
            items.Add(tween);
            duration = Math.Max(duration, tween.delay + tween.duration * Math.Max(tween.loops, 1));
            return this;
        }

        /// <summary>
        /// Unlike a DOTween sequence, this one never checks its target or link, and its own ease
        /// and loops are not applied: each child is stepped once with the sequence's time, and the
        /// sequence ends after a single pass.
        /// </summary>
        internal override bool Step(float dt)
        {
            if (killed) return true;
            elapsed += dt;
            if (elapsed < delay) return false;
            bool done = true;
            foreach (Tween tween in items) done &= tween.Step(dt);
            if (done) Complete();
            return done;
        }

        internal override void End(bool complete)
        {
            foreach (Tween tween in items) tween.End(complete);
            base.End(complete);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray()) t.Step(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
                tweens.RemoveAll(t => t.killed);
            }

            void OnDestroy() { tweens.Clear(); }
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!runner)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static Tweener Make<T>(UnityEngine.Object target, float duration, Func<T> get, Action<T> set, Func<T, T> end, Func<T, T, float, T> lerp)
        {
            T from = default(T), to = default(T);
            Tweener tween = new Tweener { target = target, duration = duration };
            tween.begin = () => { from = get(); to = end(from); };
            tween.apply = p => set(lerp(from, to, p));
            return Add(tween);
        }

        internal static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, duration, () => getter(), v => setter(v), _ => endValue, Lerp);
        }

        public static Sequence Sequence() { return Add(new Sequence()); }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.Make(null, duration, () => from, onVirtualUpdate.Invoke, _ => to, DOTween.Lerp);
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { delay = delay, ignoreTimeScale = ignoreTimeScale, onComplete = callback });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>-1 loops forever, restarting each time.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween { t.link = gameObject; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>Accepts null; complete jumps to the end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.End(complete);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Make(t, duration, () => t.position, v => t.position = v, _ => endValue, Lerp);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            // DOTween's DOMoveX changes only x. Here the whole position read at start is lerped,
            // so y and z are set back to their start values every frame, undoing any change other
            // code makes to them during the tween; DOMoveY below does the same with x and z.
            return DOTween.Make(t, duration, () => t.position, v => t.position = v, v => new Vector3(endValue, v.y, v.z), Lerp);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return DOTween.Make(t, duration, () => t.position, v => t.position = v, v => new Vector3(v.x, endValue, v.z), Lerp);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Make(t, duration, () => t.localPosition, v => t.localPosition = v, _ => endValue, Lerp);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return DOTween.Make(t, duration, () => t.localScale, v => t.localScale = v, _ => Vector3.one * endValue, Lerp);
        }

        /// <summary>Fast takes the shortest way, FastBeyond360 goes to the given angles, WorldAxisAdd adds them.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Make(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, from =>
                mode == RotateMode.WorldAxisAdd ? from + endValue
                : mode == RotateMode.FastBeyond360 ? endValue
                : from + new Vector3(Shortest(endValue.x - from.x), Shortest(endValue.y - from.y), Shortest(endValue.z - from.z)), Lerp);
        }

        static float Shortest(float delta) { return ((delta % 360) + 540) % 360 - 180; }

        public static int DOKill(this Component target, bool complete = false)
        {
            Tween[] found = DOTween.tweens.Where(t => ReferenceEquals(t.target, target) && !t.killed).ToArray();
            foreach (Tween t in found) t.End(complete);
            return found.Length;
        }

        public static Tweener DOColor(this Image image, Color endValue, float duration)
        {
            return DOTween.Make(image, duration, () => image.color, v => image.color = v, _ => endValue, ColorLerp);
        }

        public static Tweener DOFade(this Image image, float endValue, float duration)
        {
            // DOTween's DOFade changes only alpha. Here the start color's red, green and blue are
            // written again every frame, so a color change made by other code during the fade is
            // lost.
            return DOTween.Make(image, duration, () => image.color, v => image.color = v, c => new Color(c.r, c.g, c.b, endValue), ColorLerp);
        }

        static Color ColorLerp(Color a, Color b, float p)
        {
            return new Color(DOTween.Lerp(a.r, b.r, p), DOTween.Lerp(a.g, b.g, p), DOTween.Lerp(a.b, b.b, p), DOTween.Lerp(a.a, b.a, p));
        }
    }
}
