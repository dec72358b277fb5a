// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOLocalJump, DOShakeScale, DOFade, DOKill) on Unity components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(new Tweener(), target, duration, () => target.position, v => target.position = v, (a, t) => Snap(a + (endValue - a) * t, snapping));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Make(new Tweener(), target, duration, () => target.localScale, v => target.localScale = v, (a, t) => a + (endValue - a) * t);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var tween = TweenManager.Make(new Sequence(), target, duration, () => target.localPosition, v => target.localPosition = v, (a, t) =>
            {
                var hop = t * Math.Max(numJumps, 1) % 1f;
                var height = t >= 1f ? 0f : jumpPower * 4f * hop * (1f - hop);
                return Snap(a + (endValue - a) * t + Vector3.up * height, snapping);
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        /// <summary>
        /// The randomness argument is ignored here. This stub shakes along strength with a sine
        /// wave, while DOTween varies each shake's direction at random.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            var tween = TweenManager.Make(new Tweener(), target, duration, () => target.localScale, v => target.localScale = v, (a, t) =>
            {
                var wave = (float)Math.Sin(t * duration * vibrato * 2 * Math.PI);
                return a + strength * (wave * (fadeOut ? 1f - t : t >= 1f ? 0f : 1f));
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenManager.Make(new Tweener(), target, duration, () => target.alpha, v => target.alpha = v, (a, t) => a + (endValue - a) * t);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenManager.Make(new Tweener(), target, duration, () => target.color.a, v =>
            {
                var c = target.color;
                c.a = v;
                target.color = c;
            }, (a, t) => a + (endValue - a) * t);
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        private static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
    }
}
