/*
 * Runs the helper shop. Each button shows how many helpers of its resource the player owns against
 * the number of price tiers in the balance config, and sells the next tier while any remain. Every
 * change to the player's helper list clears and refills all buttons, then forwards the list
 * through OnHelpersInformationUpdate. A purchase calls TryIncrementMoney with the tier price; when
 * that returns true, the resource name is appended to the saved helper list.
 */
using System.Collections.Generic;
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
    public class UIHelpersShopScreen : UIScreen
    {
        public ReactiveCommand<List<string>> OnHelpersInformationUpdate = new ReactiveCommand<List<string>>();
        public ReactiveCommand<CraftResource> OnHelperBuy => _onHelperBuy;

        private readonly ReactiveCommand<CraftResource> _onHelperBuy = new ReactiveCommand<CraftResource>();
        [Inject] private IPlayerDataController _dataController;
        [Inject] private BalanceConfig balanceConfig;
        [Inject] private WordsCompilerGame.Infrastructure.LevelEvents _levelEvents;
        [SerializeField] private HelperSellButton[] btns;
        [SerializeField] private Button closeBtn;
        private List<string> data;

        private void Start()
        {
            // This subscription runs first because it fills data, which FillButton reads for each
            // button on every update.
            _dataController.Observe(data => data.helpers).Subscribe(x => OnHelpersUpdate(x)).AddTo(this);

            closeBtn.OnClickAsObservable().Subscribe(OnCloseBtnOnClick).AddTo(this);
        }

        /// <summary>
        /// Resets every button to None and removes its click listeners. The refill then gives one
        /// handler to each button that is still available, and none to buttons at their limit.
        /// </summary>
        private void ClearBtns()
        {
            foreach (var btn in btns)
                btn.ChangeState(SellButtonState.None);
            foreach (var btn in btns)
                btn.btn.onClick.RemoveAllListeners();
        }

        private void FillButton(HelperSellButton btn)
        {
            var target = balanceConfig.helpersPrices.FirstOrDefault(x => x.resource == btn.resource);

            // index counts owned helpers whose name matches this button's resource, and it is also
            // the tier to sell next. Example: with three prices and two owned, index is 2 and the
            // next buy costs coins[2]. With three owned, the button turns Full and shows 3 of 3.
            var index = 0;
            foreach (var item in data.Where(item => item == btn.resource.name))
                index++;

            if (index >= target.coins.Length)
            {
                btn.ChangeState(SellButtonState.Full);
                btn.SetValueText(_dataController.GetCurrentData().helpers
                    .Where(item => item == btn.resource.name).Count().ToString(),
                    target.coins.Length.ToString());
                return;
            }

            btn.ChangeState(SellButtonState.Available);
            btn.SetValueText(_dataController.GetCurrentData().helpers
                .Where(item => item == btn.resource.name).Count().ToString(),
                target.coins.Length.ToString());
            // ClearBtns removed the button's listeners before this refill, so it holds one handler.
            btn.btn.OnClickAsObservable().Subscribe(_ => TryToBuy(btn, target.coins[index])).AddTo(this);
        }

        private void TryToBuy(HelperSellButton resource, int cost)
        {
            if (_dataController.TryIncrementMoney(cost))
            {
                var stringResource = resource.resource.name;
                _dataController.UpdateData(x => x.helpers.Add(stringResource));
            }
        }

        private void OnHelpersUpdate(List<string> b)
        {
            data = b;
            ClearBtns();
            foreach (var btn in btns)
                FillButton(btn);
            // Listeners get the new list only after every button has been refilled.
            OnHelpersInformationUpdate.Execute(b);
        }

        private void OnCloseBtnOnClick(Unit b)
        {
            CloseScreen();
        }

        private void OnBuildingSelected(Game.Scripts.InteractiveObjects.Building buildingType)
        {
        }
    }
}
