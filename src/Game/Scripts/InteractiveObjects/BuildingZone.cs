using System;
using Game.Configs;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using UniRx;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
	/// <summary>
	/// Зона строительства
	/// </summary>
	public class BuildingZone : BuildingView
	{
		[Inject] private IEnemySpawner _spawner;
		[Inject] private IAnalyticks _analyticks;
		
		[SerializeField] private Collider bounds;
		
		[SerializeField] private int number;
		[SerializeField] private float delay = 3;
		
		[SerializeField] private GameObject playerBoard;
		[SerializeField] private CharacterData data;
		public bool isSpawnAfterStart = false;
	    	
		/// <summary>
		/// Достроить
		/// </summary>
		/// <param name="isImidiatly"></param>
		public override void CompleteBuilding(bool isImidiatly)
		{
			base.CompleteBuilding(isImidiatly);

		// Without a board nothing here runs, not even the enemy spawn.
		if (playerBoard != null) 		{ 
				
				    Debug.Log("<color=magenta>достроить здание: </color>");
				playerBoard.SetActive(false); // спрятать
				playerBoard.gameObject.SetActive(false);
				if (isImidiatly)
				SpawnEnemies(); 	
		}
		}
		/// <summary>
		/// Opens the zone: it is shown to the player.
		/// </summary>
		public void Opened()
		{
			gameObject.SetActive(true);
		}

		public void SpawnEnemies()
		{
			Debug.Log("<color=green> Спавн врагов в зоне</color>");
			// AddTo(this) ties the timer to this object, so destroying the zone before the delay
			// ends cancels the spawn.
			var tmp = delay;
			Observable.Timer(TimeSpan.FromSeconds(tmp)).Subscribe(d => 
				{		// спавнить врагов в зоне
				_spawner.Spawn(bounds, number, data);}).AddTo(this); // включить спавн врагов
		
		}
	}
}
