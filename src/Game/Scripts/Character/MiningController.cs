using System;
using Game.Scripts.Craft;
using Game.Scripts.Save;
using Game.Scripts.StorageSystem;
using Game.UI;
using GoodCat.Fsm;
using UnityEngine;
using UniRx;
using Zenject;

namespace Game.Scripts.Character
{
    using States.MiningStates;
    using InteractiveObjects;

    /// <summary>
    /// Drives the mining swing: while the damage detector reports a target, it sets the animation
    /// speed from the equipped tool and fires the attack trigger every frame.
    /// </summary>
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
            var inv = InventoryController.Instance;
            
            if(_damageDetector.CurrentDmgObj != null)
            {
                currentDmgObj = _damageDetector.CurrentDmgObj;
                // swingBonus grows with hits already landed on the target, times the equipped
                // tool's upgradeValue[3]. With upgradeValue[3] = 0.5 and 3 hits, the bonus is 1.5.
                var swingBonus = currentDmgObj.currentHits * inv.data.toolItemForInventory[(int)inv.data.toolEquipped].upgradeValue[3];
                // The bonus is only added while it does not exceed one upgradeValue[3]. With a
                // positive upgradeValue[3] that means zero or one hit; after that the speed falls
                // back to tool speed plus upgradeValue[3].
                if(swingBonus <= inv.data.toolItemForInventory[(int)inv.data.toolEquipped].upgradeValue[3])
                    _animationController.Speed = _toolController.CurrentTool.Value.MiningSpeed + inv.data.toolItemForInventory[(int)inv.data.toolEquipped].upgradeValue[3] + swingBonus;
                else
                    _animationController.Speed = _toolController.CurrentTool.Value.MiningSpeed + inv.data.toolItemForInventory[(int)inv.data.toolEquipped].upgradeValue[3];
                // Exit is cleared before Attack is set, so a pending Exit cannot cut off the swing
                // that is starting.
                _animationController.ResetTrigger("Exit");
                _animationController.SetTrigger("Attack");
            }
        }

        /// <summary>
        /// Builds a two-state machine that starts in idle. Idle moves to mining when a movement
        /// command exists, and mining goes back to idle once the detector loses its target.
        /// </summary>
        private void SetupFSM()
        {
            bool IsMoving()
            {
                // The check is whether the OnMovement command is null or empty, not whether the
                // character is actually moving this frame.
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

            _miningFSM = new FSM(_idleMiningState);
        }

        /// <summary>
        /// Stores the mining damage bonus from a potion. For DamageMiningRes on a tool whose
        /// upgrade index has reached its cap, count is replaced so the bonus fills the gap between
        /// the cap and damagePotionValue.
        /// </summary>
        public void Potion(PotionType potionType, float count)
        {
            var inv = InventoryController.Instance;
            
            if (potionType == PotionType.DamageMiningRes)
            {
                // Tools 0 to 3 cap at upgrade index 5, and tools 4 to 15 at 10. For example, tool
                // 6 at index 10 with damagePotionValue 3 gives count 7. Any other tool index
                // leaves count as passed in.
                switch ((int)inv.data.toolEquipped)
                {
                    case 0:
                        if (inv.data.pickaxeCurrentUpgradeIndex[0] >= 5)
                            count = 5 - inv.data.damagePotionValue;
                        break;
                    case 1:
                        if (inv.data.pickaxeCurrentUpgradeIndex[1] >= 5)
                            count = 5 - inv.data.damagePotionValue;
                        break;
                    case 2:
                        if (inv.data.pickaxeCurrentUpgradeIndex[2] >= 5)
                            count = 5 - inv.data.damagePotionValue;
                        break;
                    case 3:
                        if (inv.data.pickaxeCurrentUpgradeIndex[3] >= 5)
                            count = 5 - inv.data.damagePotionValue;
                        break;
                    case 4:
                        if (inv.data.pickaxeCurrentUpgradeIndex[4] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 5:
                        if (inv.data.pickaxeCurrentUpgradeIndex[5] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 6:
                        if (inv.data.pickaxeCurrentUpgradeIndex[6] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 7:
                        if (inv.data.pickaxeCurrentUpgradeIndex[7] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 8:
                        if (inv.data.pickaxeCurrentUpgradeIndex[8] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 9:
                        if (inv.data.pickaxeCurrentUpgradeIndex[9] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 10:
                        if (inv.data.pickaxeCurrentUpgradeIndex[10] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 11:
                        if (inv.data.pickaxeCurrentUpgradeIndex[11] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 12:
                        if (inv.data.pickaxeCurrentUpgradeIndex[12] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 13:
                        if (inv.data.pickaxeCurrentUpgradeIndex[13] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 14:
                        if (inv.data.pickaxeCurrentUpgradeIndex[14] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                    case 15:
                        if (inv.data.pickaxeCurrentUpgradeIndex[15] >= 10)
                            count = 10 - inv.data.damagePotionValue;
                        break;
                }
            }

            // This runs for every potion type, so non-mining potions also overwrite
            // damageMiningBonus with their count.
            inv.data.damageMiningBonus = count;
        }
    }
}
