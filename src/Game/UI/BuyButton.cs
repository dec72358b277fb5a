/*
 * Serializable bundle of the widgets behind one purchase button: the Button, the resource it buys,
 * its cost, an icon and three text labels. Callers toggle clickability through ChangeState and
 * fill the count and price labels through SetValueText.
 */
using Game.Scripts.InteractiveObjects;
using Il2CppDummyDll;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI;

[Token(Token = "0x2000051")]
[Serializable]
public struct BuyButton
{
	[Token(Token = "0x400013B")]
	[FieldOffset(Offset = "0x0")]
	public Button btn;

	[Token(Token = "0x400013C")]
	[FieldOffset(Offset = "0x4")]
	public CraftResource Resource;

	[Token(Token = "0x400013D")]
	[FieldOffset(Offset = "0x8")]
	public int cost;

	[Token(Token = "0x400013E")]
	[FieldOffset(Offset = "0xC")]
	public Image resourceIcon;

	[Token(Token = "0x400013F")]
	[FieldOffset(Offset = "0x10")]
	public TextMeshProUGUI resourceName;

	[Token(Token = "0x4000140")]
	[FieldOffset(Offset = "0x14")]
	public TextMeshProUGUI resourcePrice;

	[Token(Token = "0x4000141")]
	[FieldOffset(Offset = "0x18")]
	public TextMeshProUGUI numberOfResources;

	/// <summary>
	/// Only BuyButtonState.Available makes the button clickable; every other state disables it.
	/// </summary>
	public void ChangeState(BuyButtonState state)
	{
		btn.interactable = state == BuyButtonState.Available;
	}

	/// <summary>
	/// Both strings are shown exactly as given, so callers format the numbers before passing them.
	/// </summary>
	public void SetValueText(string number, string price)
	{
		numberOfResources.text = number;
		resourcePrice.text = price;
	}
}
