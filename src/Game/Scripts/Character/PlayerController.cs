/*
 * Wires the player into the game. It marks the damage detector as the player's and dresses the
 * armor, refreshing it on inventory events. It enables mining and the detector only while a tool
 * is held and forwards the joystick to the character's movement every frame. Three gameplay-screen
 * buttons map to potion types, and shop purchases are added into the screen's potion counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using DG.Tweening;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using UnityEngine;
using WordsCompilerGame.Infrastructure;
using Zenject;
using UniRx;
using Random = UnityEngine.Random;

namespace Game.Scripts.Character
{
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
            _detector.IsPlayer = true;
            // Runs once before the subscription, so the saved armor is shown at start.
            UpdateArmor();
            _gamePlayScreen.AddBar(character);
            // A bought piece is worn and shown at once.
            _inventoryController.OnArmorEquip.Subscribe(_ => UpdateArmor()).AddTo(this);

            // This filter and the next together switch mining and the detector off for a null tool
            // and on for any tool.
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
            
            // Called after both tool subscriptions exist, so the inventory's tool passes through
            // them.
            _toolController.SetTool(_inventoryController.CurrentTool);
            // A chosen or bought tool is held at once.
            _inventoryController.OnWeaponChange.Subscribe(tool => _toolController.SetTool(tool)).AddTo(this);
            
            _gamePlayScreen.UseDefaultStaminaPotion.Subscribe(_ =>
            {
                UpdatePotion(PotionType.Speed);
            });
            
            _gamePlayScreen.UseThirdSelectPotion.Subscribe(_ =>
            {
                UpdatePotion(PotionType.Attack);
            });
            
            _gamePlayScreen.UseDamageMiningPotion.Subscribe(_ =>
            {
                UpdatePotion(PotionType.Mining);
            });
            
            _potionShop.OnPotionBuy.Subscribe(_ =>
            {
                var potions = _potionShop.potions;

                // Every bought potion is flushed into the screen counts and the list is emptied.
                if (potions.Count > 0)
                {
                    Debug.Log("!@");
                    foreach (var value in potions)
                    {
                        Debug.Log("BuyPotion " + (int)value.potionType);
                        // The potion type's integer value indexes the screen counts; for example,
                        // a count of 5 plus 3 bought gives 8.
                        _gamePlayScreen.puotionsCount[(int)value.potionType].count += value.number;

                        var pot = _gamePlayScreen.puotionsCount[(int) value.potionType];
                        // Only the label is capped: a count of 120 shows "99+" while the stored
                        // count stays 120.
                        pot.text.text = pot.count > 99 ? "99+" : pot.count.ToString();
                    }

                    potions.Clear();
                }
            });
        }
        
        /// <summary>
        /// Equips the saved armor, hides entries 3 to 5 of each of the five part arrays, then shows
        /// the one entry for each part that matches its equipped value.
        /// </summary>
        private void UpdateArmor()
        {
            _armorController.EquipAll(_inventoryController.Armor);
            var data = _armorController;
            
            // Only entries 3 to 5 are hidden here; entries 0 to 2 are left as they are.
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
            // Sent every frame, including a zero direction, which is what stops the stored
            // movement.
            character.OnMovement.Execute(_joystick.Direction);
        }

        /// <summary>
        /// Starts the screen's coroutine for the potion and passes 1.0 to the mining controller,
        /// which stores it only for a mining potion.
        /// </summary>
        private void UpdatePotion(PotionType potion)
        {
            StartCoroutine(_gamePlayScreen.potions(potion));
            _miningController.Potion(potion, 1.0f);
        }
    }
}
