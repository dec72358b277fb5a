/*
 * Serializable holder for a list of helper strings, so Unity can store the list as one field.
 */
using System;
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects;

[Token(Token = "0x2000097")]
[Serializable]
public class HelpersData
{
	[Token(Token = "0x4000271")]
	[FieldOffset(Offset = "0x8")]
	public List<string> helpers;
}
