/*
 * An inventory cell that holds a resource stack, a tool or an armour and lets it be dragged. A
 * drag shows a floating copy that follows the pointer and announces the item through the typed
 * start command. If the inventory holds no more than one of that item, the cell's own view is
 * hidden and the cell is marked empty until it is refilled or ReturnToStart brings it back. Ending
 * the drag fires OnDragEnd before hiding the copy. A static Fill spreads a resource dictionary
 * over a row of cells.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;
using UniRx;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Configs;

namespace Game.Scripts.UI
{
    public class DraggableCell : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Drag-start commands carry the dragged item; OnDragEnd carries nothing, so listeners must
        /// remember the item from the start command.
        /// </summary>
        public ReactiveCommand<Tool> OnDragToolStart = new ReactiveCommand<Tool>();
        public ReactiveCommand<Armor> OnDragArmorStart = new ReactiveCommand<Armor>();
        public ReactiveCommand<CraftResource> OnDragResourceStart = new ReactiveCommand<CraftResource>();
        public ReactiveCommand OnDragEnd = new ReactiveCommand();
        
        [Inject] private IInventoryController _inventoryController;
        [Inject] private InventoryConfig _config;

        /// <summary>
        /// Chooses which branch of OnBeginDrag runs; any value other than Tool or Armor is handled
        /// as a resource.
        /// </summary>
        private DraggableCellType _cellType;

        [SerializeField] private DragItem dragItem;
        [SerializeField] private GameObject background;

        public int Index { get; set; }
        public bool empty => isEmpty;
        public string resName => _resource != null ? _resource.name : null;
        
        private bool isEmpty = true;
        private DragItem drag;
        private Tool tool;
        private Armor armor;
        
        [SerializeField]private CraftResource _resource;
        /// <summary>
        /// False until a Fill and during a drag, so a second drag cannot start before OnEndDrag,
        /// ReturnToStart or a Fill sets it again.
        /// </summary>
        private bool canDrag = false;

        /// <summary>
        /// The floating item is a hidden copy of the cell's own view on the canvas, so it stays
        /// shown while the cell's view is hidden.
        /// </summary>
        private void Awake()
        {
            drag = Instantiate(dragItem, transform.root);
            drag.gameObject.SetActive(false);
        }

        public void Fill(CraftResource res, int number)
        {
            canDrag = true;
            
            _cellType = DraggableCellType.Resource;
            
            isEmpty = false;
            _resource = res;
            // The cell view shows the count; the floating copy shows none.
            dragItem.Fill(res, number);
        }

        public void Fill(Tool tool)
        {
            
            canDrag = true;
            _cellType = DraggableCellType.Tool;

            isEmpty = false;
            this.tool = tool;
            dragItem.Fill(tool);
        }
        
        public void Fill(Armor armor)
        {
            
            canDrag = true;
            _cellType = DraggableCellType.Armor;

            isEmpty = false;
            this.armor = armor;
            dragItem.Fill(armor);
        }

        /// <summary>
        /// Nothing is hidden here: a type that the inventory holds always counts at least one.
        /// </summary>
        public void TryDeactivate(ToolType tool)
        {
        }

        public void TryDeactivate(ArmorType tool)
        {
        }

        public void Activate()
        {
            dragItem.Activate();
        }

        public void OnDrag(PointerEventData eventData)
        {
            // The floating copy is shown only after a drag that passed the checks in OnBeginDrag,
            // so other drags move nothing.
            if (drag.gameObject.activeSelf)
                drag.transform.position = eventData.position;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (isEmpty || !canDrag)
                return;
            
            canDrag = false;
            
            drag.gameObject.SetActive(true);
            drag.transform.position = eventData.position;
            
            if (_cellType == DraggableCellType.Tool)
            {
                // Counts tools of the same type: with two of that type the cell stays shown after
                // the drag starts; with one, its view is hidden and it becomes empty.
                int number = _inventoryController.AvailableTools.Count(x => x.toolType == tool.toolType);
                
                drag.Fill(tool);
                
                // Fired before the count check, so the tracker learns the item whether or not the
                // cell empties.
                OnDragToolStart.Execute(tool);
                
                if (number > 1)
                    return;

                dragItem.Deactivate();
                isEmpty = true;
            }
            else if (_cellType == DraggableCellType.Armor)
            {
                int number = _inventoryController.Armor.Count(x => x.armorType == armor.armorType);
                
                drag.Fill(armor);
                
                OnDragArmorStart.Execute(armor);
                
                if (number > 1)
                    return;

                dragItem.Deactivate();
                isEmpty = true;
            }
                
            else
            {
                // For resources the number is the stack size in the inventory: 5 keeps the cell
                // shown, 1 empties it.
                int number = _inventoryController.Items[_resource];
                drag.Fill(_resource);
                
                OnDragResourceStart.Execute(_resource);
                
                if (number > 1)
                    return;
                dragItem.Deactivate();
                isEmpty = true;
                
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Only a drag that showed the floating item ends here; OnDragEnd fires while it is
            // still shown, so a drop outside can bring back a cell emptied by its last item.
            if (!drag.gameObject.activeSelf)
                return;
            OnDragEnd.Execute();
            drag.gameObject.SetActive(false);
            // Restored even when the cell emptied; isEmpty still blocks the next drag until a
            // refill or ReturnToStart.
            canDrag = true;
        }

        /// <summary>
        /// Brings back a cell emptied by dragging out its last item while that item is still out.
        /// </summary>
        public void ReturnToStart()
        {
            if (!isEmpty || drag == null || !drag.gameObject.activeSelf)
                return;
            drag.gameObject.SetActive(false);
            dragItem.Activate();
            isEmpty = false;
            canDrag = true;
        }

        public void UpdateCounter()
        {
            if (!isEmpty && _cellType == DraggableCellType.Resource)
                dragItem.Fill(_resource, _inventoryController.Items.TryGetValue(_resource, out var number) ? number : 0);
        }

        public void DisableBackground(bool state)
        {
            // Inverted: true hides the background.
            background.SetActive(!state);
        }

        /// <summary>
        /// Puts the resources into the cells in order; the cells left over are cleared.
        /// </summary>
        public static void Fill(DraggableCell[] cells, Dictionary<CraftResource, int> items)
        {
            // Cells follow the dictionary's enumeration order: with 3 cells and 2 resources, cells
            // 0 and 1 are filled and cell 2 is cleared; resources beyond the last cell get no
            // cell.
            var list = items.ToList();
            for (int i = 0; i < cells.Length; i++)
            {
                if (i >= list.Count)
                {
                    cells[i].Clear();
                    continue;
                }

                // Needed because Clear deactivates the cell; the instance Fill methods do not
                // reactivate it.
                cells[i].gameObject.SetActive(true);
                cells[i].Fill(list[i].Key, list[i].Value);
            }
        }

        public void Clear()
        {
            gameObject.SetActive(false);
            canDrag = false;
            isEmpty = true;
        }
    }
}
