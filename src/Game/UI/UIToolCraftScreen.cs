/*
 * A crafting screen where a tool and a resource are dropped into two workbench cells. Start
 * numbers the resource cells and subscribes to the cells' added events, the inventory's change
 * stream and the craft button, then fills the cells and refreshes. Every event path ends in
 * UpdateInventory, which unlocks tool cells and sets resource cell backgrounds from the chosen
 * tool and resource. Both choices are read from the names of the workbench cells' items. A craft
 * click hides the resource slot, resets the cells and refills them from the inventory.
 */
using System.Collections.Generic;
using Game.Configs;
using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI
{
    public class UIToolCraftScreen : UIScreen
    {
        [Inject] private InventoryConfig _config;
        [Inject] private IInventoryController _inventoryController;
        [SerializeField] public DraggableCell[] resourceCells;
        [SerializeField] public ToolCell[] toolCells;
        [SerializeField] public WorkbenchCell toolCell;
        [SerializeField] public WorkbenchCell resourceCell;
        [SerializeField] private Image toolIcon;
        [SerializeField] public Button craftBtn;
        [SerializeField] private ToolController _toolController;
        public Button closeBtn;
        [SerializeField] private Animator _animator;
        private static readonly int Change = Animator.StringToHash("change");
        private ToolType targetTool;
        private string resName;

        private void Start()
        {
            // Each resource cell gets its array position, so the third cell gets Index 2.
            for (int i = 0; i < resourceCells.Length; i++)
            {
                resourceCells[i].Index = i;
            }


            resourceCell.OnResourcesAdded.Subscribe(OnResourceAdded);
            toolCell.OnToolAdded.Subscribe(OnToolAdded);
            _inventoryController.OnItemsChange.Subscribe(OnToolCountChanged);
            craftBtn.OnClickAsObservable().Subscribe(OnCraftClick);
            closeBtn.onClick.AddListener(CloseScreen);
            // Filling comes before UpdateInventory so that the lock and background state is
            // computed over filled cells.
            FillCells();
            UpdateInventory();
        }

        /// <summary>
        /// Puts each owned tool into its cell and the inventory's resources into the resource cells
        /// in order; the cells left over are cleared.
        /// </summary>
        private void FillCells()
        {
            foreach (var t in toolCells)
            {
                // Empty slots and tools the inventory lacks are skipped, so those cells keep
                // whatever they already showed.
                if (!t.empty && _inventoryController.IsToolAvailable(t.tool))
                    t.cell.Fill(t.tool);
            }

            DraggableCell.Fill(resourceCells, _inventoryController.Items);
        }

        private void OnResourceAdded(string res)
        {
            resName = res;
            UpdateInventory();
        }

        private void OnToolAdded(ToolType tool)
        {
            targetTool = tool;
            UpdateInventory();
        }

        /// <summary>
        /// The counts argument is not read. Everything is refilled from the controller and then
        /// refreshed.
        /// </summary>
        private void OnToolCountChanged(Dictionary<CraftResource, int> counts)
        {
            FillCells();
            UpdateInventory();
        }

        private void OnCraftClick(Unit unit)
        {
            // The workbench resource slot is hidden and the cells are reset before refilling, so
            // refilled cells start from the reset state.
            ClearFields();
            FillCells();
        }

        private Tool GetNeededTool(string b)
        {
            // Returns the first tool config whose name equals b, or null when no config matches.
            return System.Array.Find(_config.tools, x => x.name == b);
        }

        private void ClearFields()
        {
            resourceCell.ClearCell();
            ClearCells();
        }

        /// <summary>
        /// A tool cell is unlocked only for an owned tool.
        /// </summary>
        private void UpdateToolCells()
        {
            // The chosen tool is the item's name, falling back to its sprite's name. A name
            // containing "Cell" counts as no tool chosen.
            string s = toolCell.item?.name ?? toolCell?.item?.sprite?.name;
            bool isToolSelected = s != null && !s.Contains("Cell");
            if (isToolSelected)
            {
                string r = resourceCell.item?.name ?? resourceCell?.item?.sprite?.name;
                // The resource slot counts as empty when no name is found or the name contains
                // "Tool".
                bool isResourceNull = r == null || r.Contains("Tool");
                foreach (var t in toolCells)
                {
                    // Empty tool slots are always unlocked, whatever is chosen.
                    if (t.empty)
                    {
                        t.lockObj.SetActive(false);
                        continue;
                    }

                    // Each filled cell is locked first and unlocked only if it passes the checks
                    // below.
                    t.lockObj.SetActive(true);
                    var tool = _inventoryController.IsToolAvailable(t.tool) ? t.tool : null;
                    // When the tool is not owned the cell stays locked.
                    if (tool == null)
                    {
                        continue;
                    }


                    // An owned tool is unlocked when no resource is chosen or when its price
                    // resource matches the chosen one. For example, with resource X chosen, only
                    // owned tools priced in X unlock.
                    if (isResourceNull || tool.price.resource.name == r)
                    {
                        t.lockObj.SetActive(false);
                    }
                }
            }
            else
            {
                // With no tool chosen, every non-empty tool cell is unlocked, owned or not.
                foreach (var t in toolCells)
                {
                    if (t.empty)
                    {
                        continue;
                    }

                    t.lockObj.SetActive(false);
                }
            }
        }

        private void UpdateInventory()
        {
            UpdateToolCells();
            DisableNotUsableCells();
            // Only the first resource cell's counter is refreshed here.
            resourceCells[0]?.UpdateCounter();
        }

        private void DisableNotUsableCells()
        {
            // Uses the same selection tests as UpdateToolCells, so both methods agree on whether a
            // tool is chosen.
            string s = toolCell?.item?.name ?? toolCell?.item?.sprite?.name;
            if (s != null && !s.Contains("Cell"))
            {
                string r = resourceCell?.item?.name ?? resourceCell?.item?.sprite?.name;
                bool isResourceNull = r == null || r.Contains("Tool");
                foreach (var t in resourceCells)
                {
                    // Empty cells only get their background set from being empty.
                    if (t.empty)
                    {
                        // Empty cells always receive true.
                        t.DisableBackground(t.empty);
                        continue;
                    }

                    // The flag is true when no resource is chosen, or when this cell's resName
                    // equals the price resource of the chosen tool's config, found by the tool
                    // name s.
                    t.DisableBackground(isResourceNull || GetNeededTool(s).price.resource.name == t.resName);
                }
            }
            else
            {
                foreach (var t in resourceCells)
                {
                    if (t.empty)
                    {
                        continue;
                    }

                    // With no tool chosen, every non-empty resource cell receives false.
                    t.DisableBackground(false);
                }
            }
        }

        private void ClearCells()
        {
            foreach (var t in toolCells)
            {
                t.Enable();
            }

            foreach (var r in resourceCells)
            {
                // Every resource cell receives true, empty or not.
                r.DisableBackground(true);
            }
        }
    }
}
