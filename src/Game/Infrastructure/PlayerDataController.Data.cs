using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;

namespace Game.Infrastructure
{
    public partial class PlayerDataController
    {
        private const string DataKey = "PlayerData";

        private readonly ReactiveCommand _onDataUpdate = new ReactiveCommand();

        /// <summary>
        /// Everything the player keeps between runs, saved as one JSON value in PlayerPrefs.
        /// </summary>
        [Serializable]
        public class Data
        {
            public int money;
            // The first level's build index: it follows the boot and core scenes.
            public int level = 2;
            public int realLevelNumber;
            public InventoryData inventoryData = new InventoryData
                { items = new List<int>(), tools = new List<int>(), armor = new List<int>(), currentTool = -1 };
            public List<string> helpers = new List<string>();
            public List<PotionData> potions = new List<PotionData>();
            public Dictionary<Building, BuildingState> buildings = new Dictionary<Building, BuildingState>();
            public int energy;
            public Dictionary<string, int> resourceLimits = new Dictionary<string, int>();
        }

        [Serializable]
        public class PotionData
        {
            public PotionType potionType;
            public int number;
        }

        private Data Read()
        {
            return PlayerPrefs.HasKey(DataKey) ? JsonConvert.DeserializeObject<Data>(PlayerPrefs.GetString(DataKey)) : NewData();
        }

        /// <summary>
        /// A new player owns and holds the config's weakest pick, as it holds the default items.
        /// </summary>
        private Data NewData()
        {
            Data data = new Data();
            int pick = Array.IndexOf(_config.tools, _config.tools.Where(x => x.toolType == ToolType.Pick).OrderBy(x => x.damage).FirstOrDefault());
            data.inventoryData.tools.Add(pick);
            data.inventoryData.currentTool = pick;
            return data;
        }

        private void Save(Data data)
        {
            PlayerPrefs.SetString(DataKey, JsonConvert.SerializeObject(data));
            _onDataUpdate.Execute();
        }

        public Data GetCurrentData() => Read();

        public void AddResourceLimit(CraftResource resource, int amount)
        {
            UpdateData(d => d.resourceLimits[resource.name] = d.resourceLimits.GetValueOrDefault(resource.name) + amount);
        }

        public void UpdateData(Action<Data> change)
        {
            Data data = Read();
            change(data);
            Save(data);
        }

        /// <summary>
        /// Emits the selected value at once and again after every save.
        /// </summary>
        public IObservable<T> Observe<T>(Func<Data, T> select)
        {
            return _onDataUpdate.StartWith(Unit.Default).Select(_ => select(Read()));
        }
    }
}
