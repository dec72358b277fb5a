// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions: chained settings, callbacks and Kill on a tween.
namespace DG.Tweening
{
    /// <summary>
    /// Unlike DOTween, whose setters skip a tween that has been killed and so is no longer active,
    /// these setters change any tween passed to them, killed or not.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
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
            if (!t.active)
            {
                return;
            }
            if (complete && t.loops >= 0)
            {
                t.Finish();
                return;
            }
            t.active = false;
            TweenManager.Remove(t);
        }
    }
}
