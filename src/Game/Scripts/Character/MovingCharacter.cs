/*
 * Moves a character controller each physics step from the latest movement vector, taken relative
 * to characterView's facing. After that it applies a fixed fall step and a decaying impact push.
 * Movement arrives through the OnMovement command, whose last value is stored by the subscription
 * made in Start. Speed can be scaled and later restored to the value captured in Start.
 */
using System;
using GoodCat.Fsm;
using UnityEngine;
using Zenject;
using UniRx;

namespace Game.Scripts.Character
{
    using States.MovementStates;
    
    public class MovingCharacter : MonoBehaviour
    {
        [Inject] private CharacterAnimationController animationController;
        [Inject] private UnityEngine.CharacterController characterController;
        
        private readonly ReactiveCommand<Vector2> _onMovement = new ReactiveCommand<Vector2>();

        [SerializeField] private Transform characterView;
        
        [SerializeField] protected float speed;
        private float _defaultSpeed;
        
        private Vector2 _movement = Vector2.zero;

        public ReactiveCommand<Vector2> OnMovement => _onMovement;

        public float Speed => speed;
        
        private readonly FSM _movementFsm;

        private IdleState _idleState;
        private RunState _runState;

        //Impact
        protected float mass = 1f;
        [SerializeField] protected Vector3 impact = Vector3.zero;
        [SerializeField] private float force = 0.1f;

        public void Start()
        {
            _defaultSpeed = speed;
            SetupMovement();
        }

        private void SetupMovement()
        {
            // Only the latest value is kept, and it persists until a new one arrives, so a zero
            // vector must be sent to stop.
            _onMovement.Subscribe(x => _movement = x);
        }

        private void FixedUpdate()
        {
            if (_movement != Vector2.zero)
            {
                // y drives forward and x drives sideways; input (1, 0) moves along characterView's
                // right at full speed.
                var dir = characterView.forward * _movement.y + characterView.right * _movement.x;
                characterController.Move(dir * speed * Time.fixedDeltaTime);
            }
            
            Gravity();
            Impact();
        }

        private void Impact()
        {
            // A push stronger than 45 is reshaped by AddImpact while grounded and dropped entirely
            // while airborne.
            if(impact.magnitude > 45)
            {
                if (characterController.isGrounded)
                    AddImpact();
                else
                    impact = Vector3.zero;
            }
            
            characterController.Move(impact * Time.fixedDeltaTime);
            
            // The lerp factor is 5 times the step; with a 0.02 s step that is 0.1, so the push
            // loses 10% each step.
            impact = Vector3.Lerp(impact, Vector3.zero, 5 * Time.fixedDeltaTime);
        }

        private void Gravity()
        {
            if (characterController.isGrounded) return;
            
            // The fall is a constant 9.81 units per second, not an accelerating one, and it
            // applies only while airborne.
            var data = new Vector3(0.0f, -9.81f, 0.0f);
            
            characterController.Move(data * Time.fixedDeltaTime);
        }

        public void ScaleSpeed(float scale)
        {
            // Scales compound: calling this with 0.5 twice gives a quarter of the speed until
            // DefaultSpeed restores it.
            speed *= scale;
        }

        public void DefaultSpeed()
        {
            speed = _defaultSpeed;
        }
        
        protected void AddImpact()
        {            
            // Example: with position x 10 and impact x 50, (10 − 50) × 0.1 = −4, so impact.x
            // becomes −200.
            float differenceX = (Mathf.Abs(Math.Abs(transform.position.x)) - Mathf.Abs(Mathf.Abs(impact.x)));
            differenceX *= 0.1f;
            
            float differenceZ = (Mathf.Abs(Math.Abs(transform.position.z)) - Mathf.Abs(Mathf.Abs(impact.z)));
            differenceZ *= 0.1f;
            
            // Divides by mass, 1 unless a subclass sets another.
            impact.x *= differenceX / mass;
            impact.z *= differenceZ / mass;
        }
    }
}
