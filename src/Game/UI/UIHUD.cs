/*
 * Keeps the in-game HUD in step with player data and inventory. On every money change it animates
 * the coin counter and sets the indicator text, it shows per-resource counts in the inventory
 * cells, and it enables the inventory button while some configured tool is available. Start wires
 * the subscriptions, mostly tied to this object's lifetime with AddTo, and fills the cells and
 * button state once so they are right before any change arrives. Clicking the enabled button opens
 * the injected tool craft screen.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;
using UniRx.Triggers;

namespace Game.UI
{
    public class UIHUD : UIScreen
    {
        [Inject] private IPlayerDataController _data;
        [Inject] private UIToolCraftScreen _toolCraftScreen;
        [Inject] private IInventoryController _inventoryController;
        [Inject] private InventoryConfig _config;
        [SerializeField] private TextMeshProUGUI cointText;
        [SerializeField] public Button inventoryBtn;
        [SerializeField] private GameObject indicator;
        [SerializeField] private TextMeshProUGUI indicatorValue;
        [SerializeField] private InventoryCell[] cells;
        [SerializeField] public Animator interfaceAni;
        public string craftsIdle = "CraftsIdle";
        
        /// <summary>
        /// Last value written to the coin text. The tween reads it as its starting point, so it
        /// must match what is on screen.
        /// </summary>
        private int _moneyValue = 0;
        private Tween coinViewTween;

        private void Start()
        {
            inventoryBtn.OnClickAsObservable().Subscribe(OnInventoryBtnClick).AddTo(this);
            // Sets the button's starting interactable state. After this, OnWeaponChange recomputes
            // it.
            InventorySizeHandler();
            _data.Observe(d => d.money).Subscribe(money =>
            {
                IncrementMoneyView();
                UpdateIndicator();
            }).AddTo(this);

            _inventoryController.OnItemsChange.Subscribe(FillInventoryCells);
            FillInventoryCells(_inventoryController.Items);
            _inventoryController.OnWeaponChange.Subscribe(OnToolCraft).AddTo(this);

            // Shrinks the button to 90% while it is pressed and restores full size on release, as
            // press feedback.
            inventoryBtn.OnPointerDownAsObservable().Subscribe(_ =>
            {
                inventoryBtn.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }).AddTo(this);
            inventoryBtn.OnPointerUpAsObservable().Subscribe(_ =>
            {
                inventoryBtn.transform.localScale = new Vector3(1, 1, 1);
            }).AddTo(this);
        }

        /// <summary>
        /// Each cell shows its resource's count from the dictionary, or 0 when the resource has no
        /// key, so a cell never keeps its previous number.
        /// </summary>
        private void FillInventoryCells(Dictionary<CraftResource, int> items)
        {
            foreach (var _cell in cells)
            {
                if(items.ContainsKey(_cell.Resource))
                    _cell.SetValue(items[_cell.Resource]);
                else
                    _cell.SetValue(0);
            }
        }
        
        private void UpdateIndicator()
        {
            indicatorValue.text = _data.Money.ToString();
        }

        private void IncrementMoneyView()
        {
            // This kills tweens on the indicator's RectTransform, but the money tween is not bound
            // to that target, so the earlier coin tween is killed on its own.
            indicatorValue.rectTransform.DOKill();
            coinViewTween?.Kill();
            // Example: a tween from 0 toward 100 has shown 60 when money becomes 150. The new
            // tween starts at 60, because the getter reads _moneyValue, and counts up to 150 in
            // 0.1 seconds.
            var endValue = _data.Money;

            coinViewTween = DOTween.To(
                () => _moneyValue,
                _v =>
                {
                    _moneyValue = _v;
                    cointText.text = _moneyValue.ToString();
                },
                endValue, 0.1f);
        }

        private void OnInventoryBtnClick(UniRx.Unit b)
        {
            _toolCraftScreen.OpenScreen();
        }

        private void OnInventoryUpdate(Dictionary<CraftResource, int> inventory)
        {
            InventorySizeHandler();
        }

        private void OnToolCraft(Tool t)
        {
            InventorySizeHandler();
        }

        /// <summary>
        /// Enables the button at the first configured tool that is available and stops looking. If
        /// none is, including when the config lists no tools, the button is disabled.
        /// </summary>
        private void InventorySizeHandler()
        {
            foreach (var t in _config.tools)
            {
                if (_inventoryController.IsToolAvailable(t))
                {
                    inventoryBtn.interactable = true;
                    return;
                }

            }

            inventoryBtn.interactable = false;
        }

        private void OnInventoryClose(UniRx.Unit b)
        {
        }
        
        private void SetLevelBar(float _v)
        {
        }
    }
}
