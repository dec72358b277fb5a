/*
 * Lists the craft resource, tool and armor assets the inventory works with, plus switches for
 * unlimited gold and admin building, as a ScriptableObject asset. Wood and Stone run a LINQ search
 * over craftResources each time they are read, matching on the asset's name. If no asset has that
 * exact name they return null, and if craftResources itself is null, FirstOrDefault throws.
 */
using System.Linq;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UnityEngine;

namespace Game.Configs
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x200006D")]
    [CreateAssetMenu(menuName = "Configs/InventoryConfig", fileName = "Inventory config")]
    public class InventoryConfig : ScriptableObject
    {
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B6")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public bool isUnlimitedGold;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B7")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xD")]
        public bool isAdminBuilding;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B8")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public CraftResource[] craftResources;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001B9")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
        public Tool[] tools;
    
        [Il2CppDummyDll.TokenAttribute(Token = "0x40001BA")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
        public Armor[] armors;

        /// <summary>
        /// The resources found by their asset name.
        /// </summary>
        public CraftResource Wood => craftResources.FirstOrDefault(x => x.name == "Wood");

        /// <summary>
        /// Same lookup as Wood; string equality is ordinal and case-sensitive, so an asset named
        /// "stone" would not match.
        /// </summary>
        public CraftResource Stone => craftResources.FirstOrDefault(x => x.name == "Stone");
    }
}
