// Stand-in for UniRx's ReactiveProperty: a value that tells subscribers its current value at once and then each change.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable
    {
        private readonly Subject<T> subject = new Subject<T>();
        private T value;

        public ReactiveProperty()
        {
        }

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    return;
                }
                this.value = value;
                subject.OnNext(value);
            }
        }

        /// <summary>
        /// Subscribing after Dispose reaches the disposed Subject, which throws
        /// ObjectDisposedException, whereas UniRx sends OnCompleted and returns an empty
        /// disposable.
        /// </summary>
        public IDisposable Subscribe(IObserver<T> observer)
        {
            var subscription = subject.Subscribe(observer);
            observer.OnNext(value);
            return subscription;
        }

        public void Dispose()
        {
            subject.OnCompleted();
            subject.Dispose();
        }

        public override string ToString() => value?.ToString() ?? "null";
    }
}
