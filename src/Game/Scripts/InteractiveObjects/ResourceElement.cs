/*
 * Follows a point one unit ahead of and above its target character each frame while one is set; a
 * coroutine flags it as moving for one second of accumulated time, then fires
 * OnElementMovementEnd.
 */
using System.Collections;
using UniRx;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects
{
    /// <summary>
    /// Ресурс, платформа, основной объект
    /// </summary>
    public class ResourceElement : MonoBehaviour
    {
        private readonly ReactiveCommand onElementMovementEnd= new ReactiveCommand();
        public ReactiveCommand OnElementMovementEnd => onElementMovementEnd;
        
        /// <summary>
        /// Создавший его игрок (зачем я это сделал? это бяка)
        /// </summary>
        public Game.Scripts.Character.CharacterController target;
        public CraftResource _resource;
        private Rigidbody rb;
        private Collider collider;
        public bool _isMove = false;
        private float timer;

        private void Start()
        {
        }

        private IEnumerator MoveToSource()
        {
            _isMove = true;
            // timer is kept between runs, so after it reaches 1 a later run ends at once.
            while (timer < 1f)
            {
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            _isMove = false;
            OnElementMovementEnd.Execute();
        }

        private void Update()
        {
            if (target != null)
            {
                Vector3 pos = target.transform.position + target.transform.forward + Vector3.up;
                // Factor 1 places the object exactly on pos: a target at the origin facing +z
                // gives (0, 1, 1).
                transform.position = Vector3.Lerp(transform.position, pos, 1f);
            }
        }
    }
}
