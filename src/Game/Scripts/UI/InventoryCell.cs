/*
 * Drives one inventory grid cell in two modes. The resource Fill shows a craft resource's icon and
 * count and pulses the new-element marker. The Tool and Armor Fill overloads reset the cell and
 * show the item icon, with a done mark if the inventory reports the item available. They clear the
 * cell again when the given screen-close command fires or the inventory changes. Clear leaves the
 * GameObject inactive and neither item Fill reactivates it; SetDoneStatus activates it only for an
 * available item.
 */
using DG.Tweening;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.Scripts.UI
{
    public class InventoryCell : MonoBehaviour
    {
        [Inject] private UIToolCraftScreen _toolCraftScreen;
        [Inject] private IInventoryController _inventoryController;
        [SerializeField] private TextMeshProUGUI numberOfItems;
        [SerializeField] private Image icon;
        [SerializeField] private Button btn;
        [SerializeField] private GameObject newElements;
        [SerializeField] private GameObject isDone;

        private bool lastState;
        /// <summary>
        /// Clear on this composite disposes the subscriptions but, unlike Dispose, keeps it usable
        /// for the next fill.
        /// </summary>
        private readonly CompositeDisposable _fillSubscriptions = new CompositeDisposable();

        public CraftResource Resource;

        [SerializeField] private Image resIcon;
        [SerializeField] private TextMeshProUGUI resNum;

        public void Clear()
        {
            resIcon.gameObject.SetActive(false);
            resNum.gameObject.SetActive(false);
            isDone.SetActive(false);
            icon.gameObject.SetActive(false);
            gameObject.SetActive(false);
            btn.onClick.RemoveAllListeners();
            _fillSubscriptions.Clear();
            if (newElements != null)
            {
                newElements.SetActive(false);
            }
        }

        public void SetValue(int number)
        {
            // Updates only the resource count text; the icon and visibility are left as they are.
            resNum.text = number.ToString();
        }

        public void ClearForResourceCell()
        {
            // Hides just the marker, leaving the resource icon and count shown.
            newElements.SetActive(false);
        }

        public void Fill(CraftResource item, int number)
        {
            // Kills any earlier tween on the marker so repeated fills do not stack pulses.
            newElements.transform.DOKill();
            // Scales to 0.8 and back each second forever (-1 loops); SetUpdate(true) runs it on
            // unscaled time, so it keeps pulsing while timeScale is 0.
            newElements.transform.DOScale(new Vector3(.8f, .8f, .8f), 1f).SetLoops(-1, LoopType.Yoyo)
                .SetUpdate(true);

            newElements.SetActive(true);
            resIcon.sprite = item.Icon;
            resNum.text = number.ToString();
            resIcon.gameObject.SetActive(true);
            resNum.gameObject.SetActive(true);
        }

        /// <summary>
        /// Clear runs first so listeners from an earlier fill are removed; each fill still adds new
        /// subscriptions to onScreenClose and the inventory update stream, which the next Clear
        /// disposes.
        /// </summary>
        public void Fill(Tool tool, ReactiveCommand onScreenClose)
        {
            Clear();

            icon.gameObject.SetActive(true);
            icon.sprite = tool.icon;
            // Availability is read once here; the click handler uses this snapshot.
            lastState = _inventoryController.IsToolAvailable(tool);
            isDone.gameObject.SetActive(lastState);
            // A click hides the marker and opens the tool craft screen only if the item was not
            // yet available.
            btn.onClick.AddListener(() =>
            {
                newElements.SetActive(false);
                if (lastState)
                    return;
                _toolCraftScreen.OpenScreen();
            });

            onScreenClose.Subscribe(OnScreenClosed).AddTo(_fillSubscriptions);
            _inventoryController.OnItemsChange.Subscribe(_ => ClearOnInventoryUpdated()).AddTo(_fillSubscriptions);
        }

        public void Fill(Armor tool, ReactiveCommand onScreenClose)
        {
            Clear();

            icon.gameObject.SetActive(true);
            icon.sprite = tool.icon;
            lastState = _inventoryController.IsToolAvailable(tool);
            isDone.gameObject.SetActive(lastState);
            btn.onClick.AddListener(() =>
            {
                newElements.SetActive(false);
                if (lastState)
                    return;
                // Armor cells open the tool craft screen too, the same as tool cells.
                _toolCraftScreen.OpenScreen();
            });
            onScreenClose.Subscribe(OnScreenClosed).AddTo(_fillSubscriptions);
            _inventoryController.OnItemsChange.Subscribe(_ => ClearOnInventoryUpdated()).AddTo(_fillSubscriptions);
        }

        public void SetDoneStatus(Tool tool)
        {
            // Never hides anything: an unavailable item leaves the cell as it was.
            if (_inventoryController.IsToolAvailable(tool))
            {
                gameObject.SetActive(true);
                isDone.gameObject.SetActive(true);
            }
        }

        public void SetDoneStatus(Armor tool)
        {
            if (_inventoryController.IsToolAvailable(tool))
            {
                gameObject.SetActive(true);
                isDone.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Drops the Unit payload and clears the cell, which also disposes this subscription.
        /// </summary>
        private void OnScreenClosed(Unit b)
        {
            ClearOnScreenClosed();
        }

        private void ClearOnScreenClosed()
        {
            Clear();
        }

        private void OnInventoryUpdated(Unit b)
        {
            ClearOnInventoryUpdated();
        }

        private void ClearOnInventoryUpdated()
        {
            Clear();
        }
    }
}
