/*
 * Creates helper units through the injected factory and places each one at a spawn point before
 * handing it the resource it should work with.
 */
using Game.Infrastructure;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;
using Random = UnityEngine.Random;

namespace Game.Scripts.InteractiveObjects
{
    /// <summary>
    /// Спавн помощников 
    /// </summary>
    public class HelpersSpawner : IHelpersSpawner
    {
        private readonly HelperController.Factory _helperFactory;

        public HelpersSpawner(HelperController.Factory helperFactory)
        {
            _helperFactory = helperFactory;
        }

        /// <summary>
        /// Создать в указанной точке
        /// </summary>
        /// <param name="res"></param>
        /// <param name="spawnPoint"></param>
        public void SpawnUnit(CraftResource res, Transform spawnPoint)
        {
            // Each call makes a new helper; nothing here tracks or limits how many exist.
            HelperController character = _helperFactory.Create();
            
            character.transform.position = spawnPoint.position;
            character.transform.rotation = spawnPoint.rotation;

            // Called last, after the helper already stands at the spawn point's position and
            // rotation.
            character.SetupTarget(res);
        }
    }
}
