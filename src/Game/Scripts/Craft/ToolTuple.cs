/*
 * Serializable pair of a craft resource and a count, used as a price by Armor and HousePrice, for
 * example 3 of one resource.
 */
using Game.Scripts.InteractiveObjects;
using UnityEngine;

namespace Game.Scripts.Craft
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000B7")]
    public struct ToolTuple
    {
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002FD")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public CraftResource resource;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002FE")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public int number;
    }
}
