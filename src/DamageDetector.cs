/*
 * Tracks the damageable targets inside this object's trigger and damages them all when Attack
 * runs. Entering colliders add their DetectionTarget to a list, and exit or the target's destroy
 * signal removes it. The injected character is passed to each target as the damage source and is
 * never added as a target.
 */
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

	private readonly ReactiveCommand _onDamage = new ReactiveCommand();

	[Inject]
	private CharacterController _characterController;

	private List<IDamageable> dmgObjcts = new List<IDamageable>();

	public ReactiveCommand OnDamage
	{
		get { return _onDamage; }
	}

	public IDamageable currentCharacter;

	public bool IsPlayer;

	/// <summary>
	/// The earliest-entered target still present, or null when the area is empty.
	/// </summary>
	public IDamageable CurrentDmgObj => dmgObjcts.Count > 0 ? dmgObjcts[0] : null;

	/// <summary>
	/// The swing's animation event: hits everything in the trigger and signals OnDamage.
	/// </summary>
	public void Attack()
	{
		DamageForAllInArea();
		_onDamage.Execute();
	}

	private void DamageForAllInArea()
	{
		// Iterates over a copy so that RemoveObject calls during the loop cannot change the list
		// being enumerated.
		foreach (var dmg in dmgObjcts.ToArray())
		{
			dmg.GetDamage(damage, ToolType, _characterController);
		}
	}

	/// <summary>
	/// Holds each damageable that enters, except the detector's own character, until it leaves or is destroyed.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		// The stored target is the one the hit component reports, which may differ from the
		// component itself.
		var dmg = other.GetComponent<IDamageable>()?.DetectionTarget;
		if (dmg == null || dmg == (IDamageable)_characterController || dmg == currentCharacter || dmgObjcts.Contains(dmg))
		{
			return;
		}
		dmgObjcts.Add(dmg);
		// AddTo ties the subscription to this component's lifetime, so it is disposed when this
		// object is destroyed.
		dmg.OnCharacterDestroy.Subscribe(_ => RemoveObject(dmg)).AddTo(this);
	}

	private void OnTriggerExit(Collider other)
	{
		// A collider with no IDamageable gives null here, and removing null leaves the list
		// unchanged.
		RemoveObject(other.GetComponent<IDamageable>()?.DetectionTarget);
	}

	private void RemoveObject(IDamageable dmg)
	{
		dmgObjcts.Remove(dmg);
	}

	public int NumOfContacts()
	{
		int result = dmgObjcts.Count;
		return result;
	}
}
