/*
 * Serializable pairing of a draggable UI cell with an Armor, set in the Inspector; the field named
 * tool holds the Armor.
 */
using Game.Scripts.Craft;
using Game.Scripts.UI;
using Il2CppDummyDll;
using System;
using UnityEngine;

namespace Game.UI;

[Token(Token = "0x2000044")]
[Serializable]
public struct ArmorCell
{
	[Token(Token = "0x40000F4")]
	[FieldOffset(Offset = "0x0")]
	public DraggableCell cell;

	[Token(Token = "0x40000F5")]
	[FieldOffset(Offset = "0x4")]
	public Armor tool;
}
