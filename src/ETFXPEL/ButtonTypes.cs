/*
 * Enumerates button roles for stepping through a sequence: undefined (0), previous (1) and next
 * (2).
 */
namespace ETFXPEL
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000DC")]
    public enum ButtonTypes
    {
        /// <summary>
        /// NotDefined is the zero value, so an unset field of this type reads as NotDefined.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x40003A8")]
        NotDefined = 0,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40003A9")]
        Previous = 1,
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40003AA")]
        Next = 2,
    }
}
