using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using UnityEngine.Serialization;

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
        
        private void Start()
        {
            SetupDefaultData();
            _onCharacterCreation.Execute();
        }

        /// <summary>
        /// Resets speed, stats and collider size from defaultData. The data is copied so changes to
        /// health never touch the shared defaults.
        /// </summary>
        public void SetupDefaultData()
        {
            _speed = defaultData.speed;
            characterData = defaultData.Copy();
            _characterController.radius = defaultData.controllerRadius;
            _characterController.height = defaultData.controllerHeight;
            _characterController.center = defaultData.controllerCenter;

            characterData.UpdateHp();
            characterData.UpdateArmor();
        }

        /// <summary>
        /// The defaults run first so speed and collider size are set, then the passed data replaces
        /// the copy and is used as given.
        /// </summary>
        public void SetupCustomData(CharacterData data)
        {
            SetupDefaultData();
            characterData = data;
            characterData.UpdateHp();
            characterData.UpdateArmor();
        }

        /// <summary>
        /// Health can go below zero. At zero or less the death event fires and the object is
        /// destroyed, but OnDamage still fires afterwards in the same call.
        /// </summary>
        public void GetDamage(float dmg, ToolType toolType, CharacterController source)
        {
            characterData.health -= dmg;

            if (characterData.health <= 0)
            {
                _onCharacterDeath.Execute();
                Destroy(gameObject);
            }

            _onDamage.Execute(characterData);
        }

        /// <summary>
        /// Each heal type is clamped to its own maximum. A heal type not listed here does nothing.
        /// </summary>
        public void Heal(float value, HealType healType)
        {
            switch (healType)
            {
                case HealType.Hp:
                    characterData.health += value;
                    if (characterData.health > characterData.MaxHealth)
                    {
                        characterData.health = characterData.MaxHealth;
                    }
                    break;
                case HealType.Armor:
                    characterData.armor += value;
                    if (characterData.armor > characterData.MaxArmor)
                    {
                        characterData.armor = characterData.MaxArmor;
                    }
                    break;
            }
        }

        /// <summary>
        /// Fires on every destruction, including the destroy after death, so listeners get death
        /// first and then destroy.
        /// </summary>
        private void OnDestroy()
        {
            _onCharacterDestroy.Execute();
        }

        public IDamageable DetectionTarget => this;
    }
}
