/*
 * Potion kinds a sell button can offer; None is last, so its value is 3.
 */
using Il2CppDummyDll;

namespace Game.UI;

[Token(Token = "0x2000056")]
public enum PotionType
{
	[Token(Token = "0x4000158")]
	Speed,
	[Token(Token = "0x4000159")]
	Mining,
	[Token(Token = "0x400015A")]
	Attack,
	[Token(Token = "0x400015B")]
	None
}
