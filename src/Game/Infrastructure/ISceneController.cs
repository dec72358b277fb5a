/*
 * Two-call level flow contract, Restart and NextLevel, with no arguments and no results.
 */
namespace Game.Infrastructure
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000061")]
    public interface ISceneController
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000226")]
        void Restart();
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000227")]
        void NextLevel();
    }
}
