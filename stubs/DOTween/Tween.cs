// Stand-in for DOTween (DG.Tweening), an animation library: a tween moves a value frame by frame
// from where it stands when it starts to its end value, with easing, delay, loops and callbacks.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween has many more ease types than these three.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutBack,
        InBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    /// <summary>
    /// DOTween's RotateMode also has WorldAxisAdd and LocalAxisAdd, which are missing here.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public class Tween
    {
        const float Overshoot = 1.70158f;
        internal readonly Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly float duration;
        Vector3 start, from, to;
        float delay, elapsed;
        int loops = 1, loopsDone;
        LoopType loopType;
        /// <summary>
        /// Left unset, this is Linear, while DOTween's default ease is OutQuad. An unset tween here
        /// therefore moves at constant speed, where DOTween's would slow toward the end.
        /// </summary>
        Ease ease;
        bool started;
        internal bool unscaled, killed;
        TweenCallback onComplete, onStepComplete;

        internal Tween(Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            DOTweenComponent.Get().tweens.Add(this);
        }

        internal static Tween Float(Object target, Func<float> getter, Action<float> setter, float to, float duration)
        {
            return new Tween(target, () => new Vector3(getter(), 0f, 0f), v => setter(v.x), new Vector3(to, 0f, 0f), duration);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>-1 loops for ever.</summary>
        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>True: runs on unscaled time, so it plays while Time.timeScale is 0.</summary>
        public Tween SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween OnStepComplete(TweenCallback action)
        {
            onStepComplete = action;
            return this;
        }

        internal void Advance(float deltaTime)
        {
            if (target == null)
            {
                killed = true;
                return;
            }
            delay -= deltaTime;
            if (delay > 0f) return;
            if (!started)
            {
                started = true;
                from = getter();
                start = from;
                deltaTime = -delay;
            }
            elapsed += deltaTime;
            while (!killed && elapsed >= duration)
            {
                elapsed = duration > 0f ? elapsed - duration : 0f;
                EndLoop();
            }
            if (!killed) setter(from + (to - from) * Eased(elapsed / duration));
        }

        void EndLoop()
        {
            setter(to);
            loopsDone++;
            if (onStepComplete != null) onStepComplete();
            if (loops != -1 && loopsDone >= loops)
            {
                Complete();
                return;
            }
            Vector3 start = from;
            if (loopType == LoopType.Yoyo)
            {
                from = to;
                to = start;
            }
            else if (loopType == LoopType.Incremental)
            {
                from = to;
                to = to + (to - start);
            }
            setter(from);
        }

        /// <summary>Back where it started, paused; the stand-in has no play, so it moves no more.</summary>
        internal void Rewind()
        {
            if (started) setter(start);
            killed = true;
        }

        internal void Complete()
        {
            killed = true;
            setter(to);
            if (onComplete != null) onComplete();
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.OutBack:
                    return 1f + (Overshoot + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + Overshoot * (t - 1f) * (t - 1f);
                case Ease.InBack:
                    return (Overshoot + 1f) * t * t * t - Overshoot * t * t;
                default:
                    return t;
            }
        }
    }
}
