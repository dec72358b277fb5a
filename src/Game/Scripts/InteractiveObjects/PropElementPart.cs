/*
 * A damageable part that takes no damage and no healing; it only subscribes to the injected
 * element's destroy command for as long as its own GameObject lives.
 */
using Game.Scripts.Character;
using Game.Scripts.Craft;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;
using UniRx;

namespace Game.Scripts.InteractiveObjects
{
    public class PropElementPart: MonoBehaviour, IDamageable
    {
        [Inject]
        private ResourcePropsElement dmg;
        
        private void Start()
        {
            // AddTo(this) disposes the subscription when this component's GameObject is destroyed.
            dmg.OnCharacterDestroy.Subscribe(OnElementDestroyed).AddTo(this);
        }

        private void OnElementDestroyed(Unit unit)
        {
        }

        private readonly ReactiveCommand onCharacterDestroy= new ReactiveCommand();
        
        public ReactiveCommand OnCharacterDestroy => onCharacterDestroy;

        public void GetDamage(float dmg, ToolType type, Game.Scripts.Character.CharacterController source)
        {
            
        }

        public void Heal(float value, HealType healType)
        {
            
        }

        /// <summary>
        /// With no initializer or setter, this is always null.
        /// </summary>
        public IDamageable DetectionTarget { get; }
    }
}
