/*
 * Serializable widgets for one potion sale button: the potion type, its Button, icon image and
 * sprite, display name and two labels. ChangeState toggles clickability and SetValueText fills the
 * name label.
 */
using Il2CppDummyDll;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI;

[Token(Token = "0x2000057")]
[Serializable]
public struct SellButton
{
	[Token(Token = "0x400015C")]
	[FieldOffset(Offset = "0x0")]
	public PotionType potionType;

	[Token(Token = "0x400015D")]
	[FieldOffset(Offset = "0x4")]
	public Button btn;

	[Token(Token = "0x400015E")]
	[FieldOffset(Offset = "0x8")]
	public Image sellItemIcon;

	[Token(Token = "0x400015F")]
	[FieldOffset(Offset = "0xC")]
	public Sprite potionIcon;

	[Token(Token = "0x4000160")]
	[FieldOffset(Offset = "0x10")]
	public TextMeshProUGUI sellItemName;

	[Token(Token = "0x4000161")]
	[FieldOffset(Offset = "0x14")]
	public string potionName;

	[Token(Token = "0x4000162")]
	[FieldOffset(Offset = "0x18")]
	public TextMeshProUGUI sellItemPrice;

	/// <summary>
	/// Only SellButtonState.Available enables clicks; all other states disable the button.
	/// </summary>
	public void ChangeState(SellButtonState state)
	{
		btn.interactable = state == SellButtonState.Available;
	}

	/// <summary>
	/// Joins the stored potionName and the number with a space, so "Speed" and "2" give "Speed 2";
	/// the price label is untouched.
	/// </summary>
	public void SetValueText(string number)
	{
		sellItemName.text = potionName + " " + number;
	}
}
