/*
 * Acts as a drop area for dragged inventory cells: it remembers which tool, resource or armour a
 * cell of each group started dragging. When that drag ends, it fills the matching workbench slot
 * if the pointer is over this area. Otherwise it asks every cell of that group to return its item.
 * Pointer enter and exit keep the over flag current. Each cell sends its drag-start event before
 * its drag-end, so the stored item is set by the time a drop is handled.
 */
using System;
using UnityEngine;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using UnityEngine.EventSystems;
using UniRx;
using Zenject;

namespace Game.Scripts.UI
{
    public class CraftPointTracker : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private DraggableCell[] resCells;
        [SerializeField] private DraggableCell[] toolCells;
        [SerializeField] private DraggableCell[] armorCells;
        [SerializeField] private WorkbenchCell toolCell;
        [SerializeField] private WorkbenchCell resCell;
        [SerializeField] private WorkbenchCell armorCell;

        /// <summary>
        /// Set at drag start and read at drag end; they keep the last dragged value afterwards.
        /// </summary>
        [SerializeField] private Tool currentTool;
        [SerializeField] private CraftResource currentResource;
        [SerializeField] private Armor currentArmor;

        /// <summary>
        /// Depends on this object receiving pointer raycasts while an item is dragged over it; the
        /// floating item turns its own raycast targets off.
        /// </summary>
        private bool isOver = false;
        
        private void Start()
        {
            foreach (var cell in toolCells)
            {
                cell.OnDragToolStart.Subscribe(OnBeginDragTool).AddTo(this);
                // Each cell's drag-end goes to the group handler, so one cell finishing a drag
                // makes all cells of its group run ReturnToStart.
                cell.OnDragEnd.Subscribe(WhenToolDragEnd).AddTo(this);
            }
            
            foreach (var cell in resCells)
            {
                cell.OnDragResourceStart.Subscribe(OnBeginDragRes).AddTo(this);
                cell.OnDragEnd.Subscribe(WhenResDragEnd).AddTo(this);
            }

            foreach (var cell in armorCells)
            {
                cell.OnDragArmorStart.Subscribe(OnBeginDragArmor).AddTo(this);
                cell.OnDragEnd.Subscribe(WhenArmorDragEnd).AddTo(this);
            }
        }


        public void OnPointerEnter(PointerEventData eventData)
        {
            isOver = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isOver = false;
        }

        private void OnBeginDragTool(Tool tool)
        {
            currentTool = tool;
        }
        
        private void OnBeginDragArmor(Armor armor)
        {
            currentArmor = armor;
        }

        private void WhenToolDragEnd(Unit b)
        {
            // ReturnToStart acts only on a cell that was emptied and still shows its floating
            // item, so the other cells of the group ignore the call.
            if (!isOver)
                foreach (var cell in toolCells)
                {
                    cell.ReturnToStart();
                }
            // A drop over this area puts the dragged item into its slot and shows it, as a craft hides it.
            else
            {
                toolCell.SetItem(currentTool);
                toolCell.item.gameObject.SetActive(true);
            }
        }

        private void WhenArmorDragEnd(Unit b)
        {
            if (!isOver)
                foreach (var cell in armorCells)
                {
                    cell.ReturnToStart();
                }
            else
            {
                armorCell.SetItem(currentArmor);
                armorCell.item.gameObject.SetActive(true);
            }
        }

        private void WhenResDragEnd(Unit b)
        {
            if (!isOver)
                foreach (var cell in resCells)
                {
                    cell.ReturnToStart();
                }
            // The drop overload also shows the slot's item again after a craft has hidden it.
            else
                resCell.SetItem(null, currentResource);
        }

        private void OnBeginDragRes(CraftResource res)
        {
            currentResource = res;
        }
    }
}
