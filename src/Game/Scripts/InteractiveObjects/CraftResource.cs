/*
 * A resource asset made from the Unity asset menu, holding an icon sprite and an amount that buy
 * and sell buttons reference.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects;

[Token(Token = "0x20000AE")]
[Serializable]
[CreateAssetMenu(fileName = "ResourceItem", menuName = "InteractiveItems/Item")]
public class CraftResource : ScriptableObject
{
	[Token(Token = "0x40002D7")]
	[FieldOffset(Offset = "0xC")]
	public Sprite Icon;

	public int Amount;
}
