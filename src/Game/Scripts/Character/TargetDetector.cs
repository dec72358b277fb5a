using UnityEngine;

namespace Game.Scripts.Character
{
    /// <summary>
    /// Holds a player reference. Both trigger handlers do nothing.
    /// </summary>
    public class TargetDetector : MonoBehaviour
    {
        public Transform player;
        
        private void OnTriggerEnter(Collider other)
        {
            
        }

        private void OnTriggerExit(Collider other)
        {
           
        }
    }
}
