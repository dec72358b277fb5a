/*
 * Shakes the injected camera each time another collider enters this object's trigger, centred on
 * that collider's position.
 */
using UnityEngine;
using Zenject;

namespace Game.Scripts.Character
{
    public class BuilderController : MonoBehaviour
    {
        [Inject] private CameraController _cameraController; 
        
        [SerializeField] private float dt = 0.5f;

        private float _timer = 0;

        private float delay;
        private int numberOfRes = 0;

        private void OnTriggerEnter(Collider other)
        {
            // Passes the entering collider's position as the shake origin, with fixed shake
            // settings and the delay field.
            _cameraController.ShakeCamera(other.transform.position, new Vector3(0.1f, 0.25f, 0.25f), 1, 0.2f, delay);
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, which zeroes the
        /// counter.
        /// </summary>
        private void Reset()
        {
            numberOfRes = 0;
        }

        private void OnTriggerStay(Collider other)
        {
            
        }

        void Update()
        {
        }
    }
}
