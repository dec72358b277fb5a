/*
 * Registers the character's scene components with Zenject so they can be injected, each resolved
 * by searching the context's hierarchy and shared as one instance.
 */
using Game.Scripts.Character;
using Zenject;
using Object = UnityEngine.Object;

public class CharacterInstaller : MonoInstaller
{
	public override void InstallBindings()
	{
		// The game's own CharacterController; the next binding is Unity's built-in component of
		// the same short name, so both resolve separately.
		Container.Bind<CharacterController>().FromComponentInHierarchy().AsSingle();
		Container.Bind<UnityEngine.CharacterController>().FromComponentInHierarchy().AsSingle();
		Container.Bind<CharacterAnimationController>().FromComponentInHierarchy().AsSingle();
		Container.Bind<Game.Scripts.Craft.ToolController>().FromComponentInHierarchy().AsSingle();
		Container.Bind<DamageDetector>().FromComponentInHierarchy().AsSingle();
		Container.Bind<WeaponPathController>().FromComponentInHierarchy().AsSingle();
	}
}
