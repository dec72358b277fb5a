using Game.Scripts.Character;
using Zenject;
using Object = UnityEngine.Object;

/// <summary>
/// Zenject calls InstallBindings while the owning context installs, before injection.
/// </summary>
public class CharacterInstaller : MonoInstaller
{
	public override void InstallBindings() { }
}
