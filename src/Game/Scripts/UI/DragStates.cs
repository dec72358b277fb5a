/*
 * Three states a drag can be in: None, Good or Bad.
 */
using Il2CppDummyDll;

namespace Game.Scripts.UI;

[Token(Token = "0x200008A")]
public enum DragStates
{
	[Token(Token = "0x4000242")]
	None,
	[Token(Token = "0x4000243")]
	Good,
	[Token(Token = "0x4000244")]
	Bad
}
