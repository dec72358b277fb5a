using System.Linq;
using Game.Configs;
using Game.Infrastructure;
using UI.MainMenu;
using UI.MainMenu.UI_Building;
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
			_buildingView.ChangeView();
		}

		void Save()
		{
			SetSave(BuildingKey(), _dataController.BuildingDataProperty.Value);
		}

		bool IsReady()
		{
			// Needs more than one energy; exactly one is not ready.
			return _dataController.EnergyControllerProperty.Value > 1;
		}

		string BuildingKey()
		{
			return typeOfBuilding.ToString();
		}

		void Start()
		{
			if (HasDataKey(BuildingKey()))
			{
				// The loaded state is not used; only the view is refreshed.
				BuildingState st = GetFromSave<BuildingState>(BuildingKey());
				_buildingView.ChangeView();
			}

			_levelEvents.BuildingUpdateObservable.Subscribe(unit =>
			{
				// Acts only on a known building that is still Close, so each building opens once.
				if (_dataController.BuildingDataProperty.Value.ContainsKey(typeOfBuilding))
					if (IsReady())
						if (_dataController.BuildingDataProperty.Value[typeOfBuilding] == BuildingState.Close)
						{
							_dataController.BuildingDataProperty.Value[typeOfBuilding] = BuildingState.Open;
							_dataController.AddEnergy();
							UpdateBuildingPrice();
						}
			});

			SetView();
		}

		void UpdateBuildingPrice()
		{
			// Throws if no Home entry matches the level n.
			int n = _dataController.HousesNumber(_dataController.ZoneProgress);
			var h = balanceConfig.Home.FirstOrDefault(x => x.lvl == n);
			var hh = h.prices.ToList();
			// Cuts the price to 35 percent and truncates, for example 1000 becomes 350; this
			// changes the config asset itself.
			int cc = (int)((float)hh[_dataController.ZoneProgress].cost * .35f);
			hh[_dataController.ZoneProgress].cost = cc;
			h.prices = hh.ToArray();
		}
	}
}
