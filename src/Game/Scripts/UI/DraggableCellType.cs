/*
 * Kinds of content a draggable cell can hold, with Empty for none.
 */
using Il2CppDummyDll;

namespace Game.Scripts.UI;

[Token(Token = "0x2000085")]
public enum DraggableCellType
{
	[Token(Token = "0x4000228")]
	Resource,
	[Token(Token = "0x4000229")]
	Tool,
	[Token(Token = "0x400022A")]
	Armor,
	[Token(Token = "0x400022B")]
	Empty
}
