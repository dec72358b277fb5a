/*
 * Relays LevelEvents.OnChunkComplete to the inspector-wired UnityEvent onChunkMissionsComplete.
 * The subscription is made in Start, so injection must have filled _levelEvents by then.
 * CompleteChunk can also raise the event directly, without the level event.
 */
using System;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using WordsCompilerGame.Infrastructure;
using Zenject;

namespace Game.Scripts.Chunk
{
    public class ChunkController : MonoBehaviour
    {
        [Inject] private LevelEvents _levelEvents;

        public UnityEvent onChunkMissionsComplete;
        
        private void Start()
        {
            _levelEvents.OnChunkComplete.AsObservable().Subscribe(_ => CompleteChunk());
        }

        public void CompleteChunk()
        {
            onChunkMissionsComplete.Invoke();
        }
    }
}
