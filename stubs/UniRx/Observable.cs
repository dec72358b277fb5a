// Stand-in for UniRx's Observable and ObservableExtensions: frame/time sources on the host's frames, the rest handed to System.Reactive.
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<Unit> NextFrame()
        {
            return System.Reactive.Linq.Observable.Create<Unit>(observer =>
            {
                var start = Time.frameCount;
                return FrameLoop.Add(() =>
                {
                    if (Time.frameCount <= start)
                    {
                        return false;
                    }
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                    return true;
                });
            });
        }

        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return System.Reactive.Linq.Observable.Create<long>(observer =>
            {
                var due = Time.time + (float)dueTime.TotalSeconds;
                return FrameLoop.Add(() =>
                {
                    if (Time.time + 1e-5f < due)
                    {
                        return false;
                    }
                    observer.OnNext(0L);
                    observer.OnCompleted();
                    return true;
                });
            });
        }

        public static IObservable<T> AsObservable<T>(this IObservable<T> source) => System.Reactive.Linq.Observable.AsObservable(source);

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => System.Reactive.Linq.Observable.Where(source, predicate);

        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector) => System.Reactive.Linq.Observable.Select(source, selector);

        public static IObservable<T> StartWith<T>(this IObservable<T> source, T value) => System.Reactive.Linq.Observable.StartWith(source, value);
    }

    public static class ObservableExtensions
    {
        // The optional arguments let System's own Subscribe(onNext) win where a file also has `using System;`.
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError = null, Action onCompleted = null)
        {
            if (onError == null)
            {
                return onCompleted == null ? System.ObservableExtensions.Subscribe(source, onNext) : System.ObservableExtensions.Subscribe(source, onNext, onCompleted);
            }
            return onCompleted == null ? System.ObservableExtensions.Subscribe(source, onNext, onError) : System.ObservableExtensions.Subscribe(source, onNext, onError, onCompleted);
        }
    }

    // Runs pending frame steps on UnityEngine.Host.Updated; a step returns true when it is finished.
    internal static class FrameLoop
    {
        private static readonly List<Func<bool>> steps = new List<Func<bool>>();
        private static int lastTick = -1;

        public static IDisposable Add(Func<bool> step)
        {
            // Unlike UniRx, the stub drops every pending step when lastTick is neither this frame
            // nor the one before, as after a skipped frame or a frame count that went back. Those
            // NextFrame and Timer subscriptions then never emit.
            if (lastTick > Time.frameCount || lastTick < Time.frameCount - 1)
            {
                steps.Clear();
            }
            lastTick = Time.frameCount;
            Host.Updated -= Tick;
            Host.Updated += Tick;
            steps.Add(step);
            return Disposable.Create(() => steps.Remove(step));
        }

        private static void Tick()
        {
            lastTick = Time.frameCount;
            foreach (var step in steps.ToArray())
            {
                if (!steps.Contains(step))
                {
                    continue;
                }
                try
                {
                    if (step())
                    {
                        steps.Remove(step);
                    }
                }
                catch (Exception e)
                {
                    steps.Remove(step);
                    Debug.LogException(e);
                }
            }
        }
    }
}
