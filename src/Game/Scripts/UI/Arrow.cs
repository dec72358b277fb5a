/*
 * Turns a UI arrow each frame toward where a world target appears on screen. The target is set
 * directly, or with a command whose firing clears it. With no target, the arrow holds still.
 */
using UnityEngine;
using Zenject;
using UniRx;

namespace Game.Scripts.UI
{
    public class Arrow : MonoBehaviour
    {
        [SerializeField] private Transform arrow;
        [SerializeField] private float damping;
        private Transform _target;
        private Camera _cam;

        private void Start()
        {
            _cam = Camera.main;
        }

        public void SetTarget(Transform target, ReactiveCommand whenTargetDisable)
        {
            _target = target;
            // AddTo ends the subscription when this object goes; every call subscribes once more.
            whenTargetDisable.Subscribe(WhenDisable).AddTo(this);
        }
        
        public void SetTarget(Transform target)
        {
            _target = target;
        }

        public void DisableTarget()
        {
            _target = null;
        }
        
        
        private void Update()
        {
            if (_target == null)
                return;
            Vector3 onScreen = _cam.WorldToScreenPoint(_target.position);
            Vector3 direct = onScreen - transform.position;
            // The factor grows with frame time: damping 0.1 at 60 fps gives 0.1.
            arrow.up = Vector3.Lerp(arrow.up, direct, damping * Time.deltaTime * 60);
        }

        private void WhenDisable(Unit b)
        {
            _target = null;
        }
    }
}
