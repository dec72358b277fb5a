/*
 * Serializable inventory snapshot kept as plain integers instead of asset references: items, tools
 * and armor are lists of ints and currentTool is one int. A new instance starts with null lists
 * and currentTool 0.
 */
using System.Collections.Generic;

namespace Game.Infrastructure
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000062")]
    public class InventoryData
    {
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000196")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        public List<int> items;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000197")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public List<int> tools;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000198")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public List<int> armor;

        [Il2CppDummyDll.TokenAttribute(Token = "0x4000199")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
        public int currentTool;
    }
}
