/*
 * Keeps the player's inventory in memory as one CraftResource object per stack, whose Amount is
 * the count, and mirrors it to IPlayerDataController, which stores resources as one list entry per
 * unit. Initialize loads everything once after injection. From then on, each add, remove, clear or
 * purchase that changes something raises the matching reactive command and then saves the whole
 * inventory. Purchases check the tool's or armor's single price entry against the stack with the
 * same name before deducting it.
 */
namespace Game.Scripts
{
    using System.Collections.Generic;
    using System.Linq;
    using Game.Infrastructure;
    using InteractiveObjects;
    using Craft;
    using UniRx;
    using Zenject;

    public class InventoryController : IInitializable, IInventoryController
    {
        public ReactiveCommand<Tool> OnWeaponChange => _onWeaponChange;

        public ReactiveCommand OnArmorEquip => _onArmorEquip;

        public ReactiveCommand<Dictionary<CraftResource, int>> OnItemsChange => _onItemsChange;

        public Tool CurrentTool
        {
            get { return _currentTool; }
            // The setter saves and raises OnWeaponChange on every assignment, so Load writes the
            // field directly to avoid a save and an event while loading.
            set { _currentTool = value; Save(); OnWeaponChange.Execute(value); }
        }

        [Inject] private IPlayerDataController _data;

        public List<Tool> AvailableTools
        {
            get { return _availableTools; }
            set { _availableTools = value; }
        }
        
        public List<Armor> Armor
        {
            get { return _armor; }
            set { _armor = value; }
        }
        
        /// <summary>
        /// Builds a new dictionary on every read, keyed by the live stack objects, with the counts
        /// copied at that moment.
        /// </summary>
        public Dictionary<CraftResource, int> Items => ListToDict();

        private readonly ReactiveCommand<Tool> _onWeaponChange = new ReactiveCommand<Tool>();
        private readonly ReactiveCommand _onArmorEquip = new ReactiveCommand();
        private readonly ReactiveCommand<Dictionary<CraftResource, int>> _onItemsChange = new ReactiveCommand<Dictionary<CraftResource, int>>();

        /// <summary>
        /// Stacks are matched by name in the add, remove and buy methods, so each name normally has
        /// one entry.
        /// </summary>
        private List<CraftResource> _items = new List<CraftResource>();

        private Tool _currentTool;
        private List<Tool> _availableTools;
        private List<Armor> _armor;

        private void Load()
        {
            // Stored entries are grouped by the objects' own equality and counted; three equal
            // entries become one stack with Amount 3.
            _items = DictToList(_data.GetInventoryItems().GroupBy(x => x).ToDictionary(x => x.Key, x => x.Count()));
            AvailableTools = _data.GetInventoryTools();
            _currentTool = _data.GetCurrentTool();
            Armor = _data.GetInventoryArmors();
        }

        /// <summary>
        /// Writes the whole inventory each time. A stack at 0 writes no entries, so emptied stacks
        /// disappear on the next Load.
        /// </summary>
        private void Save()
        {
            // Resources are saved one entry per unit.
            _data.SaveInventoryData(_items.SelectMany(x => Enumerable.Repeat(x, x.Amount)).ToList(), AvailableTools, CurrentTool, Armor);
        }

        public void AddItem(CraftResource item)
        {
            var findItem = _items.FirstOrDefault(it => it.name == item.name);

            if (findItem != null)
            { 
                // A pickup adds exactly one to the existing stack whatever Amount the incoming
                // item carries; a new stack starts at one.
                findItem.Amount += 1;
                OnItemsChange.Execute(ListToDict());
            }
            else 
            {
                // The caller's object itself becomes the stack, and its Amount is overwritten.
                item.Amount = 1;
                _items.Add(item);
                OnItemsChange.Execute(ListToDict());
            }
            Save();
        }

        public void ClearInventory()
        {
            AvailableTools.Clear();
            _items.Clear();
            Armor.Clear();
            // Going through the property saves and raises OnWeaponChange with null before the
            // items event, and then the method saves once more. The lists are cleared in place, so
            // anyone holding them sees them empty.
            CurrentTool = null;
            OnItemsChange.Execute(ListToDict());
            Save();
        }

        public void ClearItems()
        {
            _items.Clear();
            OnItemsChange.Execute(ListToDict());
            Save();
        }

        public bool IsToolAvailable(Tool tool)
        {
            return AvailableTools.FirstOrDefault(item => item.name == tool.name) != null;
        }
        
        public bool IsToolAvailable(Armor tool)
        {
            return Armor.FirstOrDefault(item => item.name == tool.name) != null;
        }

        public void RemoveItem(CraftResource item)
        {
            var findItem = _items.FirstOrDefault(it => it.name == item.name);
            if (findItem != null)
            {
                // Here item.Amount is the new remaining count, not the quantity taken: a stack of
                // 5 and an item with Amount 2 leave 2. An unknown name changes nothing and raises
                // nothing.
                findItem.Amount = item.Amount;
                OnItemsChange.Execute(ListToDict());
                Save();
                return;
            }
        }

        private Dictionary<CraftResource, int> ListToDict()
        {
            var returnedDict = new Dictionary<CraftResource, int>();
            foreach (var item in _items)
            {
                returnedDict.Add(item, item.Amount);
            }

            return returnedDict;
        }

        private List<CraftResource> DictToList(Dictionary<CraftResource, int> dataset)
        {
            var returnedList = new List<CraftResource>();
            foreach (var item in dataset.Keys)
            {
                item.Amount = dataset[item];
                returnedList.Add(item);
            }

            return returnedList;
        }

        public bool TryToBuy(Tool tool)
        {
            // The price is one resource entry, wrapped so it can be looped. With 5 wood held and a
            // price of 3, the check passes and the next loop leaves 2.
            foreach (var item in new[] { tool.price })
            {
                var itemInInventory = _items.FirstOrDefault(it => it.name == item.resource.name);
                if (itemInInventory == null || itemInInventory.Amount < item.number)
                    return false;
            }

            foreach (var item in new[] { tool.price })
            {
                var itemInInventory = _items.FirstOrDefault(it => it.name == item.resource.name);
                if (itemInInventory != null)
                    itemInInventory.Amount -= item.number;
            }

            _availableTools.Add(tool);
            // Assigning through the property equips the bought tool, saves and raises
            // OnWeaponChange.
            CurrentTool = tool;
            OnItemsChange.Execute(ListToDict());

            Save();
            return true;
        }
        
        public bool CanBuy(Tool tool)
        {
            foreach (var item in new[] { tool.price })
            {
                var itemInInventory = _items.FirstOrDefault(it => it.name == item.resource.name);
                if (itemInInventory == null || itemInInventory.Amount < item.number)
                    return false;
            }

            // The price resource must be held, as checked above.
            var itemInInventory1 = _items.FirstOrDefault(x => x.name == tool.price.resource.name);

            // With 5 held and a price of 3, 5 - 3 = 2 is not below zero, so the result is true.
            if (itemInInventory1.Amount - tool.price.number < 0)
            {
                return false;
            }
            return true;
        }
        
        
        public bool TryToBuy(Armor tool)
        {
            foreach (var item in new[] { tool.price })
            {
                var itemInInventory = _items.FirstOrDefault(it => it.name == item.resource.name);
                if (itemInInventory == null || itemInInventory.Amount < item.number)
                    return false;
            }

            foreach (var item in new[] { tool.price })
            {
                var itemInInventory = _items.FirstOrDefault(it => it.name == item.resource.name);
                if (itemInInventory != null)
                    itemInInventory.Amount -= item.number;
            }

            _armor.Add(tool);
            // Armor is only added to the list. OnArmorEquip carries no payload and CurrentTool is
            // left unchanged.
            OnArmorEquip.Execute();
            OnItemsChange.Execute(ListToDict());

            Save();
            return true;
        }

        public bool TryToRemoveItem(CraftResource priceResource)
        {
            var itemInInventory1 = _items.FirstOrDefault(x => x.name == priceResource.name);

            // Unlike RemoveItem, Amount here is the quantity taken away: with 4 held, asking for 5
            // returns false and changes nothing, while asking for 4 leaves 0.
            if (itemInInventory1 == null || itemInInventory1.Amount - priceResource.Amount < 0)
            {
                return false;
            }

            itemInInventory1.Amount -= priceResource.Amount;
            OnItemsChange.Execute(ListToDict());
            
            Save();
            return true;
        }

        /// <summary>
        /// Zenject calls this after field injection, so _data is set by then. The other methods
        /// depend on the lists loaded here.
        /// </summary>
        public void Initialize()
        {
            Load();
        }
    }
}
