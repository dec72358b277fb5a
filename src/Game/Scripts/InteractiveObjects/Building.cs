/*
 * Names each building a level can complete; LevelEvents.OnBuildingComplete carries one of these
 * values to its subscribers.
 */
using Il2CppDummyDll;
using TMPro;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects;

[Token(Token = "0x2000099")]
public enum Building
{
	/// <summary>
	/// No values are given, so members number from 0 in declared order: MainTear1 is 0, Pigs is 5
	/// and ZoneNetherite is 15, and inserting a member shifts every later number.
	/// </summary>
	[Token(Token = "0x4000277")]
	MainTear1,
	[Token(Token = "0x4000278")]
	MainTear2,
	[Token(Token = "0x4000279")]
	MainTear3,
	[Token(Token = "0x400027A")]
	MainTear4,
	[Token(Token = "0x400027B")]
	MainTear5,
	[Token(Token = "0x400027C")]
	Pigs,
	[Token(Token = "0x400027D")]
	Blacksmith,
	[Token(Token = "0x400027E")]
	Shop,
	[Token(Token = "0x400027F")]
	GoldFactory,
	[Token(Token = "0x4000280")]
	SpecialShop,
	[Token(Token = "0x4000281")]
	Portal,
	[Token(Token = "0x4000282")]
	ZoneStone,
	[Token(Token = "0x4000283")]
	ZoneIron,
	[Token(Token = "0x4000284")]
	ZoneGold,
	[Token(Token = "0x4000285")]
	ZoneDiamond,
	[Token(Token = "0x4000286")]
	ZoneNetherite
}
