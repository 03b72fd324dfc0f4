// Small working replacement of DOTween (DG.Tweening): tweens, sequences, eases and loops.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InOutSine, OutExpo, OutElastic }

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// A timed animation. Starts on its own when made and is advanced every frame by the runner
    /// (or by the sequence it was appended to). Time inside one loop runs from 0 to duration.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;                 // -1 = forever
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal bool isRelative, unscaled;
        internal TweenCallback onComplete;
        internal Sequence parent;
        internal bool killed, completed;
        internal int bornFrame;
        internal float elapsed;
        int curLoop;

        internal Tween(Ease defaultEase)
        {
            ease = defaultEase;
            TweenRunner.Register(this);
        }

        /// <summary>Length of all loops; an endless tween counts one loop (as inside a sequence).</summary>
        internal float FullDuration { get { return loops < 0 ? duration : duration * loops; } }

        /// <summary>Shows the state at time t (0..duration) inside one loop.</summary>
        internal abstract void Apply(float t);

        internal Tween Root { get { Tween t = this; while (t.parent != null) t = t.parent; return t; } }
        internal bool Dead { get { return Root.killed; } }

        /// <summary>Advances a free-running tween by dt seconds.</summary>
        internal void Advance(float dt)
        {
            elapsed += dt;
            Goto(elapsed, loops < 0);
        }

        /// <summary>Moves to time e counted over all loops; fires OnComplete once when the end is reached.</summary>
        internal void Goto(float e, bool endless)
        {
            float full = endless ? float.PositiveInfinity : FullDuration;
            if (e > full - 1e-5f) e = full;   // summed frame times may fall a hair short of the end
            if (e < 0) e = 0;
            int count = endless ? int.MaxValue : Math.Max(loops, 1);
            int idx = duration > 0 ? (int)Math.Floor(e / duration) : 0;
            float local = e - idx * duration;
            if (idx >= count) { idx = count - 1; local = duration; }
            while (curLoop < idx && !Dead)
            {
                ApplyInLoop(curLoop, duration);
                curLoop++;
                if (loopType == LoopType.Restart) Apply(0);
            }
            if (idx < curLoop) curLoop = idx;
            if (Dead) return;
            ApplyInLoop(idx, local);
            if (Dead || completed || endless || e < full) return;
            completed = true;
            Fire(onComplete);
        }

        void ApplyInLoop(int loop, float t)
        {
            Apply(loopType == LoopType.Yoyo && (loop & 1) == 1 ? duration - t : t);
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception ex) { UnityEngine.Debug.LogError(ex); }
        }

        internal static float Evaluate(Ease ease, float x)
        {
            if (x <= 0) return 0;
            if (x >= 1) return 1;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
                case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * x));
                case Ease.OutElastic: return (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return x * (2 - x); // OutQuad
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() : base(Ease.OutQuad) { }
    }

    /// <summary>A tweener moving one value of a target from its value at the first update to an end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly UnityEngine.Object target;
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;    // (a, b, k) -> a + (b - a) * k, unclamped
        readonly Func<T, T, T> add;
        readonly T endValue;
        T from, to;
        bool started;

        internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.endValue = endValue;
            this.duration = Math.Max(0, duration); this.lerp = lerp; this.add = add;
        }

        internal override void Apply(float t)
        {
            if (target == null) { Root.killed = true; return; }   // target destroyed: end quietly
            if (!started)
            {
                started = true;
                from = getter();
                to = isRelative ? add(from, endValue) : endValue;
            }
            setter(lerp(from, to, duration > 0 ? Evaluate(ease, t / duration) : 1));
        }
    }

    /// <summary>Tweens and intervals played one after another; driven as one tween.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastPos;

        internal Sequence() : base(Ease.Linear) { }

        public Sequence Append(Tween t)
        {
            if (t == null) return this;
            t.parent = this;
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += Math.Max(0, interval);
            return this;
        }

        /// <summary>Sequences already play forward from the frame after they are made.</summary>
        public void PlayForward() { }

        internal override void Apply(float t)
        {
            float pos = duration > 0 ? Evaluate(ease, t / duration) * duration : 0;
            if (pos >= lastPos)
            {
                for (int i = 0; i < items.Count && !Dead; i++)
                    Touch(items[i], lastPos, pos, pos);
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && !Dead; i--)
                    Touch(items[i], pos, lastPos, pos);
            }
            lastPos = pos;
        }

        // an item whose span meets the swept range [lo, hi] is moved to its place at pos
        static void Touch(KeyValuePair<float, Tween> it, float lo, float hi, float pos)
        {
            Tween t = it.Value;
            float start = it.Key, end = start + t.FullDuration;
            if (start > hi || end < lo) return;
            t.Goto(Math.Min(Math.Max(pos - start, 0), t.FullDuration), false);
        }
    }
}
