/*
 * During the animator's IK pass, when ikActive is set, pins both hands to their target transforms
 * and turns the head toward the left-hand target at full weight. Otherwise it zeroes those weights
 * so that animation alone drives them. Unity calls OnAnimatorIK only for layers with IK Pass
 * enabled. Only positions are set, never hand rotations.
 */
using UnityEngine;

namespace Game.Scripts.Character
{
    public class HandPlacer : MonoBehaviour
    {
        [SerializeField] private Transform leftHandTarget;
        [SerializeField] private Transform rightHandTarget;
        [SerializeField] private Animator _animator;

        public bool ikActive;

        private void OnAnimatorIK()
        {
            if (ikActive)
            {
                _animator.SetLookAtWeight(1);
                _animator.SetLookAtPosition(leftHandTarget.position);
            
                _animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandTarget.position);
                _animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandTarget.position);
            
                _animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                _animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
            }else{    
                _animator.SetLookAtWeight(0);
            
                _animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                _animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
            }
        }
    }
}
