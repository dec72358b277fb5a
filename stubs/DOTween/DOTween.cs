// Stand-in for DOTween's DOTween class and its update loop: To() tweens, Kill by target, advancing on each host frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Make(new Tweener(), null, duration, () => getter(), v => setter(v), (a, t) => a + (endValue - a) * t);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return TweenManager.Make(new Tweener(), null, duration, () => getter(), v => setter(v), (a, t) => (int)Math.Round(a + (endValue - a) * t));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return TweenManager.Make(new Tweener(), null, duration, () => getter(), v => setter(v), (a, t) => a + (endValue - a) * t);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenManager.Make(new Tweener(), null, duration, () => getter(), v => setter(v), (a, t) => a + (endValue - a) * t);
        }

        /// <summary>
        /// Unlike DOTween, which also matches tweens by an id set with SetId, this stub kills only
        /// the tweens whose target is this very object.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false) => TweenManager.Kill(targetOrId, complete);
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static int lastTick = -1;

        public static T Make<T, TValue>(T tween, object target, float duration, Func<TValue> getter, Action<TValue> setter, Func<TValue, float, TValue> lerp) where T : Tween
        {
            var start = default(TValue);
            tween.target = target;
            tween.duration = duration;
            tween.startup = () => start = getter();
            tween.apply = t => setter(lerp(start, t));
            Add(tween);
            return tween;
        }

        public static void Add(Tween tween)
        {
            // Unlike DOTween, the stub drops every pending tween when lastTick is neither this
            // frame nor the one before, as after a skipped frame or a frame count that went back.
            // Those tweens never finish or call back.
            if (lastTick > Time.frameCount || lastTick < Time.frameCount - 1)
            {
                tweens.Clear();
            }
            lastTick = Time.frameCount;
            Host.Updated -= Tick;
            Host.Updated += Tick;
            tween.createdFrame = Time.frameCount;
            tweens.Add(tween);
        }

        public static void Remove(Tween tween) => tweens.Remove(tween);

        public static int Kill(object target, bool complete)
        {
            var killed = tweens.FindAll(t => ReferenceEquals(t.target, target));
            foreach (var tween in killed)
            {
                tween.Kill(complete);
            }
            return killed.Count;
        }

        private static void Tick()
        {
            lastTick = Time.frameCount;
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.active || tween.createdFrame >= Time.frameCount)
                {
                    continue;
                }
                if (tween.target is UnityEngine.Object owner && !owner)
                {
                    tween.Kill();
                    continue;
                }
                try
                {
                    tween.Step(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (MissingReferenceException)
                {
                    // Safe mode, DOTween's default: a tween that reaches a destroyed object is killed quietly.
                    tween.Kill();
                }
                catch (Exception e)
                {
                    tween.Kill();
                    Debug.LogException(e);
                }
            }
        }
    }
}
