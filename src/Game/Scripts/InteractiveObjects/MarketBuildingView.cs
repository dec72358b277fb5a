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
	 
			if (IsPlayer(other))
			{
				// Entering and leaving call different toggle methods and set isPlayerHere to
				// match.
				_uiMarketScreen.ToggleFView(); // запуск экрана
				_uiMarketScreen.isPlayerHere = true;
			}
		}

		private void OnTriggerExit(Collider other)
		{
			if (IsPlayer(other))
			{
				_uiMarketScreen.ToggleFViewW(); // запуск экрана
				_uiMarketScreen.isPlayerHere = false;
			}
		}
	}
}
