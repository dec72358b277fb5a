using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;
using UniRx;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Configs;

namespace Game.Scripts.UI
{
    /// <summary>
    /// Inventory cell holding one tool, armour or resource that can be dragged out as a floating
    /// item.
    /// </summary>
    public class DraggableCell : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public ReactiveCommand<Tool> OnDragToolStart;
        public ReactiveCommand<Armor> OnDragArmorStart; 
        public ReactiveCommand<CraftResource> OnDragResourceStart;
        public ReactiveCommand OnDragEnd;
        
        [Inject] private IInventoryController _inventoryController;
        [Inject] private InventoryConfig _config;

        private DraggableCellType _cellType;

        [SerializeField] private DragItem dragItem;
        
        private bool isEmpty = true;
        private DragItem drag;
        private Tool tool;
        private Armor armor;
        
        [SerializeField]private CraftResource _resource;
        private bool canDrag = false;

        public void Fill(CraftResource res, int number)
        {
            canDrag = true;
            
            _cellType = DraggableCellType.ResourceCell;
            
            isEmpty = false;
            _resource = res;
            dragItem.Fill(res, number);
        }

        public void Fill(Tool tool)
        {
            
            canDrag = true;
            _cellType = DraggableCellType.ToolCell;

            isEmpty = false;
            this.tool = tool;
            dragItem.Fill(tool);
        }
        
        public void Fill(Armor armor)
        {
            
            canDrag = true;
            _cellType = DraggableCellType.ArmorCell;

            isEmpty = false;
            this.armor = armor;
            dragItem.Fill(armor);
        }

        /// <summary>
        /// The count is checked only when the type has an entry, so a missing entry leaves the item
        /// visible.
        /// </summary>
        public void TryDeactivate(ToolType tool)
        {
            if (_inventoryController.ObjectsDict.TryGetValue(tool,out var _))
                if (_inventoryController.ObjectsDict[tool] < 1 && _cellType == DraggableCellType.ToolCell)
                    dragItem.Deactivate();
        }

        public void TryDeactivate(ArmorType tool)
        {
            if (_inventoryController.ObjectsDict.TryGetValue(tool,out var _))
                if (_inventoryController.ObjectsDict[tool] < 1 && _cellType == DraggableCellType.ArmorCell)
                    dragItem.Deactivate();
        }

        public void Activate()
        {
            dragItem.Activate();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!isEmpty)
                drag.transform.position = eventData.position;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // canDrag blocks a second drag from starting before this one ends.
            if (isEmpty || !canDrag)
                return;
            
            canDrag = false;
            
            drag.gameObject.SetActive(true);
            drag.transform.position = eventData.position;
            
            // Each kind publishes its item through its own command so listeners receive a typed
            // value.
            if (_cellType == DraggableCellType.ToolCell)
            {
                int number = _inventoryController.ObjectsDict[tool.ToolType];
                
                drag.Fill(tool);
                
                OnDragToolStart.Execute(tool);
                
                // With more than one in stock the cell stays; the last one hides the cell and
                // marks it empty.
                if (number > 1)
                    return;

                gameObject.SetActive(false);
                isEmpty = true;
            }
            else if (_cellType == DraggableCellType.ArmorCell)
            {
                int number = _inventoryController.ObjectsDict[armor.ArmorType];
                
                drag.Fill(armor);
                
                OnDragArmorStart.Execute(armor);
                
                if (number > 1)
                    return;

                gameObject.SetActive(false);
                isEmpty = true;
            }
                
            else
            {
                // Resources are looked up by the resource object itself, unlike tools and armour,
                // which use their type.
                int number = _inventoryController.ObjectsDict[_resource];
                drag.Fill(_resource);
                
                OnDragResourceStart.Execute(_resource);
                
                if (number > 1)
                    return;
                gameObject.SetActive(false);
                isEmpty = true;
                
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // A cell emptied by its last item skips this, so the floating item stays shown and
            // OnDragEnd does not fire from here.
            if (isEmpty)
                return;
            drag.gameObject.SetActive(false);
            canDrag = true;
            OnDragEnd.Execute();
        }

        /// <summary>
        /// Leaves the stored item in place; a later Fill overwrites it.
        /// </summary>
        public void Clear()
        {
            gameObject.SetActive(false);
            canDrag = false;
            isEmpty = true;
        }
    }
}
