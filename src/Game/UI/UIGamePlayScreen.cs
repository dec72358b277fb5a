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

        private float timeLimit;
        /// <summary>
        /// Exposes the command itself, so callers can Execute it as well as subscribe.
        /// </summary>
        public ReactiveCommand OnTimerEnd => _onTimerEnd;

        private void Start()
        {
        }

        private void StartGameplayView()
        {
        }

        public void AddBar(CharacterController characterController, bool isEnemy = false)
        {
        }

        private void UpdateBar(CharacterData data, CharacterInfoBar bar)
        {
        }

        public void ResetBar()
        {
        }

        public void HideBar()
        {
        }

        private void Update()
        {
        }
    }
}
