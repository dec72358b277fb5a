/*
 * A UIScreen for choosing a craft category. It holds serialized tool and armor category arrays, a
 * cell prefab and a close button, and Start routes the close button's clicks to OnCloseClick. The
 * item-choice screen is supplied through Zenject injection.
 */
using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.UI;
using UniRx;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Zenject;

namespace Game.UI.Old
{
    public class UIChooseCraftCategoryScreen : UIScreen
    {
        [Inject] private UIChooseCraftItemScreen _itemScreen;

        [SerializeField] private Button closeButton;
        /// <summary>
        /// FormerlySerializedAs lets Unity load values saved under the field name "categoriesArray"
        /// into this field.
        /// </summary>
        [SerializeField, FormerlySerializedAs("categoriesArray")] private ToolCategories[] toolsCategories;
        [SerializeField] private ArmorCategories[] armorCategories;
        [SerializeField] private InventoryCell cellPrefab;
        private void Start()
        {
            // Each click emits a UniRx Unit, which is passed straight to OnCloseClick.
            closeButton.OnClickAsObservable().Subscribe(OnCloseClick);
        }


        private void FillCategories()
        {
        }

        private void Fill(Tool[] tools, InventoryCell[] cells)
        {
        }

        private void Fill(Armor[] tools, InventoryCell[] cells)
        {
        }

        public RectTransform GetFirstToolBtn(int index)
        {
            return null;
        }

        private void OnCloseClick(Unit unit)
        {
        }
    }
}
