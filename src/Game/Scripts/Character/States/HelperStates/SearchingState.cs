/*
 * A helper state that sends the NavMeshAgent toward the transform of the helper's TargetProp,
 * playing the movement animation on the way. OnEnable reads the agent and the target position
 * once, so a prop that moves afterwards is not followed. OnUpdate does no work and returns true.
 * OnDisable clears the path and sets the movement animation to zero.
 */
using System.Collections.Generic;
using GoodCat.Fsm;
using Game.Scripts.InteractiveObjects;
using UnityEngine;
using UnityEngine.AI;

namespace Game.Scripts.Character.States.HelperStates
{
    public class SearchingState : State
    {
        private NavMeshAgent _navMeshAgent;
        private List<ResourcePropsElement> _propsElements;
        private CraftResource targetRes;

        private CharacterAnimationController animationController;
        private Transform targetPos;
        private readonly HelperController _helper;

        public SearchingState(HelperController helper, CharacterAnimationController animationController)
        {
            _helper = helper;
            this.animationController = animationController;
        }

        protected override void OnEnable()
        {
            // Walks to the prop of the helper's resource.
            _navMeshAgent = _helper.Agent;
            targetPos = _helper.TargetProp.transform;
            _navMeshAgent.SetDestination(targetPos.position);
            animationController.MovementAnimation(1);
        }

        protected override bool OnUpdate()
        {
            return true;
        }

        protected override void OnDisable()
        {
            // Clearing the path halts the agent when the state machine leaves this state before
            // the prop is reached.
            _navMeshAgent.ResetPath();
            animationController.MovementAnimation(0);
        }

        private bool IsTargetCandidate(ResourcePropsElement element)
        {
            return false;
        }
    }
}
