// Stand-in for UnityEngine.Events' UnityEvent and UnityAction: a list of runtime listeners (not serialized, as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        private List<UnityAction> List => listeners ??= new List<UnityAction>();

        public void AddListener(UnityAction call) => List.Add(call);
        public void RemoveListener(UnityAction call) => List.Remove(call);
        public void RemoveAllListeners() => List.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in List.ToArray())
            {
                call();
            }
        }
    }
}
