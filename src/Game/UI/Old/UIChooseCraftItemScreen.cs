using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.UI;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI.Old
{
    /// <summary>
    /// Older screen for picking a craft item inside a category.
    /// </summary>
    public class UIChooseCraftItemScreen : UIScreen
    {
        [Inject] private UIChooseCraftCategoryScreen _categoryScreen;
        [Inject] private IInventoryController _inventory;
        [SerializeField] private Button backBtn;
        [SerializeField] private InventoryCell[] toolsCells;
        [SerializeField] private Button closeAll;

        private void Start()
        {
            backBtn.OnClickAsObservable().Subscribe(_ => OnBackClick());
            // The back button and the close-all button both run OnBackClick.
            closeAll.onClick.AddListener(OnBackClick);
        }

        /// <summary>
        /// The inventory saves itself on every change, so going back changes nothing here.
        /// </summary>
        private void OnBackClick()
        {
        }

        public void Fill(Tool[] tools)
        {
        }
    }
}
