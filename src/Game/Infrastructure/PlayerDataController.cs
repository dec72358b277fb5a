using System;
using System.Collections.Generic;
using Game.Configs;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UniRx;
using Zenject;

namespace Game.Infrastructure
{
    public partial class PlayerDataController : IPlayerDataController
    {
        [Inject] private InventoryConfig _config;
        
        public ReactiveCommand OnMoneyUpdate { get; } = new ReactiveCommand();
        
        /// <summary>
        /// Each property reads the full saved Data and writes all of it back, so setting two fields
        /// in a row costs two round trips.
        /// </summary>
        public int Money
        {
            get => Read().money;
            private set
            {
                Data data = Read();
                data.money = value;
                Save(data);
            }
        }

        public int Level
        {
            get => Read().level;
            private set
            {
                Data data = Read();
                data.level = value;
                Save(data);
            }
        }

        public InventoryData InventoryData
        {
            get => Read().inventoryData;
            set
            {
                Data data = Read();
                data.inventoryData = value;
                Save(data);
            }
        }

        public int RealLevelNumber
        {
            get => Read().realLevelNumber;
            private set
            {
                Data data = Read();
                data.realLevelNumber = value;
                Save(data);
            }
        }

        /// <summary>
        /// Saves before raising OnMoneyUpdate, so subscribers that read Money already see the new
        /// total.
        /// </summary>
        public void IncrementMoney(int increment)
        {
            Data data = Read();
            data.money += increment;
            Debug.LogError($"Data = {data.money}");
            Save(data);
            OnMoneyUpdate.Execute();
        }

        public void IncrementRealLevelNumber()
        {
            Data data = Read();
            data.realLevelNumber++;
            Save(data);
        }

        /// <summary>
        /// The next level is the active build index plus one, for example 3 to 4. Loading a scene
        /// that does not exist in the build fails here.
        /// </summary>
        public void NextLevel()
        {
            Data data = Read();
            data.level = SceneManager.GetActiveScene().buildIndex + 1;
            SceneManager.LoadScene(data.level);

            // Only the lists are rebuilt here. When no resources are saved, the default set is
            // written back.
            data.inventoryData.items = GetInventoryItems();
            data.inventoryData.tools = GetInventoryTools();
            data.inventoryData.armors = GetInventoryArmors();
            Save(data);
        }
        /// <summary>
        /// Writes by index into the saved arrays. Each incoming list must not be longer than its
        /// array, and slots past the list keep their old values.
        /// </summary>
        public void SaveInventoryData(List<CraftResource> items, List<Tool> tools, Tool currentTool, List<Armor> armors)
        {
            Data data = Read();
            for (int i = 0; i < tools.Count; i++)
            {
                SerializedItem serializedItem = new SerializedItem {ToolId = tools[i].ItemId};
                // HINT tools are skipped and keep whatever value the slot already held.
                if (serializedItem.ToolId != FullToolId.HINT)
                {
                    data.inventoryData.tools[i] = serializedItem;
                }              
            }
            for (int i = 0; i < armors.Count; i++)
            {
                SerializedItem serializedItem = new SerializedItem { ArmorId = armors[i].ItemId };
                data.inventoryData.armors[i] = serializedItem;
            }

            // Stored as the enum name; "None" matches no FullToolId, so GetCurrentTool returns
            // null.
            data.inventoryData.currentTool = currentTool != null? currentTool.ItemId.ToString() : "None";

            for (int i = 0; i < items.Count; i++)
            {
                data.inventoryData.items[i] = items[i].ItemIndex;
            }
            Save(data);
        }

        public List<CraftResource> GetInventoryItems()
        {
            Data data = Read();
            List<CraftResource> result = new List<CraftResource>();
            foreach (var item in data.inventoryData.items)
            {
                // EMPTY entries are holes in the saved array and are not turned into resources.
                if (item != ResourceItemId.EMPTY)
                {
                    result.Add(_config.Resources[item]);
                }
            }
            // An inventory with no saved resources falls back to the default starting set.
            if (result.Count == 0)
            {
                foreach (var item in DefaultItems())
                {
                    result.Add(item);
                }
            }
            return result;
        }

        public List<Tool> GetInventoryTools()
        {
            Data data = Read();
            List<Tool> resultTools = new List<Tool>();
            foreach (var tool in data.inventoryData.tools)
            {
                if (tool.ToolId != FullToolId.EMPTY)
                {
                    resultTools.Add(_config.Weapons[tool.ToolId]);
                }
            }
            return resultTools;
        }

        public List<Armor> GetInventoryArmors()
        {
            Data data = Read();
            List<Armor> resultArmors = new List<Armor>();
            foreach (var armor in data.inventoryData.armors)
            {
                if (armor.ArmorId != ArmorId.UNKNOWN)
                {
                    resultArmors.Add(_config.Armors[armor.ArmorId]);
                }
            }
            return resultArmors;
        }

        public Tool GetCurrentTool()
        {
            Data data = Read();
            string tool = data.inventoryData.currentTool;
            // Matches the saved string against each enum name, so renaming an enum member drops
            // saved tools.
            foreach (FullToolId toolId in Enum.GetValues(typeof(FullToolId)))
            {
                if (tool == toolId.ToString())
                {
                    return _config.Weapons[toolId];
                }
            }

            return null;
        }

        public bool TryIncrementMoney(int i)
        {
            Data data = Read();
            int money = data.money;
            // Refuses any spend that would leave the balance negative; spending exactly the
            // balance is allowed.
            if(money - i < 0)
            {
                return false;
            }
            IncrementMoney(-i);
            return true;
        }

        public List<CraftResource> DefaultItems()
        {
            List<CraftResource> items = new List<CraftResource>
            {
                _config.Resources[ResourceItemId.WOOD],
                _config.Resources[ResourceItemId.STONE],
                _config.Resources[ResourceItemId.BRIDGE_CONSTRUCTION],
                _config.Resources[ResourceItemId.WATER],
                _config.Resources[ResourceItemId.PORTAL_FENCE],
                _config.Resources[ResourceItemId.GOLDEN_CHEST_1],
                _config.Resources[ResourceItemId.GOLDEN_CHEST_2],
                _config.Resources[ResourceItemId.QUEST_BOX]
            };

            return items;
        }
        
        private Tool GetTool(int tool) 
            => _config.Weapons[(FullToolId)tool];

        private Armor GetArmor(int tool) 
            => _config.Armors[(ArmorId)tool];
    }
}
