/*
 * Binds the three config assets assigned in the inspector into the Zenject container as single
 * instances, so every class injecting SceneConfig, InventoryConfig or BalanceConfig gets these
 * same objects.
 */
using Game.Configs;
using UnityEngine;
using Zenject;

namespace Game.Infrastructure.Installers
{
    [CreateAssetMenu(menuName = "Installers/ConfigInstaller", fileName = "Config installer", order = 0)]
    public class ConfigsInstaller : ScriptableObjectInstaller
    {
        public SceneConfig sceneConfig;
        public InventoryConfig inventoryConfig;
        public BalanceConfig balanceConfig;
        /// <summary>
        /// Zenject calls this while building the container, before any of these configs is
        /// resolved.
        /// </summary>
        public override void InstallBindings()
        {
            Container.Bind<SceneConfig>().FromInstance(sceneConfig).AsSingle();
            Container.Bind<InventoryConfig>().FromInstance(inventoryConfig).AsSingle();
            Container.Bind<BalanceConfig>().FromInstance(balanceConfig).AsSingle();
        }
    }
}
