/*
 * Restores saved helper units and hosts the helpers shop. On Start, Load reads helper names
 * through the lazy Data property and matches each one to a CraftResource in InventoryConfig by
 * name. For each match it spawns a unit at spawnPoint and raises that resource's limit by 300.
 * Entering the trigger as the player opens the shop screen, and leaving closes it.
 */
using System.Linq;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts.Infrastructure;
using Game.UI;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
    public class BuildingHelpersController : ClassBuilding
    {
        [Inject] private UIHelpersShopScreen _screen;
        [Inject] private IHelpersSpawner _spawner;
        [Inject] private InventoryConfig _config;
        [Inject] private IPlayerDataController _dataController;
        [SerializeField] private Transform spawnPoint;

        const string HelpersDataKey = "HelpersData";
        
        HelpersData _data;

        /// <summary>
        /// Returns the same constant for every instance, so all helper buildings share one key.
        /// </summary>
        string SaveDataKey()
        {
            
                return HelpersDataKey;
         
        }

        /// <summary>
        /// Loaded lazily: taken from the save's helpers if it holds them, otherwise a new empty HelpersData.
        /// </summary>
        HelpersData Data
        {
            get
            {
                if (_data == null)
                {
                    if (_dataController.GetCurrentData().helpers != null)
                    {
                        // Only the first read touches the save; later reads return the cached
                        // _data even if the save's helpers change.
                        _data = new HelpersData { helpers = _dataController.GetCurrentData().helpers };
                    }
                    else
                    {
                        _data = new();
                    }
                }

                return _data;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (IsPlayer(other))
            {
                _screen.OpenScreen();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (IsPlayer(other))
            {
                _screen.CloseScreen();
            }
        }

        private void Start()
        {
            Load();
        }

        void Load()
        {
            foreach (var helper in Data.helpers)
            {
                // Null entries are skipped.
                if (helper != null)
                {
                    // Helpers are saved by resource name; a name that matches no resource is skipped.
                    CraftResource res = _config.craftResources.FirstOrDefault(x => x.name == helper);
                    if (res != null)
                        AddHelper(res);
                }
            }
        }

        void AddHelper(CraftResource res)
        {
            _spawner.SpawnUnit(res, spawnPoint);
            // Applied once per saved name, so a resource listed twice spawns two units and gains a
            // limit of 600.
            _dataController.AddResourceLimit(res, 300);
        }
    }
}
