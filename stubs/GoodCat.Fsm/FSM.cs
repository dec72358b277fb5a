// Stand-in for GoodCat.Fsm's FSM: runs one current state and moves along the first transition whose condition holds.
using System;
using System.Collections.Generic;

namespace GoodCat.Fsm
{
    public class FSM : IDisposable
    {
        private readonly List<(State from, Func<bool> condition, State to)> _transitions = new List<(State, Func<bool>, State)>();
        private readonly List<State> _known = new List<State>();

        public State CurrentState { get; private set; }

        public FSM()
        {
        }

        public FSM(State initial)
        {
            SetState(initial);
        }

        public void AddTransition(State from, State to, Func<bool> condition)
        {
            _transitions.Add((from, condition, to));
            Remember(from);
            Remember(to);
        }

        public void SetState(State state)
        {
            if (CurrentState != null)
            {
                CurrentState.Disable();
            }
            CurrentState = state;
            Remember(state);
            if (state != null)
            {
                state.Enable();
            }
        }

        // Takes the first transition out of the current state whose condition holds (the state's own first,
        // then the machine's), then updates the current state; returns true when that state says it is done.
        public bool OnUpdate()
        {
            if (CurrentState == null)
            {
                return false;
            }
            var next = FindTransition(CurrentState);
            if (next != null)
            {
                SetState(next);
            }
            return CurrentState.Update();
        }

        // Leaves the current state and disposes every state the machine has seen.
        public void Dispose()
        {
            SetState(null);
            foreach (var state in _known)
            {
                state.Dispose();
            }
            _known.Clear();
        }

        private State FindTransition(State state)
        {
            foreach (var t in state.Transitions)
            {
                if (t.condition())
                {
                    return t.target;
                }
            }
            foreach (var t in _transitions)
            {
                if (t.from == state && t.condition())
                {
                    return t.to;
                }
            }
            return null;
        }

        private void Remember(State state)
        {
            if (state != null && !_known.Contains(state))
            {
                _known.Add(state);
            }
        }
    }
}
