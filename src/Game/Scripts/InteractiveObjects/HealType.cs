/*
 * Selects what IDamageable.Heal restores: hit points or armor.
 */
using Il2CppDummyDll;
using TMPro;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects;

[Token(Token = "0x200009F")]
public enum HealType
{
	[Token(Token = "0x40002A6")]
	HP,
	[Token(Token = "0x40002A7")]
	Armor
}
