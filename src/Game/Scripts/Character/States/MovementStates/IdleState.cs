/*
 * Idle movement state: on entry it sets the movement animation to 0 and logs, its update always
 * returns false, and on exit it only logs.
 */
using GoodCat.Fsm;
using UnityEngine;

namespace Game.Scripts.Character.States.MovementStates
{
    public class IdleState : State
    {
        private readonly CharacterAnimationController _animationController;

        protected override void OnEnable()
        {
            _animationController.MovementAnimation(0);

            Debug.Log("OnEnable idle state");
        }

        protected override bool OnUpdate()
        {
            return false;
        }

        protected override void OnDisable()
        {
            Debug.Log("OnDisable idle state");
        }
    }
}
