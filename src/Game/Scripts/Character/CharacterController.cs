/*
 * Holds a character's hit point and armour data, applies damage and healing, and announces
 * creation, damage, death and destruction through UniRx reactive commands. Start applies the
 * serialized defaults unless SetupCustomData already ran, then runs the base Start and fires
 * creation. The nested factory calls SetupCustomData right after creation. Unity runs Start later,
 * so the custom data survives. Applying data also sets movement speed and sizes the injected Unity
 * CharacterController collider. When hit points reach zero or less, death fires and the object is
 * destroyed, and OnDestroy then fires the destroy command.
 */
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Game.Scripts.Character
{
    public class CharacterController : MovingCharacter, IDamageable
    {
        public ReactiveCommand OnCharacterCreation => _onCharacterCreation;
        private readonly ReactiveCommand _onCharacterCreation = new();

        [Zenject.Inject] private UnityEngine.CharacterController _characterController;

        public ReactiveCommand OnCharacterDestroy => _onCharacterDestroy;
        private readonly ReactiveCommand _onCharacterDestroy = new();

        public ReactiveCommand OnCharacterDeath => _onCharacterDeath;
        private readonly ReactiveCommand _onCharacterDeath = new();

        public ReactiveCommand<CharacterData> OnDamage => _onDamage;
        private readonly ReactiveCommand<CharacterData> _onDamage = new();

        [FormerlySerializedAs("_characterData")] public CharacterData characterData;
        [SerializeField] private CharacterData defaultData;
        /// <summary>
        /// Set only by SetupCustomData, so that Start does not overwrite the data the factory gave.
        /// </summary>
        private bool _hasCustomData;
        
        private void Start()
        {
            if (!_hasCustomData) SetupDefaultData();
            base.Start();
            _onCharacterCreation.Execute();
        }

        public void SetupDefaultData()
        {
            speed = defaultData.speed;
            characterData = defaultData;
            _characterController.radius = defaultData.controllerRadius;
            _characterController.height = defaultData.controllerHeight;
            _characterController.center = defaultData.controllerCenter;

            characterData.UpdateHp();
            characterData.UpdateArmor();
        }

        public void SetupCustomData(CharacterData data)
        {
            // Defaults are applied first and only the data object is replaced afterwards. Speed
            // and collider size therefore always come from defaultData, even for custom data.
            SetupDefaultData();
            _hasCustomData = true;
            characterData = data;
            characterData.UpdateHp();
            characterData.UpdateArmor();
        }

        /// <summary>
        /// Hit points may go below zero: 5 HP hit for 8 leaves -3 and fires death. Unity's Destroy
        /// takes effect at the end of the frame, so OnDamage still fires with the data after death.
        /// </summary>
        public void GetDamage(float dmg, ToolType toolType, CharacterController source)
        {
            characterData.CurrentHp -= dmg;

            if (characterData.CurrentHp <= 0)
            {
                _onCharacterDeath.Execute();
                Destroy(gameObject);
            }

            _onDamage.Execute(characterData);
        }

        /// <summary>
        /// Healing is capped at the start value: 90 of 100 HP healed by 20 becomes 100. HealType
        /// values other than HP and Armor change nothing.
        /// </summary>
        public void Heal(float value, HealType healType)
        {
            switch (healType)
            {
                case HealType.HP:
                    characterData.CurrentHp += value;
                    if (characterData.CurrentHp > characterData.StartHp)
                    {
                        characterData.CurrentHp = characterData.StartHp;
                    }
                    break;
                case HealType.Armor:
                    characterData.CurrentArmor += value;
                    if (characterData.CurrentArmor > characterData.StartArmor)
                    {
                        characterData.CurrentArmor = characterData.StartArmor;
                    }
                    break;
            }
        }

        private void OnDestroy()
        {
            _onCharacterDestroy.Execute();
        }

        /// <summary>
        /// The character gives itself as the target that tool controllers use for damage.
        /// </summary>
        public IDamageable DetectionTarget => this;

        /// <summary>
        /// Makes an enemy from the prefab and gives it the passed data in place of its defaults.
        /// </summary>
        public class Factory : PlaceholderFactory<CharacterData, CharacterController>
        {
            public override CharacterController Create(CharacterData data)
            {
                var unit = base.Create(data);
                unit.SetupCustomData(data);
                return unit;
            }
        }
    }
}
