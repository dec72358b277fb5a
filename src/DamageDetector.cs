using System.Collections.Generic;
using UnityEngine;
using UniRx;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Zenject;
using Object = UnityEngine.Object;
using CharacterController = Game.Scripts.Character.CharacterController;

public class DamageDetector : MonoBehaviour
{
	public ToolType ToolType;

	public LayerMask currentLayerRoot;

	public float damage;

	/// <summary>
	/// Created once and exposed without a setter, so every subscriber shares this single command
	/// for the component's lifetime.
	/// </summary>
	private readonly ReactiveCommand _onDamage = new ReactiveCommand();

	/// <summary>
	/// Assigned by Zenject injection; it stays null until the container has injected this
	/// component.
	/// </summary>
	[Inject]
	private CharacterController _characterController;

	private List<IDamageable> dmgObjcts = new List<IDamageable>();

	public ReactiveCommand OnDamage
	{
		get { return _onDamage; }
	}

	public IDamageable currentCharacter;

	public bool IsPlayer;

	public IDamageable CurrentDmgObj => dmgObjcts.Count > 0 ? dmgObjcts[0] : null;

	public void Attack() { }

	private void DamageForAllInArea() { }

	private void OnTriggerEnter(Collider other) { }

	private void OnTriggerExit(Collider other) { }

	private void RemoveObject(IDamageable dmg) { }

	public int NumOfContacts()
	{
		int result = 0;
		return result;
	}
}
