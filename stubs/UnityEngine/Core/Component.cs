// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: component access (gameObject and transform of a
// destroyed component throw MissingReferenceException), enabled, coroutines, InvokeRepeating.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject => destroyed ? throw new MissingReferenceException(GetType().Name + " is destroyed") : gameObjectField;

        public Transform transform => gameObject.transform;

        internal override string GetName() => gameObjectField != null ? gameObjectField.name : base.GetName();

        internal override void SetName(string value)
        {
            if (gameObjectField != null)
            {
                gameObjectField.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField != value)
                {
                    enabledField = value;
                    if (this is MonoBehaviour m)
                    {
                        Host.Refresh(m);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool isOn;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Host.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Finish();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Host.coroutines.Where(c => c.owner == this).ToList())
            {
                co.Finish();
            }
        }

        /// <summary>
        /// Unlike Unity, which throws for a repeat rate at or near zero, this stub accepts a rate
        /// of zero or less and runs the method once. A method name that does not exist is skipped
        /// silently here, where Unity logs an error.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
    }
}
