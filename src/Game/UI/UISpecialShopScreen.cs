/*
 * Runs the potion shop. In Start each button gets a saved entry for its potion type, shows the
 * owned count, pushes that count to the gameplay screen and starts the gameplay screen's potion
 * coroutine for that type. A click spends the configured price through TryIncrementMoney. When
 * that returns true, it raises the saved count, tells the gameplay screen the potion was used,
 * records the purchase in potions and fires OnPotionBuy.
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
    public class UISpecialShopScreen : UIScreen
    {
        public ReactiveCommand<PotionType> OnPotionBuy => _onPotionBuy;
        
        private readonly ReactiveCommand<PotionType> _onPotionBuy = new ReactiveCommand<PotionType>();
        [Inject] private IPlayerDataController _dataController;
        [Inject] private UIGamePlayScreen _gamePlayScreen;
        [Inject] private BalanceConfig balanceConfig;
        [SerializeField] private SellButton[] btns;
        [SerializeField] private Button closeBtn;
        public PotionType potionType;
        /// <summary>
        /// Gets one entry with number 1 for each successful purchase, so two buys of the same type
        /// add two entries.
        /// </summary>
        public readonly List<PlayerDataController.PotionData> potions = new List<PlayerDataController.PotionData>();
        public float scale;

        private void Start()
        {
            foreach (var btn in btns)
                FillButton(btn);

            closeBtn.OnClickAsObservable().Subscribe(OnCloseBtnOnClick).AddTo(this);
        }
        
        private void FillButton(SellButton btn)
        {
            var target = balanceConfig.PotionPrices.FirstOrDefault(x => x.PotionType == btn.potionType);
            // A potion the save doesn't list yet starts at a count of 0, so its button can buy it.
            if (_dataController.GetCurrentData().potions.Find(x => x.potionType == btn.potionType) == null)
                _dataController.UpdateData(x => x.potions.Add(new PlayerDataController.PotionData { potionType = btn.potionType }));

            if (_dataController.GetCurrentData().potions.Find(x => x.potionType == btn.potionType) == null)
            {
                btn.ChangeState(SellButtonState.None);
                btn.SetValueText("0");
                return;
            }
            else
                btn.ChangeState(SellButtonState.Available);
            btn.SetValueText(_dataController.GetCurrentData().potions.Find(x => x.potionType == btn.potionType).number.ToString());
            // The enum value cast to int is used as the index, so puotionsCount needs a slot at
            // each potion type's numeric value.
            _gamePlayScreen.puotionsCount[(int)btn.potionType].count = _dataController.GetCurrentData().potions.Find(x => x.potionType == btn.potionType).number;
            // The coroutine runs on this screen's MonoBehaviour, so it stops if this object is
            // deactivated or destroyed.
            StartCoroutine(_gamePlayScreen.potions(btn.potionType));
            
            // Start fills each button once, so each button holds a single click handler with the
            // price captured here.
            btn.btn.OnClickAsObservable().Subscribe(_ => TryToBuy(btn, target.price)).AddTo(this);
            
        }

        private void TryToBuy(SellButton resource, int cost)
        {
            if (_dataController.TryIncrementMoney(cost))
            {
                // The saved entry is updated in place through its index in the list; FillButton
                // has already added it if it was missing.
                _dataController.UpdateData(x => 
                    x.potions[x.potions.FindIndex(p => p.potionType == resource.potionType)].number += 1);
                resource.SetValueText(_dataController.GetCurrentData().potions.Find(x => x.potionType == resource.potionType).number.ToString());
                
                PotionEffect(resource.potionType);
                potions.Add(new PlayerDataController.PotionData { potionType = resource.potionType, number = 1 });
                _onPotionBuy.Execute(resource.potionType);
            }
        }
        private void PotionEffect(PotionType potion)
        {
            _gamePlayScreen.PotionUsed(potion);
        }

        private void OnCloseBtnOnClick(Unit b)
        {
            CloseScreen();
        }
    }
}
