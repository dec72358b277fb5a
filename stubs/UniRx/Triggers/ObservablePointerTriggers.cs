// Stand-in for UniRx.Triggers' pointer down/up triggers: components that turn the EventSystem's pointer calls into streams.
using System;
using System.Reactive.Subjects;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
    public class ObservablePointerDownTrigger : MonoBehaviour, IPointerDownHandler
    {
        private readonly Subject<PointerEventData> onPointerDown = new Subject<PointerEventData>();

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) => onPointerDown.OnNext(eventData);

        public IObservable<PointerEventData> OnPointerDownAsObservable() => onPointerDown;

        private void OnDestroy() => onPointerDown.OnCompleted();
    }

    public class ObservablePointerUpTrigger : MonoBehaviour, IPointerUpHandler
    {
        private readonly Subject<PointerEventData> onPointerUp = new Subject<PointerEventData>();

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) => onPointerUp.OnNext(eventData);

        public IObservable<PointerEventData> OnPointerUpAsObservable() => onPointerUp;

        private void OnDestroy() => onPointerUp.OnCompleted();
    }

    public static class ObservableTriggerExtensions
    {
        /// <summary>
        /// There is no null check here, so a null component throws and a destroyed one throws
        /// MissingReferenceException from gameObject, whereas UniRx returns an empty stream for
        /// both.
        /// </summary>
        public static IObservable<PointerEventData> OnPointerDownAsObservable(this Component component)
        {
            return GetOrAdd<ObservablePointerDownTrigger>(component.gameObject).OnPointerDownAsObservable();
        }

        public static IObservable<PointerEventData> OnPointerUpAsObservable(this Component component)
        {
            return GetOrAdd<ObservablePointerUpTrigger>(component.gameObject).OnPointerUpAsObservable();
        }

        private static T GetOrAdd<T>(GameObject gameObject) where T : Component
        {
            var trigger = gameObject.GetComponent<T>();
            return trigger != null ? trigger : gameObject.AddComponent<T>();
        }
    }
}
