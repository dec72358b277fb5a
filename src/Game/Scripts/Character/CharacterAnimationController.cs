/*
 * Forwards movement speed, the attack flag, playback speed and named triggers to one Animator. The
 * Speed and Attack parameter hashes are computed once, so each call skips the string lookup.
 * Triggers are still passed by name.
 */
using UnityEngine;

namespace Game.Scripts.Character
{
    public class CharacterAnimationController : MonoBehaviour
    {
        [SerializeField] private Animator _animator;

        private static readonly int Speed = Animator.StringToHash("Speed");
        private static readonly int Attack = Animator.StringToHash("Attack");

        public void MovementAnimation(float speed)
        {
            _animator.SetFloat(Speed, speed);
        }

        public void AttackAnimation(bool isAttack)
        {
            _animator.SetBool(Attack, isAttack);
        }

        public void SetAnimatorSpeed(float speed)
        {
            _animator.speed = speed;
        }

        public void SetTrigger(string trigger)
        {
            _animator.SetTrigger(trigger);
        }

        public void ResetTrigger(string trigger)
        {
            _animator.ResetTrigger(trigger);
        }
    }
}
