/*
 * Opens the special item shop screen while the player is inside this trigger and closes it on
 * exit, setting isPlayerHere after each screen call.
 */
using Game.UI;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
	/// <summary>
	/// Магазин эпических итемов
	/// </summary>
	public class SpecialMarketBuildingView :ClassBuilding
	{
		[Inject] private UISpecialShopScreen _specialShopScreen;
		
		private void OnTriggerEnter(Collider other)
		{
	 
			// Only colliders carrying a PlayerController pass.
			if (IsPlayer(other))
			{
				_specialShopScreen.OpenScreen(); // запуск экрана
				_specialShopScreen.isPlayerHere = true;
			}
		}

		private void OnTriggerExit(Collider other)
		{
			if (IsPlayer(other))
			{
				_specialShopScreen.CloseScreen(); // запуск экрана
				_specialShopScreen.isPlayerHere = false;
			}
		}
		
	}
}
