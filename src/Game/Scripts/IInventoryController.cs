/*
 * Contract for the runtime inventory: resource counts per CraftResource, the owned tools and
 * armor, and the equipped tool. Buying goes through the TryToBuy overloads, which return bool, and
 * IsToolAvailable answers for either a Tool or an Armor. Items is a Dictionary keyed by resource
 * asset, changed through AddItem, RemoveItem and TryToRemoveItem and emptied by ClearItems or
 * ClearInventory. Three UniRx commands let subscribers react: OnWeaponChange carries a Tool,
 * OnArmorEquip carries nothing, and OnItemsChange carries a whole item dictionary.
 */
using System.Collections.Generic;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UniRx;

namespace Game.Scripts
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000073")]
    public interface IInventoryController
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000050")]
        UniRx.ReactiveCommand<Game.Scripts.Craft.Tool> OnWeaponChange {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600026B")]
            get;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000051")]
        UniRx.ReactiveCommand OnArmorEquip {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600026C")]
            get;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000052")]
        UniRx.ReactiveCommand<System.Collections.Generic.Dictionary<Game.Scripts.InteractiveObjects.CraftResource, int>> OnItemsChange {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600026D")]
            get;
        }
        
        /// <summary>
        /// Settable from outside, unlike Items, which has only a getter.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000053")]
        Tool CurrentTool {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600026E")]
            get;
            [Il2CppDummyDll.TokenAttribute(Token = "0x600026F")]
            set;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000054")]
        Dictionary<CraftResource, int> Items {
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000270")]
            get;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000055")]
        List<Game.Scripts.Craft.Tool> AvailableTools
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000271")]
            get;
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000272")]
            set;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000056")]
        List<Game.Scripts.Craft.Armor> Armor
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000273")]
            get;
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000274")]
            set;
        }

        [Il2CppDummyDll.TokenAttribute(Token = "0x6000275")]
        bool TryToBuy(Tool tool);
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000276")]
        bool TryToBuy(Game.Scripts.Craft.Armor tool);

        [Il2CppDummyDll.TokenAttribute(Token = "0x6000277")]
        bool IsToolAvailable(Tool tool);
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000278")]
        bool IsToolAvailable(Game.Scripts.Craft.Armor tool);

        [Il2CppDummyDll.TokenAttribute(Token = "0x6000279")]
        void RemoveItem(CraftResource item);
        
        /// <summary>
        /// Unlike RemoveItem, returns a bool so callers can branch when the removal does not
        /// happen.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x600027A")]
        bool TryToRemoveItem(CraftResource priceResource);
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x600027B")]
        void AddItem(CraftResource resource);
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x600027C")]
        void ClearInventory();
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x600027D")]
        void ClearItems();
    }
}
