/*
 * Tool kinds Axe, Sword and Pick as 0 to 2, with None as 3; unlike ArmorType, the default value 0
 * is Axe, not None.
 */
namespace Game.Scripts.Craft
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000B5")]
    public enum ToolType
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002F2")]
        Axe = 0,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002F3")]
        Sword = 1,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002F4")]
        Pick = 2,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002F5")]
        None = 3,
    }
}
