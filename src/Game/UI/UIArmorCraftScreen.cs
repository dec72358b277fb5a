/*
 * Lets the player make armour from an armour type and a resource. The armour slot reports a type
 * and the resource slot a resource name; each report, inventory change or craft click redraws the
 * armour cells and greys those the inventory can't pay for. A craft click buys the config armour
 * that matches both, but only when a type was set, then clears both slots. The subscriptions share
 * resName, targetArmor and isArmorSet, and they end with the component through AddTo.
 */
using System.Linq;
using Game.Configs;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI
{
    public class UIArmorCraftScreen : UIScreen
    {
        [Inject]
        private InventoryConfig _config;

        [Inject]
        private IInventoryController _inventoryController;
        
        [SerializeField]
        private DraggableCell[] resourceCells;
        /// <summary>
        /// Each entry pairs a display cell with an Armor config; UpdateInventory refills all of
        /// them and sets their greyed state again.
        /// </summary>
        [SerializeField]
        private ArmorCell[] toolCells;
        
        [SerializeField]
        public WorkbenchCell toolCell;

        [SerializeField]
        private WorkbenchCell resourceCell;
        [SerializeField]
        private Image toolIcon;
        
        [SerializeField]
        private Button craftBtn;
        
        [SerializeField]
        private ArmorController armorController;

        [SerializeField]
        private Button closeBtn;

        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// ClearFields doesn't reset this, so after a craft the old type stays, but isArmorSet
        /// blocks crafting until the slot reports a type again.
        /// </summary>
        [SerializeField]
        private ArmorType targetArmor;

        private static readonly int Change = Animator.StringToHash("Change");
        private string resName;
        private bool isArmorSet;

        private void Start()
        {
            toolCell.OnArmorAdded.Subscribe(x => { targetArmor = x; isArmorSet = true; UpdateInventory(); }).AddTo(this);
            resourceCell.OnResourcesAdded.Subscribe(x => { resName = x; UpdateInventory(); }).AddTo(this);
            _inventoryController.OnItemsChange.Subscribe(items => { DraggableCell.Fill(resourceCells, items); UpdateInventory(); }).AddTo(this);
            craftBtn.OnClickAsObservable().Subscribe(_ =>
            {
                // The piece of the slot's armour type made of the slot's resource; TryToBuy pays for it or refuses.
                // With the armour slot empty nothing is made.
                var armor = GetNeededTool(resName);
                if (armor != null && isArmorSet)
                    _inventoryController.TryToBuy(armor);
                // Both slots clear after every click, whether or not anything was bought.
                ClearFields();
                DraggableCell.Fill(resourceCells, _inventoryController.Items);
                UpdateInventory();
            }).AddTo(this);
            closeBtn.onClick.AddListener(CloseScreen);
            DraggableCell.Fill(resourceCells, _inventoryController.Items);
            UpdateInventory();
        }

        private Armor GetNeededTool(string name)
        {
            // Returns the first config armour whose type and resource name both match, or null if
            // none does.
            return System.Array.Find(_config.armors, x => x.armorType == targetArmor && x.price.resource.name == name);
        }

        private void ClearFields()
        {
            toolCell.ClearCell();
            resourceCell.ClearCell();
            resName = null;
            isArmorSet = false;
        }

        private void UpdateToolCells()
        {
            foreach (var t in toolCells)
                t.cell.Fill(t.tool);
        }

        private void UpdateInventory()
        {
            UpdateToolCells();
            DisableNotUsableCells();
        }

        /// <summary>
        /// Greys the armour whose price the inventory can't pay yet.
        /// </summary>
        private void DisableNotUsableCells()
        {
            // Adds up every inventory stack that has the price's resource name: stacks of 3 and 4
            // against a price of 6 give 7 >= 6, so true is passed.
            foreach (var t in toolCells)
                t.cell.DisableBackground(_inventoryController.Items.Where(x => x.Key.name == t.tool.price.resource.name).Sum(x => x.Value) >= t.tool.price.number);
        }
    }
}
