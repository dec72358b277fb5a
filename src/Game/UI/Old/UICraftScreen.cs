/*
 * A craft detail screen that holds the views for a tool's icon and name and for its required
 * resource's icon and count, plus the current tool and armor. Start wires a close button and a
 * single craft button. The craft button carries two listeners, so one click runs both the tool and
 * the armor craft handlers. The inventory, level events and both choose screens arrive through
 * Zenject injection.
 */
using Game.Configs;
using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using WordsCompilerGame.Infrastructure;

namespace Game.UI.Old
{
    public class UICraftScreen : UIScreen
    {
        [Inject] private LevelEvents _levelEvents;
        [Inject] private IInventoryController _inventory;
        [Inject] private UIChooseCraftCategoryScreen _categoryScreen;
        [Inject] private UIChooseCraftItemScreen _itemScreen;
        [SerializeField] private Button closeBtn;
        [SerializeField] private Image toolIcon;
        [SerializeField] private TextMeshProUGUI toolName;
        [SerializeField] private Image resourceForToolIcon;
        [SerializeField] private TextMeshProUGUI resourceForToolNumber;
        /// <summary>
        /// The field is public as well as serialized, so other code can reach the craft button
        /// directly.
        /// </summary>
        [SerializeField] public Button craftBtn;
        /// <summary>
        /// Serialized, so a tool and an armor piece can be assigned in the inspector.
        /// </summary>
        [SerializeField] private Tool currentTool;
        [SerializeField] private Armor currentArmor;
        [SerializeField] private Button closeAll;

        private void Start()
        {
            closeBtn.onClick.AddListener(OnCloseClick);
            craftBtn.onClick.AddListener(OnCraftToolClick);
            // This listener is added after the tool listener. On each click UnityEvent runs
            // OnCraftToolClick first and OnCraftArmorClick second.
            craftBtn.onClick.AddListener(OnCraftArmorClick);
        }

        public void Fill(Tool tool)
        {
        }

        public void Fill(Armor tool)
        {
        }

        private void OnCraftArmorClick()
        {
        }

        private void OnCraftToolClick()
        {
           
        }

        private void UpdateTool()
        {
        }

        private void UpdateArmor()
        {
        }

        private void HideOpenToolView(bool state)
        {
        }

        private void OnCloseClick()
        {
        }
    }
}
