/*
 * Registers the menu scene's services as single shared instances, then binds the UI screens and
 * the tool panel that already sit in the scene, so the injected fields in those screens resolve to
 * them.
 */
using Game.Infrastructure;
using Game.Scripts;
using Game.UI;
using UnityEngine;
using Zenject;

namespace WordsCompilerGame.Infrastructure.Installers
{
    public class MenuSceneInstaller : MonoInstaller
    {
        private void Start()
        {
        }

        public override void InstallBindings()
        {
            Container.Bind<LevelEvents>().AsSingle();
            Container.Bind<IPlayerDataController>().To<PlayerDataController>().AsSingle();
            // Binds every interface that InventoryController implements to one instance, so
            // IInventoryController in each screen shares the same inventory.
            Container.BindInterfacesTo<InventoryController>().AsSingle();
            Container.BindInterfacesTo<SceneController>().AsSingle();
            Container.Bind<IAnalyticks>().To<AnalyticksController>().AsSingle();
            InstallUI();
        }

        private void InstallUI()
        {
            // FromComponentInHierarchy finds existing scene components instead of creating them,
            // so each listed screen must be present in the scene.
            Container.Bind<UIHUD>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UIGamePlayScreen>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UIToolCraftScreen>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UIArmorCraftScreen>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UIMarketScreen>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UISpecialShopScreen>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UIGoldFactoryScreen>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UIHelpersShopScreen>().FromComponentInHierarchy().AsSingle();
            Container.Bind<ToolPanel>().FromComponentInHierarchy().AsSingle();
        }
    }
}
