/*
 * Ties the armor craft screen to this building's trigger: entering opens it and leaving closes it.
 */
using Game.Scripts.Craft;
using Game.Scripts.Infrastructure;
using Game.Scripts.UI;
using Game.UI;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
    public class BuildingForge : ClassBuilding
    {
        /// <summary>
        /// Resolved by Zenject, so the screen must be bound in a container this building is
        /// injected from.
        /// </summary>
        [Inject] private UIArmorCraftScreen _armorCraftScreen;
        private void OnTriggerEnter(Collider other)
        {
            // Only the player opens or closes the screen.
            if (IsPlayer(other))
            {
                _armorCraftScreen.OpenScreen();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (IsPlayer(other))
            {
                _armorCraftScreen.CloseScreen();
            }
        }
    }
}
