/*
 * Serializable pair of a potion type and its price, used as a row in BalanceConfig.PotionPrices
 * and editable in the inspector.
 */
using Game.UI;

namespace Game.Configs
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x200006C")]
    public struct PotionPrice
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B4")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public PotionType PotionType;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B5")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public int price;
    }
}
