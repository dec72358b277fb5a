/*
 * Grants currency and energy without play. Start launches GoldAdder, an endless coroutine that
 * adds 250000 money, waits half a second, then adds one energy if any saved building is Open. It
 * runs until Unity stops the component's coroutines, such as when the object is destroyed or
 * deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using UnityEngine;
using Zenject;

namespace Game.Scripts.Infrastructure
{
    public class AdminBuildController : MonoBehaviour
    {
        [Inject] private WordsCompilerGame.Infrastructure.LevelEvents _levelEvents;
        [Inject] private InventoryConfig _config;
        [Inject] private IPlayerDataController _dataController;
        [Inject] private IInventoryController _inventoryController;

        private void Start()
        {
            StartCoroutine(GoldAdder());
        }

        IEnumerator GoldAdder()
        {
            while (true)
            {
                // Two loops run each second, so this gives 500000 money and up to 2 energy per
                // second.
                _dataController.IncrementMoney(250000);
                yield return new WaitForSeconds(.5f);
                if (_dataController.GetCurrentData().buildings.ContainsValue(BuildingState.Open))
                    _dataController.UpdateData(d => d.energy++);
            }
        }

        /// <summary>
        /// Adds one of the given resource every 0.1 seconds until the coroutine is stopped.
        /// </summary>
        IEnumerator ResourceAdder(CraftResource resource)
        {
            int _max = _config.craftResources.Max(x => x.Amount);
            
            while (true)
            {
                int rand = Random.Range(_max, _max * 2);
                _inventoryController.AddItem(resource);
                yield return new WaitForSeconds(.1f);
               
            }
        }
    }
}
