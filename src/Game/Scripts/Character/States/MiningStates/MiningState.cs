/*
 * A mining state that keeps the animation and tool controllers from its constructor, along with a
 * DefaultSpeed constant of 1 and a realSpeed field. It exposes SpeedIncrement and SetSpeedDefault
 * to callers. Its lifecycle hooks take no action, and OnUpdate returns true.
 */
using GoodCat.Fsm;
using UnityEngine;

namespace Game.Scripts.Character.States.MiningStates
{
    public class MiningState : State
    {
        private readonly CharacterAnimationController _animationController;
        private readonly WeaponPathController _weaponPathController;
        private readonly Craft.ToolController _toolController;
        private const float DefaultSpeed = 1f;
        
        private float realSpeed;

        public MiningState(CharacterAnimationController animationController, Craft.ToolController toolController)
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

        public void SpeedIncrement(float count)
        {
        }

        public void SetSpeedDefault()
        {
        }
    }

}
