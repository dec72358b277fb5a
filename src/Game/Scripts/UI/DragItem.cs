/*
 * Draws one inventory entry as an icon with an optional count. It has separate fills for a
 * resource stack, a tool, armour and a greyed resource. Each fill resets the view first, so no
 * tint or count carries over from the previous one.
 */
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Game.Scripts.UI
{
    public class DragItem : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI numberOfRes;
        [SerializeField] private Image icon;
        [SerializeField] private Color disableColor;

        public Image image => icon;
        public Sprite sprite => icon.sprite;
        
        /// <summary>
        /// Only the Bad state tints the icon; any other state keeps the white set by
        /// SetTransperency.
        /// </summary>
        public void Fill(CraftResource res, int number, DragStates state = DragStates.None)
        {
            SetTransperency();
            icon.sprite = res.Icon;
            numberOfRes.text = number.ToString();
            numberOfRes.enabled = true;
            icon.enabled = true;
            
            if (state == DragStates.Bad)
                icon.color = disableColor;
        }

        public void Fill(Tool tool)
        {
            SetTransperency();
            icon.sprite = tool.icon;
            numberOfRes.enabled = false;
            icon.enabled = true;
        }
        
        public void Fill(Armor armor)
        {
            SetTransperency();
            icon.sprite = armor.icon;
            numberOfRes.enabled = false;
            icon.enabled = true;
        }

        /// <summary>
        /// Used for the floating copy of a dragged resource: tinted and without a count.
        /// </summary>
        public void Fill(CraftResource res)
        {
            SetTransperency();
            icon.sprite = res.Icon;
            numberOfRes.enabled = false;
            icon.enabled = true;
            icon.color = disableColor;
            
        }

        public void SetTransperency()
        {
            numberOfRes.enabled = false;
            icon.enabled = false;
            icon.color = Color.white;
        }
        
        /// <summary>
        /// Hides without touching the colour, so a later Activate shows the same tint; Activate
        /// turns the count text on too, whatever the last fill chose.
        /// </summary>
        public void Deactivate()
        {
            numberOfRes.enabled = false;
            icon.enabled = false;
        }
        
        public void Activate()
        {
            numberOfRes.enabled = true;
            icon.enabled = true;
        }

        private void Awake()
        {
            // Turning raycasts off lets pointer events reach what lies under this view, such as
            // the drop area under a dragged copy.
            foreach (var image in GetComponentsInChildren<Image>())
            {
                image.raycastTarget = false;
            }
            
            foreach (var image in GetComponentsInChildren<TextMeshProUGUI>())
            {
                image.raycastTarget = false;
            }
        }
    }
}
