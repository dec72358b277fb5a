/*
 * Contract for anything that takes damage from a character's tool and can be healed; it exposes a
 * command fired on destruction and a DetectionTarget that is itself IDamageable.
 */
using Game.Scripts.Craft;
using Game.Scripts.Character;
using Il2CppDummyDll;
using UniRx;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects;

[Token(Token = "0x20000A5")]
public interface IDamageable
{
	[Token(Token = "0x17000068")]
	ReactiveCommand OnCharacterDestroy
	{
		[Token(Token = "0x6000374")]
		get;
	}

	[Token(Token = "0x17000069")]
	IDamageable DetectionTarget
	{
		[Token(Token = "0x6000377")]
		get;
	}

	[Token(Token = "0x6000375")]
	void GetDamage(float dmg, ToolType type, Character.CharacterController source);

	[Token(Token = "0x6000376")]
	void Heal(float value, HealType healType);
}
