/*
 * Serializable grouping of an array of inventory cells with an array of Armor items; nothing here
 * ties their lengths together.
 */
using Game.Scripts.Craft;
using Game.Scripts.UI;
using Il2CppDummyDll;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Old;

[Serializable]
[Token(Token = "0x200005D")]
public class ArmorCategories
{
	[Token(Token = "0x400017D")]
	[FieldOffset(Offset = "0x8")]
	public InventoryCell[] Cells;

	[Token(Token = "0x400017E")]
	[FieldOffset(Offset = "0xC")]
	public Armor[] tools;
}
