using UnityEngine;
using Game.Scripts.Character;
using Zenject;
using Object = UnityEngine.Object;
using CharacterController = Game.Scripts.Character.CharacterController;

public class LevelSceneInstaller : MonoInstaller
{
	/// <summary>
	/// Assigned in the Inspector; each stays null if left empty.
	/// </summary>
	[SerializeField]
	private CharacterController enemyPrefab;

	[SerializeField]
	private HelperController helperPrefab;

	public override void InstallBindings() { }
}
