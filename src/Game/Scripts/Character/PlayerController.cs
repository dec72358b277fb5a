using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using DG.Tweening;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.Levels.Base.Model;
using Game.Scripts.Save;
using Game.Scripts.StorageSystem;
using Game.UI;
using UnityEngine;
using WordsCompilerGame.Infrastructure;
using Zenject;
using UniRx;
using Random = UnityEngine.Random;

namespace Game.Scripts.Character
{
    /// <summary>
    /// Wires the player at start: armour visuals, inventory upgrades, enabling mining only while a
    /// tool is held, potion buttons, and moving shop purchases into the on-screen potion counts.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        private Vector3 startPos;
        
        [Inject] private LevelEvents _levelEvents;
        
        [Inject] private Joystick _joystick;
        [Inject] private CharacterController character;
        [Inject] private ToolController _toolController;

        [Inject] private IInventoryController _inventoryController;
        [Inject] private UnityEngine.CharacterController moving;
        [Inject] private UISpecialShopScreen _potionShop;
        [Inject] private UIGamePlayScreen _gamePlayScreen;

        [Inject] private DamageDetector _detector;
        [SerializeField] private MiningController _miningController;
        [SerializeField] private ArmorController _armorController;
        [SerializeField] private CharacterData data;

        void Start()
        {
            // This is set before anything else so the shared detector knows it serves the player.
            _detector.IsPlayer = true;
            UpdateArmor();
            _inventoryController.LoadCurrentUpgrade();
            _levelEvents.OnLevelSetted.Subscribe(_ => UpdateInventory());

            // Mining and the detector switch off together when the tool becomes null and back on
            // when one is set, so Update never reads CurrentTool.Value as null.
            _toolController.CurrentTool
                .Where(x => x == null)
                .Subscribe(_ =>
                {
                    _miningController.enabled = false;
                    _detector.enabled = false;
                });

            _toolController.CurrentTool
                .Where(x => x != null)
                .Subscribe(_ =>
                {
                    _miningController.enabled = true;
                    _detector.enabled = true;
                });
            
            // Saved data is loaded only after the tool subscriptions exist, so a tool restored by
            // loading also toggles mining.
            data.LoadData(_miningController);
            
            _gamePlayScreen.UseDefaultHealPotion.Subscribe(_ =>
                {
                    UpdatePotion(PotionType.Heal);
                });
            
            _gamePlayScreen.UseDefaultStaminaPotion.Subscribe(_ =>
            {
                UpdatePotion(PotionType.Stamina);
            });
            
            _gamePlayScreen.UseThirdSelectPotion.Subscribe(_ =>
            {
                UpdatePotion(PotionType.ThirdSelect);
            });
            
            _gamePlayScreen.UseSelectChest.Subscribe(_ =>
            {
                UpdatePotion(PotionType.Chest);
            });
            
            _gamePlayScreen.UseDamageMiningPotion.Subscribe(_ =>
            {
                UpdatePotion(PotionType.DamageMiningRes);
            });
            
            _potionShop.OnUpdateCount.Subscribe(_ =>
            {
                var potions = _potionShop.potions;

                // DamageMiningRes is excluded when choosing the three shop slots below.
                List<PotionType> types = new List<PotionType>()
                {
                    PotionType.DamageMiningRes
                };
                
                // This branch runs when no shop entry has any type other than DamageMiningRes. It
                // then flushes every listed potion into the screen counts and clears the slots.
                if (!Enum.GetValues(typeof(PotionType)).Cast<PotionType>().Any(x => potions.Any(t => t.Type == x && !types.Any(c => c == x))))
                {
                    Debug.Log("!@");
                    foreach (var value in potions)
                    {
                        Debug.Log("BuyPotion " + (int)value.Type);
                        _gamePlayScreen.puotionsCount[(int)value.Type].count += value.Count;

                        var pot = _gamePlayScreen.puotionsCount[(int) value.Type];
                        // Counts above 99 display as "99+", but the stored count keeps growing.
                        pot.text.text = pot.count > 99 ? "99+" : pot.count.ToString();
                        
                        value.Count = 0;

                        _potionShop.firstPotion = PotionType.None;
                        _potionShop.secondPotion = PotionType.None;
                        _potionShop.thirdPotion = PotionType.None;
                        
                        // Executing OnUpdateCount inside its own handler runs this subscription
                        // again, once per potion in the loop.
                        _potionShop.OnUpdateCount.Execute();
                    }

                    return;
                }

                // Types are ordered by enum value. The first three found fill the first, second
                // and third slots, so this path needs at least three matching types.
                List<PotionType> potionTypes = Enum.GetValues(typeof(PotionType)).Cast<PotionType>()
                    .Where(x => potions.Any(t => t.Type == x && !types.Any(c => c == x))).ToList();

                Debug.Log("First " + (int)potionTypes[0]);
                
                _gamePlayScreen.puotionsCount[(int) potionTypes[0]].count += potions.First(x => x.Type == potionTypes[0]).Count;
                
                var firstPot = _gamePlayScreen.puotionsCount[(int) potionTypes[0]];
                firstPot.text.text = firstPot.count > 99 ? "99+" : firstPot.count.ToString();;

                potions.First(x => x.Type == potionTypes[0]).Count = 0;

                _potionShop.firstPotion = PotionType.None;

                Debug.Log("Second " + (int)potionTypes[1]);
                
                _gamePlayScreen.puotionsCount[(int) potionTypes[1]].count += potions.First(x => x.Type == potionTypes[1]).Count;
                
                var secondPot = _gamePlayScreen.puotionsCount[(int) potionTypes[1]];
                secondPot.text.text = secondPot.count > 99 ? "99+" : secondPot.count.ToString();

                potions.First(x => x.Type == potionTypes[1]).Count = 0;

                _potionShop.secondPotion = PotionType.None;

                Debug.Log("Third " + (int)potionTypes[2]);
                
                _gamePlayScreen.puotionsCount[(int) potionTypes[2]].count += potions.First(x => x.Type == potionTypes[2]).Count;
                
                var thirdPot = _gamePlayScreen.puotionsCount[(int) potionTypes[2]];
                thirdPot.text.text = thirdPot.count > 99 ? "99+" : thirdPot.count.ToString();

                potions.First(x => x.Type == potionTypes[2]).Count = 0;
                
                _potionShop.thirdPotion = PotionType.None;

                // This re-fires the handler after all three slots are cleared, re-entering the
                // same logic.
                _potionShop.OnUpdateCount.Execute();
            });
        }
        
        /// <summary>
        /// Hides variants 3 to 5 of each armour slot, then shows the equipped one. 3 + n - 3 equals
        /// n, so both branches index by the equipped value.
        /// </summary>
        private void UpdateArmor()
        {
            var data = _inventoryController.data;
            
            _armorController.hatObject[3].SetActive(false);
            _armorController.hatObject[4].SetActive(false);
            _armorController.hatObject[5].SetActive(false);
            
            _armorController.bodyObject[3].SetActive(false);
            _armorController.bodyObject[4].SetActive(false);
            _armorController.bodyObject[5].SetActive(false);
            
            _armorController.leftHandObject[3].SetActive(false);
            _armorController.leftHandObject[4].SetActive(false);
            _armorController.leftHandObject[5].SetActive(false);
            
            _armorController.bootsObject[3].SetActive(false);
            _armorController.bootsObject[4].SetActive(false);
            _armorController.bootsObject[5].SetActive(false);
            
            _armorController.rightHandObject[3].SetActive(false);
            _armorController.rightHandObject[4].SetActive(false);
            _armorController.rightHandObject[5].SetActive(false);
            
            if(data.armorHatEquipped > 2)
                _armorController.hatObject[3 + data.armorHatEquipped - 3].SetActive(true);
            else
                _armorController.hatObject[data.armorHatEquipped].SetActive(true);
            
            if(data.armorBootsEquipped > 2)
                _armorController.bootsObject[3 + data.armorBootsEquipped - 3].SetActive(true);
            else
                _armorController.bootsObject[data.armorBootsEquipped].SetActive(true);
            
            if(data.armorBodyEquipped > 2)
                _armorController.bodyObject[3 + data.armorBodyEquipped - 3].SetActive(true);
            else
                _armorController.bodyObject[data.armorBodyEquipped].SetActive(true);
            
            if(data.armorLeftHandEquipped > 2)
                _armorController.leftHandObject[3 + data.armorLeftHandEquipped - 3].SetActive(true);
            else
                _armorController.leftHandObject[data.armorLeftHandEquipped].SetActive(true);
            
            if(data.armorRightHandEquipped > 2)
                _armorController.rightHandObject[3 + data.armorRightHandEquipped - 3].SetActive(true);
            else
                _armorController.rightHandObject[data.armorRightHandEquipped].SetActive(true);
        }
        
        void Update()
        {
        }

        /// <summary>
        /// Rebuilds the per-resource lists from the inventory. Each dequeue consumes an entry, so j
        /// &lt; inv.Count shrinks as the loop runs, and only the first resource row reads entries.
        /// </summary>
        private void UpdateInventory()
        {
            var inv = new Queue<MineInformation>(_inventoryController.Inventory);
            
            for (int i = 0; i < _gamePlayScreen.resourcesCount.Length; i++)
            {
                _gamePlayScreen.resourcesCount[i].count = new List<int>();

                for (int j = 0; j < inv.Count; j++)
                    _gamePlayScreen.resourcesCount[i].count.Add(inv.Dequeue().CurrentResourcesCount[_gamePlayScreen.resourcesCount[i].count.Count]);
            }
        }

        /// <summary>
        /// Starts the screen's potion coroutine and passes a count of 1 to the mining bonus for
        /// every potion type.
        /// </summary>
        private void UpdatePotion(PotionType potion)
        {
            StartCoroutine(_gamePlayScreen.potions(potion));
            _miningController.Potion(potion, 1.0f);
        }
    }
}
