/*
 * Steps of the tutorial, numbered from CraftAxe at 1 up to End at 13, with no member for 0. A
 * defaulted TutorialState field therefore holds 0, which matches no named step, so a switch over
 * this type needs a default branch to cover it.
 */
namespace Game.Scripts
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x200007A")]
    public enum TutorialState
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001DB")]
        CraftAxe = 1,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001DC")]
        BuildHouse = 2,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001DD")]
        OpenNewLocation = 3,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001DE")]
        CraftPick = 4,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001DF")]
        MineCobblestone = 5,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001E0")]
        CraftSword = 6,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001E1")]
        KillZombie = 7,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001E2")]
        BuildShop = 8,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001E3")]
        UpgradeHouse = 9,
        FirstJoin = 10,
        Part2 = 11,
        Part7 = 12,
        End = 13,
    }
}
