/*
 * Serializable pairing of a draggable cell with its Tool and a lock overlay object.
 */
using Game.Scripts.Craft;
using Game.Scripts.UI;
using Il2CppDummyDll;
using System;
using UnityEngine;

namespace Game.UI;

[Token(Token = "0x2000058")]
[Serializable]
public struct ToolCell
{
	[Token(Token = "0x4000163")]
	[FieldOffset(Offset = "0x0")]
	public DraggableCell cell;

	[Token(Token = "0x4000164")]
	[FieldOffset(Offset = "0x4")]
	public Tool tool;

	public GameObject lockObj;

	public bool empty => tool == null;

	/// <summary>
	/// Only hides lockObj; nothing in this struct shows it again.
	/// </summary>
	public void Enable()
	{
		lockObj.SetActive(false);
	}
}
