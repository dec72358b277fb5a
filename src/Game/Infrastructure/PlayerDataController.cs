/*
 * Keeps the player's money, level, real level number and inventory in one Data record, fetched
 * with Read and written back with Save. Each setter and increment reads the whole record, changes
 * one field and saves it again. Inventory is stored as lists of indices into the InventoryConfig
 * arrays: SaveInventoryData turns config objects into indices, and the Get methods turn the
 * non-negative indices back into objects. NextLevel records the following scene index and then
 * saves the current inventory again through those same conversions. Only IncrementMoney raises
 * OnMoneyUpdate, and it does so after saving.
 */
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
        
        /// <summary>
        /// Executed by IncrementMoney after Save, so a subscriber reading Money sees the new value;
        /// the private Money setter does not execute it.
        /// </summary>
        public ReactiveCommand OnMoneyUpdate { get; } = new ReactiveCommand();
        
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
        /// A negative increment spends money, and nothing here keeps the balance from going below
        /// zero; TryIncrementMoney does that check before calling this.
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
        /// past the last level goes round to the first (SceneController.RealLevelToSceneIndex).
        /// </summary>
        public void NextLevel()
        {
            Data data = Read();
            data.level = SceneManager.GetActiveScene().buildIndex + 1;
            Save(data);

            // Reading the inventory and saving it back normalizes it: negative entries are
            // dropped, and an item list with no usable entries is saved as the full default list,
            // for example [-1] becomes one index for each configured resource.
            SaveInventoryData(GetInventoryItems(), GetInventoryTools(), GetCurrentTool(), GetInventoryArmors());
        }
        /// <summary>
        /// Saves each entry as its index in the config; an item list holds one entry per unit.
        /// </summary>
        public void SaveInventoryData(List<CraftResource> items, List<Tool> tools, Tool currentTool, List<Armor> armors)
        {
            Data data = Read();
            // Array.IndexOf gives -1 for an object that is not in the config array, and the
            // getters skip such entries.
            data.inventoryData.tools = tools.ConvertAll(x => Array.IndexOf(_config.tools, x));
            data.inventoryData.armor = armors.ConvertAll(x => Array.IndexOf(_config.armors, x));
            // -1 matches no tool, so GetCurrentTool returns null.
            data.inventoryData.currentTool = Array.IndexOf(_config.tools, currentTool);
            data.inventoryData.items = items.ConvertAll(x => Array.IndexOf(_config.craftResources, x));
            Save(data);
        }

        public List<CraftResource> GetInventoryItems()
        {
            Data data = Read();
            List<CraftResource> result = new List<CraftResource>();
            foreach (var item in data.inventoryData.items)
            {
                // Negative entries are holes in the saved array and are not turned into resources.
                if (item >= 0)
                {
                    // An index at or past the end of craftResources throws, so saved indices only
                    // work against a config whose arrays still have those positions.
                    result.Add(_config.craftResources[item]);
                }
            }
            // An empty result, from an empty list or from one holding only negative entries, is
            // replaced by one of every configured resource.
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
                if (tool >= 0)
                {
                    resultTools.Add(GetTool(tool));
                }
            }
            return resultTools;
        }

        public List<Armor> GetInventoryArmors()
        {
            Data data = Read();
            List<Armor> resultArmors = new List<Armor>();
            foreach (var armor in data.inventoryData.armor)
            {
                if (armor >= 0)
                {
                    resultArmors.Add(GetArmor(armor));
                }
            }
            return resultArmors;
        }

        public Tool GetCurrentTool()
        {
            Data data = Read();
            int tool = data.inventoryData.currentTool;
            return tool >= 0 ? GetTool(tool) : null;
        }

        /// <summary>
        /// Spends i only if the balance covers it: with money 10, i = 10 succeeds and leaves 0,
        /// while i = 11 returns false and leaves the money unchanged.
        /// </summary>
        public bool TryIncrementMoney(int i)
        {
            Data data = Read();
            int money = data.money;
            if(money - i < 0)
            {
                return false;
            }
            IncrementMoney(-i);
            return true;
        }

        /// <summary>
        /// Builds a new list on each call, so callers can add or remove entries without changing
        /// the config array.
        /// </summary>
        public List<CraftResource> DefaultItems()
        {
            List<CraftResource> items = new List<CraftResource>(_config.craftResources);

            return items;
        }
        
        /// <summary>
        /// Throws for an index outside the tools array; the callers only pass values of zero or
        /// more.
        /// </summary>
        private Tool GetTool(int tool) 
            => _config.tools[tool];

        private Armor GetArmor(int tool) 
            => _config.armors[tool];
    }
}
