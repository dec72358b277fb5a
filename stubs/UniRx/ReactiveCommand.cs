// Stand-in for UniRx's ReactiveCommand: Execute pushes a value to every subscriber (a System.Reactive Subject underneath).
using System;
using System.Reactive.Subjects;

namespace UniRx
{
    public class ReactiveCommand<T> : IObservable<T>, IDisposable
    {
        private readonly Subject<T> subject = new Subject<T>();

        public bool IsDisposed { get; private set; }

        // Not in UniRx's public API: the project reads it as "nobody listens to this command".
        public bool IsNullOrEmpty => IsDisposed || !subject.HasObservers;

        public bool Execute(T parameter)
        {
            if (IsDisposed)
            {
                return false;
            }
            subject.OnNext(parameter);
            return true;
        }

        public IDisposable Subscribe(IObserver<T> observer) => IsDisposed ? System.Reactive.Disposables.Disposable.Empty : subject.Subscribe(observer);

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            subject.OnCompleted();
            subject.Dispose();
        }
    }

    public class ReactiveCommand : ReactiveCommand<Unit>
    {
        public bool Execute() => Execute(Unit.Default);
    }
}
