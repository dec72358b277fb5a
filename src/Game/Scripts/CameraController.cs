/*
 * Drives a Cinemachine setup from two reactive commands: OnCameraLook and OnCameraObserve each
 * point the first virtual camera and the state-driven camera at a transform, then set the Look or
 * Observe animator trigger. The subscriptions are made in Start. ShakeCamera works on its own,
 * tweening the virtual camera's local position with a fading sine wave scaled by how close the
 * shake is.
 */
using Cinemachine;
using DG.Tweening;
using System;
using UniRx;
using UnityEngine;

namespace Game.Scripts
{
    public class CameraController : MonoBehaviour
    {
        public ReactiveCommand<Transform> OnCameraLook = new ReactiveCommand<Transform>();
        public ReactiveCommand<Transform> OnCameraObserve = new ReactiveCommand<Transform>();

        private static readonly int Look = Animator.StringToHash("Look");
        private static readonly int Observe = Animator.StringToHash("Observe");

        [SerializeField] private Animator _animator;
        [SerializeField] private CinemachineVirtualCamera cam, cam2;
        [SerializeField] private CinemachineStateDrivenCamera _stateDrivenCamera;
        public bool IsObserve;


        private void Start()
        {
            // A command executed before Start runs has no subscriber yet and is lost.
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
            // Both the raw fields and the Follow and LookAt properties are set on the virtual
            // camera; the state-driven camera only gets its look target.
            cam.m_LookAt = target;
            cam.m_Follow = target;
            cam.Follow = target;
            cam.LookAt = target;
            _stateDrivenCamera.m_LookAt = target;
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

        /// <summary>
        /// Shakes the virtual camera by up to strength, vibrato times, fading out over duration after delay,
        /// then puts it back; a shake nearer than one unit to the camera is felt at full strength.
        /// </summary>
        public void ShakeCamera(Vector3 position, Vector3 strength, int vibrato, float duration, float delay)
        {
            var start = cam.transform.localPosition;
            // Power is 1 within one unit and falls off as 1/distance beyond it: at 4 units the
            // shake is a quarter of strength, and at distance 0 the infinite ratio clamps to 1.
            var power = Mathf.Clamp(1f / Vector3.Distance(cam.transform.position, position), 0f, 1f);
            // Start is taken before the delay, so any change to the camera's local position during
            // the delay is overwritten by the tween and the final restore.
            DOTween.To(() => 0f, t =>
            {
                // As t goes from 0 to 1, the sine completes vibrato full cycles while (1 - t)
                // fades the offset to zero; with vibrato 2 the first peak is at t = 0.125, at
                // 0.875 of strength times power.
                cam.transform.localPosition = start + strength * (Mathf.Sin(t * vibrato * Mathf.PI * 2f) * (1f - t) * power);
            }, 1f, duration).SetDelay(delay).OnComplete(() => cam.transform.localPosition = start);
        }
    }
}
