/*
 * Choice between 64-bit double and 32-bit single float widths.
 */
using System;
using Il2CppDummyDll;

namespace YMMJSONUtils;

[Token(Token = "0x20000F5")]
public enum FloatSize
{
	[Token(Token = "0x4000438")]
	Double,
	[Token(Token = "0x4000439")]
	Single
}
