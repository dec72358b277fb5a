/*
 * Opens the general market screen when the player enters this trigger and closes it on exit,
 * setting the screen's isPlayerHere flag after each call.
 */
using Game.UI;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
	/// <summary>
	/// Магазин общий  
	/// </summary>
	public class MarketBuildingView : ClassBuilding
	{
		[Inject] private UIMarketScreen _uiMarketScreen;
	
		private void OnTriggerEnter(Collider other)
		{
	 
			// Colliders without a PlayerController are ignored.
			if (IsPlayer(other))
			{
				_uiMarketScreen.OpenScreen(); // запуск экрана
				_uiMarketScreen.isPlayerHere = true;
			}
		}

		private void OnTriggerExit(Collider other)
		{
			if (IsPlayer(other))
			{
				_uiMarketScreen.CloseScreen(); // запуск экрана
				_uiMarketScreen.isPlayerHere = false;
			}
		}
	}
}
