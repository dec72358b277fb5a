/*
 * Serializable widgets for one helper sale slot: the resource sold, its Button, cost, icon and two
 * labels. ChangeState toggles clickability and SetValueText writes a count over a maximum.
 */
using Game.Scripts.InteractiveObjects;
using Il2CppDummyDll;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI;

[Token(Token = "0x200004B")]
[Serializable]
public struct HelperSellButton
{
	[Token(Token = "0x4000116")]
	[FieldOffset(Offset = "0x0")]
	public CraftResource resource;

	[Token(Token = "0x4000117")]
	[FieldOffset(Offset = "0x4")]
	public Button btn;

	[Token(Token = "0x4000118")]
	[FieldOffset(Offset = "0x8")]
	public int cost;

	[Token(Token = "0x4000119")]
	[FieldOffset(Offset = "0xC")]
	public Image sellItemIcon;

	[Token(Token = "0x400011A")]
	[FieldOffset(Offset = "0x10")]
	public TextMeshProUGUI sellItemName;

	[Token(Token = "0x400011B")]
	[FieldOffset(Offset = "0x14")]
	public TextMeshProUGUI sellItemPrice;

	/// <summary>
	/// Any state other than SellButtonState.Available leaves the button unclickable.
	/// </summary>
	public void ChangeState(SellButtonState state)
	{
		btn.interactable = state == SellButtonState.Available;
	}

	/// <summary>
	/// Writes into the name label, not the price label: "3" and "5" show as "3/5".
	/// </summary>
	public void SetValueText(string number, string maxNumber)
	{
		sellItemName.text = number + "/" + maxNumber;
	}
}
