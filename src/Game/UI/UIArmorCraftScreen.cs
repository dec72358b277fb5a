using Game.Configs;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI
{
    public class UIArmorCraftScreen : UIScreen
    {
        /// <summary>
        /// Zenject fills both fields; a missing binding for either makes injection of this screen
        /// fail.
        /// </summary>
        [Inject]
        private InventoryConfig _config;

        [Inject]
        private IInventoryController _inventoryController;
        
        /// <summary>
        /// The cell arrays are filled and sized in the Inspector, not in code.
        /// </summary>
        [SerializeField]
        private DraggableCell[] resourceCells;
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

        [SerializeField]
        private ArmorType targetArmor;

        /// <summary>
        /// Hashed once and shared by every instance; the string must match the Animator parameter
        /// name exactly.
        /// </summary>
        private static readonly int Change = Animator.StringToHash("Change");
        private string resName;

        private void Start()
        {
        }

        private Armor GetNeededTool(string name)
        {
            return null;
        }

        private void ClearFields()
        {
        }

        private void UpdateToolCells()
        {
        }

        private void UpdateInventory()
        {
        }

        private void DisableNotUsableCells()
        {
        }
    }
}
