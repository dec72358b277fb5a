/*
 * Sets up the level scene's container: factories that spawn enemies and helpers from serialized
 * prefabs, the spawner services that use them, and every resource props element found in the
 * scene.
 */
using UnityEngine;
using Game.Scripts.Character;
using Game.Scripts.InteractiveObjects;
using Zenject;
using Object = UnityEngine.Object;
using CharacterController = Game.Scripts.Character.CharacterController;

public class LevelSceneInstaller : MonoInstaller
{
	[SerializeField]
	private CharacterController enemyPrefab;

	[SerializeField]
	private HelperController helperPrefab;

	public override void InstallBindings()
	{
		// Each Create call takes a CharacterData and instantiates a new copy of enemyPrefab.
		Container.BindFactory<CharacterData, CharacterController, CharacterController.Factory>().FromComponentInNewPrefab(enemyPrefab);
		Container.BindFactory<HelperController, HelperController.Factory>().FromComponentInNewPrefab(helperPrefab);
		Container.Bind<IEnemySpawner>().To<EnemySpawner>().AsSingle();
		Container.Bind<IHelpersSpawner>().To<HelpersSpawner>().AsSingle();
		// Binds all matching components in the hierarchy, not just one, and caches the resolved
		// set.
		Container.Bind<ResourcePropsElement>().FromComponentsInHierarchy().AsCached();
	}
}
