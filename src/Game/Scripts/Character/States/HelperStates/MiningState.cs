/*
 * A helper state that holds the attack animation on while mining and fires the "Attack" trigger on
 * a fixed one-second cadence. OnEnable zeroes both timers and starts the attack animation.
 * OnUpdate advances the timers by frame time, and OnDisable switches the attack animation off.
 * outTimer is public and holds the total time spent in the state since the last OnEnable.
 */
using GoodCat.Fsm;
using UnityEngine;
using UnityEngine.AI;
using UniRx;

namespace Game.Scripts.Character.States.HelperStates
{
    public class MiningState : State
    {
        private CharacterAnimationController _animationController;
        private const float dt = 1f;
        
        public float outTimer;

        private float timer;

        private CompositeDisposable _disposable;
        private readonly HelperController _helper;
        private readonly Craft.ToolController _toolController;

        public MiningState(HelperController helper, Craft.ToolController toolController, CharacterAnimationController animationController)
        {
            _helper = helper;
            _toolController = toolController;
            _animationController = animationController;
        }

        protected override void OnEnable()
        {
            outTimer = 0f;
            timer = 0f;
            _animationController.AttackAnimation(true);
        }

        protected override bool OnUpdate()
        {
            // Swings the tool once every dt seconds while outTimer counts the whole stay.
            outTimer += Time.deltaTime;
            timer += Time.deltaTime;
            if (timer >= dt)
            {
                // Subtracting dt instead of zeroing keeps the leftover fraction, so timer 1.02
                // becomes 0.02 and the average rate stays one trigger per second. A single frame
                // longer than two seconds still fires only one trigger.
                timer -= dt;
                _animationController.SetTrigger("Attack");
            }
            return true;
        }

        protected override void OnDisable()
        {
            _animationController.AttackAnimation(false);
        }
    }
}
