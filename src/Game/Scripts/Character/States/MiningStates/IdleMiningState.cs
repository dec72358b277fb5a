using GoodCat.Fsm;
using Random = UnityEngine.Random;

namespace Game.Scripts.Character.States.MiningStates
{
    public class IdleMiningState : State
    {
        private readonly CharacterAnimationController _animationController;

        protected override void OnEnable()
        {
        }

        /// <summary>
        /// Always returns true, whereas RunState's update always returns false.
        /// </summary>
        protected override bool OnUpdate()
        {
            return true;
        }

        protected override void OnDisable()
        {
        }
    }
}
