/*
 * A mining state that stores the animation and tool controllers given to its constructor. Its
 * enable and disable hooks take no action, and OnUpdate returns true on every call.
 */
using GoodCat.Fsm;
using Random = UnityEngine.Random;

namespace Game.Scripts.Character.States.MiningStates
{
    public class IdleMiningState : State
    {
        private readonly CharacterAnimationController _animationController;
        private readonly Craft.ToolController _toolController;

        public IdleMiningState(CharacterAnimationController animationController, Craft.ToolController toolController)
        {
            _animationController = animationController;
            _toolController = toolController;
        }

        protected override void OnEnable()
        {
        }

        protected override bool OnUpdate()
        {
            return true;
        }

        protected override void OnDisable()
        {
        }
    }
}
