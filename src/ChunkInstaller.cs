/*
 * Exposes the chunk's resource props element for injection from this context's hierarchy.
 */
using Zenject;
using Object = UnityEngine.Object;

public class ChunkInstaller : MonoInstaller
{
	public override void InstallBindings()
	{
		Container.Bind<Game.Scripts.InteractiveObjects.ResourcePropsElement>().FromComponentInHierarchy().AsSingle();
	}
}
