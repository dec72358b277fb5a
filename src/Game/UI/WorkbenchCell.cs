/*
 * A drop slot that shows a tool, armor piece or resource in its DragItem and renames that item
 * after what it holds. It then announces the choice through one of three ReactiveCommands that
 * screens subscribe to. ClearCell only hides the item. BadResult tints the item orange and shakes
 * its scale, restoring white when the tween completes.
 */
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
    public class WorkbenchCell : MonoBehaviour
    {
        /// <summary>
        /// Execute pushes the value to every current subscriber. UIToolCraftScreen listens to the
        /// tool and resource commands.
        /// </summary>
        public ReactiveCommand<ToolType> OnToolAdded { get; } = new ReactiveCommand<ToolType>();
        public ReactiveCommand<ArmorType> OnArmorAdded { get; } = new ReactiveCommand<ArmorType>();
        public ReactiveCommand<string> OnResourcesAdded { get; } = new ReactiveCommand<string>();
        [SerializeField] public DraggableCellType cellType;
        [SerializeField] private DragItem drag;
        /// <summary>
        /// This field is the displayed item that every SetItem overload fills and renames.
        /// </summary>
        public DragItem item;

        public void SetItem(DragItem item, Tool tool)
        {
            SetItem(tool);
            OnToolAdded.Execute(tool.toolType);
        }

        public void SetItem(Tool tool, bool isTemp = false)
        {
            item.Fill(tool);
            // The item takes the dropped thing's name: the screen reads the slot's choice from it.
            item.name = tool.name;
            OnToolAdded.Execute(tool.toolType);
        }

        public void SetItem(DragItem item, Armor tool)
        {
            SetItem(tool);
            OnArmorAdded.Execute(tool.armorType);
        }

        public void SetItem(Armor tool, bool isTemp = false)
        {
            this.item.Fill(tool);
            this.item.name = tool.name;
            OnArmorAdded.Execute(tool.armorType);
        }


        /// <summary>
        /// Inside this method this.item refers to the field.
        /// </summary>
        public void SetItem(DragItem item, CraftResource res)
        {
            this.item.Fill(res);
            this.item.name = res.name;
            OnResourcesAdded.Execute(res.name);
            // Reactivates the item, so a slot hidden by ClearCell shows again. The other overloads
            // do not reactivate it.
            this.item.gameObject.SetActive(true);
        }

        public void SetItem(CraftResource tool, bool isTemp = false)
        {
            item.Fill(tool);
            item.name = tool.name;
            OnResourcesAdded.Execute(tool.name);
        }


        public void ClearCell()
        {
            // Only deactivates the item. Its name stays, so name-based checks still see the last
            // choice.
            item.gameObject.SetActive(false);
        }

        public void BadResult(ToolTuple price)
        {
            // The RGB (1, 0.7, 0.3) tint stays on until the shake finishes.
            item.image.color = new Color(1f, .7f, 0.3f);
            // The scale shakes for one second with strength 0.2 on each axis, and OnComplete
            // resets the color to white.
            item.transform
                .DOShakeScale(1f, Vector3.one * 0.2f)
                .OnComplete((() => item.image.color = Color.white));
        }

        public void GoodResult(ToolTuple price)
        {
        }
    }
}
