// Small working replacement of DOTween (DG.Tweening): entry points, tween settings and the frame runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>A new empty sequence; it plays on its own from the next frame.</summary>
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class DOVirtual
    {
        /// <summary>Calls callback once after delay seconds (unscaled time unless ignoreTimeScale is false).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = new Sequence();
            s.AppendInterval(delay);
            s.onComplete = callback;
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>loops -1 = forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        /// <summary>The end value becomes an offset from the value at the start.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }

        /// <summary>true = advance on unscaled time (keeps running while Time.timeScale is 0).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    /// <summary>
    /// Hidden object kept across scene loads whose Update advances every live tween. Made when the
    /// first tween is made, and made again if it was destroyed (its tweens go with it).
    /// </summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Register(Tween t)
        {
            t.bornFrame = Time.frameCount;
            LiveInstance<TweenRunner>.Get(true, "[DOTween]").tweens.Add(t);
        }

        void Update()
        {
            int frame = Time.frameCount;
            foreach (Tween t in tweens.ToArray())
            {
                // tweens made during this frame start next frame; appended ones are driven by their sequence
                if (t.killed || t.completed || t.parent != null || t.bornFrame == frame) continue;
                t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed || t.completed || t.parent != null);
        }
    }
}
