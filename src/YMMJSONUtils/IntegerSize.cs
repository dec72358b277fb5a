/*
 * Integer widths from 64 down to 8 bits, each unsigned then signed; UInt64 is 0 and Int8 is 7.
 */
using System;
using Il2CppDummyDll;

namespace YMMJSONUtils;

[Token(Token = "0x20000F4")]
public enum IntegerSize
{
	[Token(Token = "0x400042F")]
	UInt64,
	[Token(Token = "0x4000430")]
	Int64,
	[Token(Token = "0x4000431")]
	UInt32,
	[Token(Token = "0x4000432")]
	Int32,
	[Token(Token = "0x4000433")]
	UInt16,
	[Token(Token = "0x4000434")]
	Int16,
	[Token(Token = "0x4000435")]
	UInt8,
	[Token(Token = "0x4000436")]
	Int8
}
