/*
 * Shows a trail renderer with a cleared trail on start and hides it on end.
 */
using UnityEngine;

namespace Game.Scripts.Character
{
    public class WeaponPathController : MonoBehaviour
    {
        private TrailRenderer line;
        
        private void StartLine()
        {
            // Clearing before enabling drops points left from the previous run.
            line.Clear();
            line.enabled = true;
        }

        public void EndLine()
        {
            line.enabled = false;
        }
    }
}
