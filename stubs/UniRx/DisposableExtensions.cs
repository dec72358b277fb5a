// Stand-in for UniRx's DisposableExtensions: AddTo ties a subscription to a collection or to a component's object lifetime.
using System;
using System.Collections.Generic;
using UniRx.Triggers;
using UnityEngine;

namespace UniRx
{
    public static class DisposableExtensions
    {
        /// <summary>
        /// UniRx throws ArgumentNullException for a null disposable or container; this stub checks
        /// neither.
        /// </summary>
        public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable
        {
            if (!gameObjectComponent)
            {
                disposable.Dispose();
                return disposable;
            }
            var trigger = gameObjectComponent.GetComponent<ObservableDestroyTrigger>();
            if (trigger == null)
            {
                trigger = gameObjectComponent.gameObject.AddComponent<ObservableDestroyTrigger>();
            }
            trigger.AddDisposableOnDestroy(disposable);
            return disposable;
        }
    }
}
