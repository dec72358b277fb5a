/*
 * Holds the game's tunable economy numbers as a ScriptableObject asset made from the
 * Configs/BalanceConfig menu: coins per enemy, shop resource prices, helper prices, extra house
 * prices, the gold factory price and potion prices. The three small serializable structs pair a
 * resource or building with counts and coin costs, so each can be edited as one array row in the
 * inspector. Nothing here computes or validates these values; other code reads them as they stand.
 * OnCoinDropSilver is a UniRx ReactiveCommand that lets listeners subscribe to a coin-drop signal
 * and lets other code execute it through the config.
 */
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using UnityEngine;

namespace Game.Configs
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x200006A")]
    public struct ShopResourcePrice
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001AF")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public CraftResource resourceType;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B0")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public int numberOfResource;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B1")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        public int numberOfCoins;
    }
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x200006B")]
    public struct HelperPrice
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B2")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public CraftResource resource;
        
        /// <summary>
        /// An array of coin amounts rather than a single price; how it is indexed is decided by the
        /// code that reads it.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B3")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public int[] coins;
    }
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000069")]
    public struct HousePrice
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001AC")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public Building type;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001AD")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public ToolTuple resourcePrice;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001AE")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public int coinPrice;
    }
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000068")]
    [CreateAssetMenu(menuName = "Configs/BalanceConfig", fileName = "Balance config")]
    public class BalanceConfig : ScriptableObject
    {
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001A6")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public int NumberOfCoinsFromEnemy;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001A7")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public ShopResourcePrice[] shopPrices;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001A8")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
        public HelperPrice[] helpersPrices;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001A9")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
        public HousePrice[] additiveHouses;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001AA")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x1C")]
        public ShopResourcePrice GoldFactoryPrice;
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001AB")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
        public PotionPrice[] PotionPrices;

        /// <summary>
        /// Initialised when the asset object is constructed, so every holder of this config
        /// instance reaches the same command.
        /// </summary>
        public UniRx.ReactiveCommand OnCoinDropSilver = new UniRx.ReactiveCommand();
    }
}
