using System.Collections;
using Cinemachine;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using WordsCompilerGame.Infrastructure;
using Zenject;
using CharacterController = Game.Scripts.Character.CharacterController;

namespace Game.UI
{
    public class UIGamePlayScreen : UIScreen
    {
        /// <summary>
        /// Readonly, so subscriptions taken through OnTimerEnd stay bound to this one command.
        /// </summary>
        private readonly ReactiveCommand _onTimerEnd = new ReactiveCommand();

        /// <summary>
        /// Injected by Zenject; each of these three needs a binding or injection fails.
        /// </summary>
        [Inject]
        private LevelEvents _levelEvents;

        [Inject]
        private ToolPanel _toolPanel;

        [Inject]
        private IInventoryController _inventoryController;

        [SerializeField]
        private CharacterInfoBar barPrefab;

        [SerializeField]
        private Transform barRoot;

        [SerializeField]
        private Slider timer;

        [SerializeField]
        private float timeLimit;
        /// <summary>
        /// Exposes the command itself, so callers can Execute it as well as subscribe.
        /// </summary>
        public ReactiveCommand OnTimerEnd => _onTimerEnd;

        public ReactiveCommand UseDefaultStaminaPotion { get; } = new ReactiveCommand();
        public ReactiveCommand UseThirdSelectPotion { get; } = new ReactiveCommand();
        public ReactiveCommand UseDamageMiningPotion { get; } = new ReactiveCommand();

        /// <summary>
        /// Indexed by PotionType.
        /// </summary>
        public PotionCount[] puotionsCount;

        private void Start()
        {
            // Each level that becomes ready starts the view again; a new tool rebuilds the tool panel.
            _levelEvents.SceneReady.Subscribe(_ => StartGameplayView()).AddTo(this);
            _inventoryController.OnWeaponChange.Subscribe(_ => _toolPanel.UpdateToolButtons()).AddTo(this);
        }

        private void StartGameplayView()
        {
            OpenScreen();
            _toolPanel.UpdateToolButtons();
            timer.maxValue = timeLimit;
            timer.value = timeLimit;
        }

        /// <summary>
        /// Makes a bar that follows the character and shows its health and armour after each hit;
        /// an enemy's bar has no armour group.
        /// </summary>
        public void AddBar(CharacterController characterController, bool isEnemy = false)
        {
            var bar = Instantiate(barPrefab, barRoot);
            bar.target = characterController.transform;
            if (isEnemy)
                bar.SetEnemyView();
            UpdateBar(characterController.characterData, bar);
            characterController.OnDamage.Subscribe(data => UpdateBar(data, bar)).AddTo(bar);
        }

        private void UpdateBar(CharacterData data, CharacterInfoBar bar)
        {
            bar.hp.maxValue = data.StartHp;
            bar.hp.value = data.CurrentHp;
            bar.armor.maxValue = data.StartArmor;
            bar.armor.value = data.CurrentArmor;
        }

        public void ResetBar()
        {
        }

        public void HideBar()
        {
        }

        private void Update()
        {
            // The timer runs down from timeLimit once the view starts and signals once at zero;
            // a zero limit means no timer.
            if (timer.value <= 0)
                return;
            timer.value -= Time.deltaTime;
            if (timer.value <= 0)
                _onTimerEnd.Execute();
        }

        public void PotionUsed(PotionType potion)
        {
            if (potion == PotionType.Speed)
                UseDefaultStaminaPotion.Execute();
            else if (potion == PotionType.Mining)
                UseDamageMiningPotion.Execute();
            else if (potion == PotionType.Attack)
                UseThirdSelectPotion.Execute();
        }

        /// <summary>
        /// Shows the count of the potion type.
        /// </summary>
        public IEnumerator potions(PotionType potion)
        {
            var pot = puotionsCount[(int)potion];
            pot.text.text = pot.count > 99 ? "99+" : pot.count.ToString();
            yield break;
        }
    }
}
