using Cinemachine;
using System;
using UniRx;
using UnityEngine;

namespace Game.Scripts
{
    public class CameraController : MonoBehaviour
    {
        /// <summary>
        /// Both commands point the virtual camera and the state-driven camera at the given
        /// transform; they differ only in which animator trigger they fire.
        /// </summary>
        public ReactiveCommand<Transform> OnCameraLook = new ReactiveCommand<Transform>();
        public ReactiveCommand<Transform> OnCameraObserve = new ReactiveCommand<Transform>();

        /// <summary>
        /// Hashed once so the trigger calls avoid hashing the state names on every switch.
        /// </summary>
        private static readonly int Look = Animator.StringToHash("Look");
        private static readonly int Observe = Animator.StringToHash("Observe");

        [SerializeField] private Animator _animator;
        [SerializeField] private CinemachineVirtualCamera cam, cam2;
        [SerializeField] private CinemachineStateDrivenCamera _stateDrivenCamera;
        public bool IsObserve;


        private void Start()
        {
            OnCameraLook.Subscribe(LookBuilding);
            OnCameraObserve.Subscribe(ObserveTarget);
        }
        
        private void BuildingLock()
        {
            _animator.SetTrigger(Look);
        }

        private void EndObserve()
        {
            _animator.SetTrigger(Observe);
        }
        
        private void LookBuilding(Transform target)
        {
            cam.m_LookAt = target;
            cam.m_Follow = target;
            cam.Follow = target;
            cam.LookAt = target;
            _stateDrivenCamera.m_LookAt = target;
            // The trigger goes last, after the targets are in place, so the state-driven camera
            // blends toward the new target.
            BuildingLock();
        }

        private void ObserveTarget(Transform target)
        {
            cam.m_LookAt = target;
            cam.m_Follow = target;
            cam.Follow = target;
            cam.LookAt = target;
            _stateDrivenCamera.m_LookAt = target;
            EndObserve();
        }
    }
}
