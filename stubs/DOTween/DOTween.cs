// Stand-in for DOTween (DG.Tweening): tweens advanced by the host's frames (DOTween.Tick), all eases linear.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, OutQuint, OutBack, InOutBack, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal object id;
        internal float delay, duration, time;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool started, killed;
        internal Action start;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal bool Dead => target is not null && target == null;

        void Begin()
        {
            if (!started) { started = true; start?.Invoke(); }
        }

        internal void Step(float dt)
        {
            if (Dead) { killed = true; return; }
            time += dt;
            float t = time - delay;
            if (t < 0) return;
            Begin();
            if (loops >= 0 && t >= duration * loops) { Complete(); return; }
            int n = (int)(t / duration);
            float p = t / duration - n;
            apply?.Invoke(loopType == LoopType.Yoyo && n % 2 == 1 ? 1 - p : p);
        }

        internal void Complete()
        {
            Begin();
            killed = true;
            apply?.Invoke(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Run<T>(UnityEngine.Object target, DOGetter<T> get, Action<T, float> apply, float duration)
        {
            var tw = new Tweener { target = target, duration = duration };
            tw.start = () => { T s = get(); tw.apply = p => apply(s, p); };
            return Add(tw);
        }

        internal static Tweener Add(Tweener t)
        {
            tweens.Add(t);
            return t;
        }

        internal static Tweener Float(UnityEngine.Object target, DOGetter<float> get, DOSetter<float> set, float end, float duration) =>
            Run(target, get, (s, p) => set(s + (end - s) * p), duration);

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Float(null, getter, setter, endValue, duration);

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            // This stub matches only tweens whose id equals the argument; DOTween also kills
            // tweens whose target is the given object.
            foreach (var t in tweens.ToArray())
                if (!t.killed && targetOrId.Equals(t.id))
                {
                    n++;
                    if (complete && t.loops >= 0 && !t.Dead) t.Complete(); else t.killed = true;
                }
            return n;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
                if (!t.killed) t.Step(deltaTime);
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class DOVirtual
    {
        /// <summary>
        /// The ignoreTimeScale argument is dropped here; the callback simply fires once the delay
        /// has passed in host ticks.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            DOTween.Add(new Tweener { duration = delay, onComplete = callback });
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>
        /// The ease is ignored in this stub, so every tween moves linearly, unlike DOTween, which
        /// shapes progress by the chosen curve.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetId<T>(this T t, object objectId) where T : Tween { t.id = objectId; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
