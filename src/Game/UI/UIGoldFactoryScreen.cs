using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.InteractiveObjects;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI
{
    public class UIGoldFactoryScreen : UIScreen
    {
        /// <summary>
        /// Both come from Zenject; without a binding for either interface, injection of this screen
        /// fails.
        /// </summary>
        [Inject]
        private IPlayerDataController _dataController;

        [Inject]
        private IInventoryController _inventory;

        [SerializeField]
        private BuyButton[] btns;
        
        [SerializeField]
        private Button closeBtn;

        private void Start()
        {
        }

        private void FillButton(BuyButton btn)
        {
        }

        private void TryToSell(CraftResource resource, int cost)
        {
        }
    }
}
