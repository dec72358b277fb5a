/*
 * Serializable grouping of an array of inventory cells with an array of Tool items; nothing here
 * ties their lengths together.
 */
using Game.Scripts.Craft;
using Game.Scripts.UI;
using Il2CppDummyDll;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Old;

[Token(Token = "0x200005C")]
[Serializable]
public class ToolCategories
{
	[Token(Token = "0x400017B")]
	[FieldOffset(Offset = "0x8")]
	public InventoryCell[] Cells;

	[Token(Token = "0x400017C")]
	[FieldOffset(Offset = "0xC")]
	public Tool[] tools;
}
