/*
 * Runs the market where the player sells resources. Each button shows the held count of its
 * resource and, while that count is above zero, sells on click for the coin value in the balance
 * config's shop prices. Buttons are filled in Start and again each time the screen finishes
 * opening.
 */
using System.Linq;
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
    public class UIMarketScreen : UIScreen
    {
        [Inject] private IPlayerDataController _dataController;
        [Inject] private IInventoryController _inventory;
        [Inject] private BalanceConfig _config;
        [SerializeField] private BuyButton[] btns;
        [SerializeField] private Button closeBtn;

        private void Start()
        {
            foreach (var btn in btns)
                FillButton(btn);
            OnScreenOpen.Subscribe(_ => { foreach (var btn in btns) FillButton(btn); }).AddTo(this);

            closeBtn.onClick.AddListener(CloseScreen);
        }

        private void FillButton(BuyButton btn)
        {
            var target = _config.shopPrices.FirstOrDefault(x => x.resourceType == btn.Resource);
            // Clearing first keeps repeated fills from stacking click handlers. A resource with no
            // stock is left without any handler.
            btn.btn.onClick.RemoveAllListeners();


            if (!_inventory.Items.ContainsKey(btn.Resource) || _inventory.Items[btn.Resource] == 0)
            {
                btn.ChangeState(BuyButtonState.Empty);
                btn.SetValueText("0", "0");
                return;
            }
            else
                btn.ChangeState(BuyButtonState.Available);
            btn.SetValueText(_inventory.Items[btn.Resource].ToString(), "0");
            // The count passed as number is read at click time, and the payout is that count times
            // numberOfCoins.
            btn.btn.OnClickAsObservable().Subscribe(_ => TryToSell(btn.Resource, target.numberOfCoins, _inventory.Items[btn.Resource])).AddTo(this);
            
        }

        private void TryToSell(CraftResource resource, int cost)
        {
            TryToSell(resource, cost, 1);
        }

        private void TryToSell(CraftResource resource, int cost, int number)
        {
            _inventory.TryToRemoveItem(resource);
            _dataController.IncrementMoney(number * cost);
        }
    }
}
