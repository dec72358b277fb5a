/*
 * A movement state that holds a character controller, an animation controller, a movement vector,
 * a speed, a view transform and a CompositeDisposable for subscriptions, and exposes UpdateSpeed
 * taking a new speed. Unlike the other states here, OnUpdate returns false on every call.
 */
using GoodCat.Fsm;
using UnityEngine;
using UniRx;

namespace Game.Scripts.Character.States.MovementStates
{
    public class RunState : State
    {
        private readonly CharacterController _characterController;
        private readonly CharacterAnimationController _animationController;
        
        private Vector2 _movementVector;
        private float _speed;
        private Transform _characterView;

        private readonly CompositeDisposable _disposable = new CompositeDisposable();

        protected override void OnEnable()
        {
        }

        protected override bool OnUpdate()
        {
            return false;
        }

        protected override void OnDisable()
        {
        }

        protected override void OnDispose()
        {
        }

        public void UpdateSpeed(float newSpeed)
        {
        }

        private void SetMovementVector(Vector2 movement)
        {
        }
    }
}
