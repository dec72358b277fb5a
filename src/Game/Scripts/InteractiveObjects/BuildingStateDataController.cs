using System.Linq;
using Game.Configs;
using Game.Infrastructure;
using UniRx;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
	/// <summary>
	/// Opens its building when a building update arrives and there is energy, then rewards energy
	/// and lowers the price.
	/// </summary>
	public class BuildingStateDataController : MonoBehaviour
	{
		[Inject] private IPlayerDataController _dataController;
		[Inject] private Game.Configs.BalanceConfig balanceConfig;
		[Inject] private WordsCompilerGame.Infrastructure.LevelEvents _levelEvents;
		[SerializeField] private Building typeOfBuilding;
		[SerializeField] private BuildingView _buildingView;

		public void SetView()
		{
			_buildingView.UpdateView();
		}

		/// <summary>
		/// 100 once the saved state is Open, otherwise 0.
		/// </summary>
		public int State => _dataController.GetCurrentData().buildings.TryGetValue(typeOfBuilding, out var state) && state == BuildingState.Open ? 100 : 0;

		/// <summary>
		/// Adds this building to the saved states as Close unless it is already there.
		/// </summary>
		public void Register()
		{
			Save();
		}

		/// <summary>
		/// Saves this building as Open and tells the level, so closed buildings get their update.
		/// </summary>
		public void BuildingComplete()
		{
			_dataController.UpdateData(d => d.buildings[typeOfBuilding] = BuildingState.Open);
			_levelEvents.OnBuildingComplete.Execute(typeOfBuilding);
		}

		void Save()
		{
			_dataController.UpdateData(d => d.buildings.TryAdd(typeOfBuilding, BuildingState.Close));
		}

		bool IsReady()
		{
			// Needs more than one energy; exactly one is not ready.
			return _dataController.GetCurrentData().energy > 1;
		}

		string BuildingKey()
		{
			return typeOfBuilding.ToString();
		}

		void Start()
		{
			if (_dataController.GetCurrentData().buildings.ContainsKey(typeOfBuilding))
			{
				// The loaded state is not used; only the view is refreshed.
				BuildingState st = _dataController.GetCurrentData().buildings[typeOfBuilding];
				_buildingView.UpdateView();
			}

			_levelEvents.OnBuildingComplete.Subscribe(unit =>
			{
				// Acts only on a known building that is still Close, so each building opens once.
				if (_dataController.GetCurrentData().buildings.ContainsKey(typeOfBuilding))
					if (IsReady())
						if (_dataController.GetCurrentData().buildings[typeOfBuilding] == BuildingState.Close)
						{
							_dataController.UpdateData(d => d.buildings[typeOfBuilding] = BuildingState.Open);
							_dataController.UpdateData(d => d.energy++);
							UpdateBuildingPrice();
						}
			});

			SetView();
		}

		void UpdateBuildingPrice()
		{
			// Throws if no house price names this building.
			int n = System.Array.FindIndex(balanceConfig.additiveHouses, x => x.type == typeOfBuilding);
			var houses = balanceConfig.additiveHouses;
			// Cuts the price to 35 percent and truncates, for example 1000 becomes 350; this
			// changes the config asset itself.
			int price = (int)(houses[n].coinPrice * .35f);
			houses[n].coinPrice = price;
		}
	}
}
