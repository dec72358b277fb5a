/*
 * The six value kinds JSON defines, one per node: object, array, string, number, boolean and null.
 */
using System;
using Il2CppDummyDll;

namespace YMMJSONUtils;

[Token(Token = "0x20000F3")]
public enum JObjectKind
{
	[Token(Token = "0x4000428")]
	Object,
	[Token(Token = "0x4000429")]
	Array,
	[Token(Token = "0x400042A")]
	String,
	[Token(Token = "0x400042B")]
	Number,
	[Token(Token = "0x400042C")]
	Boolean,
	[Token(Token = "0x400042D")]
	Null
}
