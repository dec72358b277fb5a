// Stand-in for DOTween's Tween, Tweener, Sequence, callbacks and enums: a timed value change driven by UnityEngine.Host.Updated.
using System;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Unset,
        Linear,
        OutSine,
        OutQuad
    }

    public abstract class Tween
    {
        public object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal Action startup;
        internal Action<float> apply;
        internal int createdFrame;
        internal bool active = true;
        private bool started;
        private float delayElapsed;
        private float elapsed;

        internal void Step(float dt)
        {
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                {
                    return;
                }
                dt = delayElapsed - delay;
                started = true;
                startup?.Invoke();
                onStart?.Invoke();
                if (!active)
                {
                    return;
                }
            }
            elapsed += dt;
            var cycle = duration > 0f ? (int)(elapsed / duration) : loops;
            if (loops >= 0 && cycle >= loops)
            {
                Finish();
                return;
            }
            Apply(cycle, duration > 0f ? (elapsed - cycle * duration) / duration : 1f);
        }

        internal void Finish()
        {
            if (!started)
            {
                started = true;
                startup?.Invoke();
                onStart?.Invoke();
            }
            Apply(Math.Max(loops, 1) - 1, 1f);
            active = false;
            TweenManager.Remove(this);
            onComplete?.Invoke();
        }

        private void Apply(int cycle, float t)
        {
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                t = 1f - t;
            }
            apply(Eased(t));
        }

        private float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    /// <summary>
    /// Unlike DOTween's Sequence, which holds and plays other tweens, this one is a plain tween
    /// with no members of its own.
    /// </summary>
    public sealed class Sequence : Tween
    {
    }
}
