/*
 * Turns level and config signals into coin drops around the player character. Enemy kills credit
 * money once through the player data controller and throw several coin views. Silver drop signals
 * throw coin views without crediting money. Each coin view is placed near the player's local
 * position and tweened back to it with DOTween.
 */
using System;
using DG.Tweening;
using Game.Configs;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.UI;
using UniRx;
using UnityEngine;
using Zenject;
using Object = System.Object;
using Random = UnityEngine.Random;

namespace Game.Scripts.InteractiveObjects
{
    /// <summary>
    /// Drops coins around the player when an enemy dies or a silver drop is signalled; each coin spawns within 12
    /// units on x and z and jumps toward the player.
    /// </summary>
    public class CoinSpawner : MonoBehaviour
    {
        [Inject] BalanceConfig _config;
        [SerializeField] private ResourceElement coin;
        [Inject] private Character.CharacterController _characterController;
        [Inject] private Game.Infrastructure.IPlayerDataController data;
        [Inject] private WordsCompilerGame.Infrastructure.LevelEvents _levelEvents;

        private void Start()
        {
            // AddTo(this) ends both subscriptions when this component's GameObject is destroyed.
            // EnemySpawner raises OnNPCDestroy only for deaths of non-boss enemies.
            _levelEvents.OnNPCDestroy.AsObservable().Subscribe(SpawnCoins).AddTo(this);
            _config.OnCoinDropSilver.AsObservable().Subscribe(SpawnSilverCoins).AddTo(this);
        }

        private void SpawnSilverCoins(Unit b)
        {
            // UnityEngine's integer Random.Range excludes its upper bound, so num is 1 and one
            // silver coin is thrown per signal.
            int num = UnityEngine.Random.Range(1, 2);
            for (int i = 0; i < num; i++)
            {
                ResourceElement element = UnityEngine.Object.Instantiate<ResourceElement>(this.coin, new UnityEngine.Vector3(UnityEngine.Random.Range(-12f, 12f) + this._characterController.transform.localPosition.x, 0.8f, UnityEngine.Random.Range(-12f, 12f) + this._characterController.transform.localPosition.z), UnityEngine.Quaternion.identity);
                // An x angle between 89 and 92 degrees lays the coin nearly flat, with a slight
                // random tilt.
                element.transform.localEulerAngles = new UnityEngine.Vector3(UnityEngine.Random.Range(89f, 92f), 0f, 0f);
                // Target is the player's local position plus 0.5 up: jump height 7, three
                // jumps in 0.5s.
                element.transform.DOLocalJump(this._characterController.transform.localPosition + new UnityEngine.Vector3(0f, 0.5f, 0f), 7f, 3, 0.5f, false);
            }
        }

        private void SpawnCoins(Unit b)
        {
            // Integer Range(3, 8) gives 3 to 7, which rounding and clamping to 3..8 leave
            // unchanged, so 3 to 7 coins are thrown.
            int num = Mathf.Clamp(Mathf.RoundToInt(UnityEngine.Random.Range(3, 8)), 3, 8);
            // Money is credited once per kill by the configured amount, however many coin views
            // follow; the views add no money here.
            data.IncrementMoney(_config.NumberOfCoinsFromEnemy);
            for (int i = 0; i < num; i++)
            {

                ResourceElement element = UnityEngine.Object.Instantiate<ResourceElement>(this.coin, new UnityEngine.Vector3(UnityEngine.Random.Range(-12f, 12f) + this._characterController.transform.localPosition.x, 0.8f, UnityEngine.Random.Range(-12f, 12f) + this._characterController.transform.localPosition.z), UnityEngine.Quaternion.identity);
                element.transform.localEulerAngles = new UnityEngine.Vector3(UnityEngine.Random.Range(89f, 92f), 0f, 0f);
                element.transform.DOLocalJump(this._characterController.transform.localPosition + new UnityEngine.Vector3(0f, 0.5f, 0f), 7f, 3, 0.5f, false);
            }
        }
    }
}
