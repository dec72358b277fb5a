/*
 * Body slots for armor: Head, Body, Hand and Leg take 0 to 3, and None is -1, outside that range.
 */
namespace Game.Scripts.Craft
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000B3")]
    public enum ArmorType
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002E7")]
        Head = 0,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002E8")]
        Body = 1,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002E9")]
        Hand = 2,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002EA")]
        Leg = 3,
        
        /// <summary>
        /// None is not the default; an unset ArmorType field reads as Head (0).
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002EB")]
        None = -1,
    }
}
