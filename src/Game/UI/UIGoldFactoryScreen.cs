using Game.Configs;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.InteractiveObjects;
using UniRx;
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

        [Inject]
        private BalanceConfig _config;

        [SerializeField]
        private BuyButton[] btns;
        
        [SerializeField]
        private Button closeBtn;

        private void Start()
        {
            foreach (var btn in btns)
                FillButton(btn);

            closeBtn.onClick.AddListener(CloseScreen);
        }

        /// <summary>
        /// Each button trades the balance's number of its resource for the balance's coins.
        /// </summary>
        private void FillButton(BuyButton btn)
        {
            btn.SetValueText(_config.GoldFactoryPrice.numberOfResource.ToString(), _config.GoldFactoryPrice.numberOfCoins.ToString());
            btn.btn.OnClickAsObservable().Subscribe(_ => TryToSell(btn.Resource, _config.GoldFactoryPrice.numberOfCoins)).AddTo(this);
        }

        private void TryToSell(CraftResource resource, int cost)
        {
            // The inventory takes a stack's Amount, so the price goes as a stack of the resource's name.
            var price = ScriptableObject.CreateInstance<CraftResource>();
            price.name = resource.name;
            price.Amount = _config.GoldFactoryPrice.numberOfResource;
            if (_inventory.TryToRemoveItem(price))
                _dataController.IncrementMoney(cost);
        }
    }
}
