/*
 * ScriptableObject describing one armor piece, made from the InteractiveItems/Armor menu: a
 * material and icon, its armor value, a price given as one resource and a count, and the body slot
 * it fills.
 */
using UnityEngine;

namespace Game.Scripts.Craft
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x20000B4")]
    [CreateAssetMenu(menuName = "InteractiveItems/Armor", fileName = "Armor")]
    public class Armor : ScriptableObject
    {
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002EC")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public Material material;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002ED")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public Sprite icon;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002EE")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
        public float armor;
    
        /// <summary>
        /// Only one resource type per price, so a piece that costs two different resources cannot
        /// be expressed here.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002EF")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
        public ToolTuple price;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40002F0")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
        public ArmorType armorType;
    }
}
