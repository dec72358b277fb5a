/*
 * Analytics contract with a single call that reports the start of a level.
 */
namespace Game.Scripts
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x200006F")]
    public interface IAnalyticks
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x600025E")]
        void LevelStart();
    }
}
