/*
 * Drives the character's mining. Each frame it ticks a two-state machine. While the damage
 * detector reports a target, it also sets the animator speed and hit damage from the current tool
 * and fires the attack trigger. The machine starts idle, moves to mining when IsMoving holds, and
 * returns to idle when the detector loses its target. Potion sets a bonus that is added only to
 * hits on resource props.
 */
using System;
using Game.Scripts.Craft;
using Game.UI;
using GoodCat.Fsm;
using UnityEngine;
using UniRx;
using Zenject;

namespace Game.Scripts.Character
{
    using States.MiningStates;
    using InteractiveObjects;

    public class MiningController : MonoBehaviour
    {
        [Inject] private ToolController _toolController;
        [Inject] private CharacterAnimationController _animationController;
        [Inject] private CharacterController _characterController;
        [Inject] private DamageDetector _damageDetector;
        [Inject] private WeaponPathController _weaponPathController;
        
        private FSM _miningFSM;
        private IdleMiningState _idleMiningState;
        private MiningState _miningState;
        
        [SerializeField] private bool isMining = false;

        private IDisposable subscription;
        private IDamageable currentDmgObj;
        private PotionType currentPotion;
        private float counter = 0;

        void Start()
        {
            SetupFSM();
        }

        void Update()
        {
            // The FSM built in Start is ticked first. Unity runs Start before the first Update, so
            // _miningFSM is set by then.
            _miningFSM.OnUpdate();
            if(_damageDetector.CurrentDmgObj != null)
            {
                currentDmgObj = _damageDetector.CurrentDmgObj;
                _animationController.SetAnimatorSpeed(_toolController.CurrentTool.Value.MiningSpeed);
                // Example: a tool with damage 10 hitting a resource prop with a bonus of 1 gives
                // 11; any other target gets 10.
                _damageDetector.damage = _toolController.CurrentTool.Value.damage + (currentDmgObj is ResourcePropsElement ? MiningBonus : 0);
                // Clears any pending Exit trigger, so only Attack is left set for the animator.
                _animationController.ResetTrigger("Exit");
                _animationController.SetTrigger("Attack");
            }
        }

        private void SetupFSM()
        {
            bool IsMoving()
            {
                return !_characterController.OnMovement.IsNullOrEmpty;
            }

            bool HasNoTarget()
            {
                return _damageDetector.CurrentDmgObj == null;
            }

            _idleMiningState = new IdleMiningState(_animationController, _toolController);
            _miningState = new MiningState(_animationController, _toolController);

            _idleMiningState.AddTransition(IsMoving, _miningState);
            _miningState.AddTransition(HasNoTarget, _idleMiningState);

            // The machine begins in the idle mining state.
            _miningFSM = new FSM(_idleMiningState);
        }

        /// <summary>
        /// Stores the mining damage bonus from a potion, added to the damage of hits on resource
        /// props; only a mining potion sets it.
        /// </summary>
        public void Potion(PotionType potionType, float count)
        {
            if (potionType == PotionType.Mining)
                MiningBonus = count;
        }

        /// <summary>
        /// Stays 0 until a mining potion is used; nothing in this class lowers it again.
        /// </summary>
        public float MiningBonus { get; private set; }
    }
}
