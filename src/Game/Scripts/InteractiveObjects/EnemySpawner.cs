/*
 * Spawn creates enemies through the injected factory, places each one and gives it a health bar on
 * the gameplay screen. It subscribes to each enemy's destroy, damage and death streams in one
 * disposable group per unit. Death reports to LevelEvents.OnNPCDestroy for non-bosses and always
 * to OnEnemyDead. Destroy events are reported through OnEnemiesDestroy. Damage drives the global
 * shader values _Time1 and _Position, so the flash reaches every material that reads those
 * globals, not only the hit enemy.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.Infrastructure;
using Game.UI;
using UniRx;
using UnityEngine;
using WordsCompilerGame.Infrastructure;
using Zenject;
using Object = UnityEngine.Object;

namespace Game.Scripts.InteractiveObjects
{
    /// <summary>
    /// Creates enemies at random points inside a collider's bounds and wires damage flash, the
    /// death report and delayed destruction.
    /// </summary>
    public class EnemySpawner : IEnemySpawner
    {
        /// <summary>
        /// Fired once for every enemy death, boss or not; exposed as OnEnemyDead.
        /// </summary>
        private readonly ReactiveCommand _onEnemyDead = new ReactiveCommand();

        [Inject] private LevelEvents _levelEvents;
        [Inject] private UIGamePlayScreen _gamePlayScreen;
        
        public ReactiveCommand OnEnemyDead => _onEnemyDead;

        [SerializeField] private int numberOfEnemies;

        private int currentNumber;
        public readonly ReactiveCommand OnEnemiesDestroy;

        private readonly List<Character.CharacterController> _enemyControllers;
        private readonly CompositeDisposable disposable;
        private readonly Character.CharacterController.Factory _enemyFactory;

        /// <summary>
        /// Zenject passes the factory through this constructor; the [Inject] fields are filled
        /// separately by field injection.
        /// </summary>
        public EnemySpawner(Character.CharacterController.Factory enemyFactory)
        {
            _enemyFactory = enemyFactory;
            OnEnemiesDestroy = new ReactiveCommand();
        }

        /// <summary>
        /// Picks x and z uniformly inside the collider's world-space bounds and puts the point at a
        /// fixed height of 1.46, whatever the bounds' y range.
        /// </summary>
        Vector3 RandomPointInBox(Collider bounds)
        {
            return new Vector3(
                UnityEngine.Random.Range(bounds.bounds.min.x, bounds.bounds.max.x),
                1.46f,
                UnityEngine.Random.Range(bounds.bounds.min.z, bounds.bounds.max.z)
            );
        }

        /// <summary>
        /// Spawns number enemies from data; a number of 0 or less spawns nothing.
        /// </summary>
        public void Spawn(Collider bounds, int number, CharacterData data)
        {
            for (int i = 0; i < number; i++)
            {
                Character.CharacterController unit = _enemyFactory.Create(data);
                unit.transform.position = RandomPointInBox(bounds);
                _gamePlayScreen.AddBar(unit, true);
                
                // Holds this unit's three subscriptions so the death handler can drop them all at
                // once.
                var listeners = new CompositeDisposable();
                unit.OnCharacterDestroy.AsObservable().Subscribe(_ => RemoveUnit(unit)).AddTo(listeners);
                unit.OnDamage.AsObservable().Subscribe(_ =>
                {
                    // Order per hit: _Time1 is reset to 0 and _Position is set to the unit, then
                    // _Time1 tweens from 50 to three times the unit's x scale in 0.1s. After a
                    // 0.2s delay a second tween runs from 50 to 0; for scale 1 that is 50 to 3,
                    // then 50 to 0.
                    Shader.SetGlobalFloat("_Time1", 0);
                    Shader.SetGlobalVector("_Position", unit.transform.position);
                    DOTween.To(() => 50.0f, delegate (float x) { Shader.SetGlobalFloat("_Time1", x); }, unit.transform.localScale.x * 3, 0.1f);
                    DOTween.To(() => 50.0f, delegate (float x) { Shader.SetGlobalFloat("_Time1", x); }, 0, 0.1f).SetDelay(0.2f);
                }).AddTo(listeners);
                unit.OnCharacterDeath.AsObservable().Subscribe(x =>
                {
                    // Only non-boss deaths raise OnNPCDestroy, which is what makes CoinSpawner
                    // drop coins and credit money.
                    if (!data.isBoss)
                    {
                        _levelEvents.OnNPCDestroy.Execute();
                    }
                    _onEnemyDead.Execute();

                    // Disposing drops all three subscriptions, including the destroy one, so an
                    // OnCharacterDestroy raised after death no longer reaches RemoveUnit. The
                    // timer below is not in this group and still runs; the Unity null check in it
                    // skips a body that is already destroyed.
                    listeners.Dispose();
                    
                    // GetDamage already destroys the body at death; 10 seconds on, only a body still left is removed.
                    Observable.Timer(TimeSpan.FromMilliseconds(10000))
                        .Subscribe(_ => { if (unit) Object.Destroy(unit.gameObject); });
                }).AddTo(listeners);
            }
        }
        
        private static void SetGlobalScale(Transform transform, Vector3 globalScale)
        {
            transform.localScale = Vector3.one;
            transform.localScale = new Vector3(globalScale.x / transform.lossyScale.x, globalScale.y / transform.lossyScale.y, globalScale.z / transform.lossyScale.z);
        }

        /// <summary>
        /// Raises OnEnemiesDestroy once for each unit destroy event that arrives while the unit's
        /// subscriptions are still live.
        /// </summary>
        private void RemoveUnit(Character.CharacterController unit)
        {
            OnEnemiesDestroy.Execute();
        }
    }
}
