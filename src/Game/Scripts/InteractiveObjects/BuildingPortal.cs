/*
 * Sends the player to the next level after they stand 2 seconds in this building's trigger.
 * Entering resets the timer and starts it, leaving stops it without a reset, and Update adds frame
 * time while it runs.
 */
using Game.Infrastructure;
using Game.Scripts.Infrastructure;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
    public class BuildingPortal : ClassBuilding
    {
        [Inject] private ISceneController _sceneController;
        [Inject] private IInventoryController _inventoryController;
        private float dt;
        private bool isTeleporting;

        private void OnTriggerEnter(Collider other)
        {
            if (IsPlayer(other))
            {
                isTeleporting = true;
                dt = 0;
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (IsPlayer(other))
            {
                isTeleporting = false;
            }
        }

        private void Update()
        {
            if (isTeleporting)
            {
                dt += Time.deltaTime;
                // The timer restarts at 0, so staying inside calls NextLevel again every 2
                // seconds.
                if (dt >= 2f)
                {
                    dt = 0;
                    _sceneController.NextLevel();
                        
                }
            }
        }
    }
}
