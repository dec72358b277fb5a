// Stand-in for UniRx.Triggers' ObservableDestroyTrigger: disposes what AddTo gave it when its object is destroyed.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
    public class ObservableDestroyTrigger : MonoBehaviour
    {
        private readonly CompositeDisposable disposables = new CompositeDisposable();

        public bool IsCalledOnDestroy { get; private set; }

        public void AddDisposableOnDestroy(IDisposable disposable)
        {
            if (IsCalledOnDestroy)
            {
                disposable.Dispose();
                return;
            }
            disposables.Add(disposable);
        }

        private void OnDestroy()
        {
            IsCalledOnDestroy = true;
            disposables.Dispose();
        }
    }
}
