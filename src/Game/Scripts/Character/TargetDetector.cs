using UniRx;
using UnityEngine;

namespace Game.Scripts.Character
{
    /// <summary>
    /// Holds a player reference, taken when the player enters the trigger, which reports it as spotted.
    /// </summary>
    public class TargetDetector : MonoBehaviour
    {
        public Transform player;

        public ReactiveCommand OnTargetSpoted => _onTargetSpoted;
        private readonly ReactiveCommand _onTargetSpoted = new ReactiveCommand();

        /// <summary>
        /// Heading to the player on the ground plane: x is world x, y is world z.
        /// </summary>
        public Vector2 Direction => new Vector2(player.position.x - transform.position.x, player.position.z - transform.position.z);
        
        private void OnTriggerEnter(Collider other)
        {
            
            if (other.GetComponent<PlayerController>() == null) return;
            player = other.transform;
            _onTargetSpoted.Execute();
        }

        private void OnTriggerExit(Collider other)
        {
           
        }
    }
}
