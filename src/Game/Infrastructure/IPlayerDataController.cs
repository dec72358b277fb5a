/*
 * Contract for the object that owns the player's stored progress: money, level, a separate real
 * level number, and the inventory. Values are read through properties and the Get methods, while
 * changes go through IncrementMoney, TryIncrementMoney, NextLevel, IncrementRealLevelNumber,
 * SaveInventoryData, AddResourceLimit and UpdateData. OnMoneyUpdate is a UniRx command that
 * subscribers can use to react to money changes. InventoryData holds plain int lists while
 * SaveInventoryData and the Get methods deal in asset lists, so the two sides differ in form and
 * an implementation has to convert between them.
 */
using System.Collections.Generic;
using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;

namespace Game.Infrastructure
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000063")]
    public interface IPlayerDataController
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000046")]
        UniRx.ReactiveCommand OnMoneyUpdate {
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000229")]
            get;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000047")]
        int Money {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600022A")]
            get;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000048")]
        int Level {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600022B")]
            get;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000049")]
        InventoryData InventoryData {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600022C")]
            get;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x1700004A")]
        int RealLevelNumber {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600022D")]
            get;
        }

        [Il2CppDummyDll.TokenAttribute(Token = "0x600022E")]
        void IncrementMoney(int increment);
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x600022F")]
        void IncrementRealLevelNumber();

        [Il2CppDummyDll.TokenAttribute(Token = "0x6000230")]
        void NextLevel();
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000231")]
        void SaveInventoryData(List<CraftResource> items, List<Tool> tools, Tool currentTool, List<Armor> armors);
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000232")]
        List<CraftResource> GetInventoryItems();
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000233")]
        List<Tool> GetInventoryTools();

        [Il2CppDummyDll.TokenAttribute(Token = "0x6000234")]
        List<Armor> GetInventoryArmors();
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000235")]
        Tool GetCurrentTool();
        
        /// <summary>
        /// Returns bool, unlike IncrementMoney, so a caller can tell whether the change was
        /// applied; the rule for that belongs to the implementation.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000236")]
        bool TryIncrementMoney(int i);
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000237")]
        List<CraftResource> DefaultItems();

        PlayerDataController.Data GetCurrentData();

        void AddResourceLimit(CraftResource resource, int amount);

        /// <summary>
        /// Takes a callback that mutates Data rather than a new value, so the implementation
        /// decides which Data instance the change runs on and when.
        /// </summary>
        void UpdateData(System.Action<PlayerDataController.Data> change);

        /// <summary>
        /// Maps each Data state through select to give a typed stream of T, for example a selector
        /// returning one int field yields an IObservable&lt;int&gt;.
        /// </summary>
        System.IObservable<T> Observe<T>(System.Func<PlayerDataController.Data, T> select);
    }
}
