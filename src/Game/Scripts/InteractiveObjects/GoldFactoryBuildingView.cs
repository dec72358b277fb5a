/*
 * Opens the gold factory screen when the player enters this trigger and closes it when they leave,
 * keeping the screen's isPlayerHere flag in step with where they are.
 */
using Game.UI;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
	public class GoldFactoryBuildingView : ClassBuilding
	{
		[Inject] private UIGoldFactoryScreen _uiMarketScreen;

		private void OnTriggerEnter(Collider other)
		{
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
