// Stand-in for GoodCat.Fsm's State: a state with enter/update/exit hooks and its own outgoing transitions.
using System;
using System.Collections.Generic;

namespace GoodCat.Fsm
{
    public abstract class State
    {
        internal readonly List<(Func<bool> condition, State target)> Transitions = new List<(Func<bool>, State)>();

        public void AddTransition(Func<bool> condition, State target)
        {
            Transitions.Add((condition, target));
        }

        internal void Enable()
        {
            OnEnable();
        }

        internal bool Update()
        {
            return OnUpdate();
        }

        internal void Disable()
        {
            OnDisable();
        }

        internal void Dispose()
        {
            OnDispose();
        }

        protected virtual void OnEnable()
        {
        }

        // Returns true once the state has finished its work; the machine reports it from FSM.OnUpdate.
        protected virtual bool OnUpdate()
        {
            return false;
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDispose()
        {
        }
    }
}
