using System;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using WordsCompilerGame.Infrastructure;
using Zenject;

namespace Game.Scripts
{
    /// <summary>
    /// The step order, saving and the waits that end a step.
    /// </summary>
    public partial class TutorialController
    {
        /// <summary>
        /// Seconds a hint stays fully shown between its fade in and its fade out.
        /// </summary>
        private const float PartPointDelay = 3f;

        private static readonly TutorialState[] Steps =
        {
            TutorialState.FirstJoin, TutorialState.MineCobblestone, TutorialState.Part2, TutorialState.CraftPick,
            TutorialState.CraftSword, TutorialState.KillZombie, TutorialState.CraftAxe, TutorialState.Part7,
            TutorialState.BuildShop, TutorialState.UpgradeHouse, TutorialState.BuildHouse,
            TutorialState.OpenNewLocation, TutorialState.End
        };

        [Inject] private LevelEvents _levelEvents;
        private IDisposable _craftAction;
        private IDisposable _itemsWait;

        private static TutorialState NextStep(TutorialState step)
        {
            return Steps[Math.Min(Array.IndexOf(Steps, step) + 1, Steps.Length - 1)];
        }

        /// <summary>
        /// Saving End removes the tutorial. Any other step is saved only when it comes after the
        /// saved one, so a late handler of an earlier step can't send the tutorial back; the new
        /// step runs on the next frame.
        /// </summary>
        private void SaveState(TutorialState value)
        {
            if (value == TutorialState.End)
            {
                TutorialExtensions.SetEnum(PlayerDataKeys.TutorialState, value);
                arrow.DisableTarget();
                ClearTutorialElements();
                Destroy(gameObject);
                return;
            }

            if (Array.IndexOf(Steps, value) <= Array.IndexOf(Steps, tutorialState)) return;
            TutorialExtensions.SetEnum(PlayerDataKeys.TutorialState, value);
            Observable.NextFrame().Subscribe(_ =>
            {
                if (tutorialState == value) OnNextTutorialPart.Execute();
            }).AddTo(this);
        }

        /// <summary>
        /// Runs the saved step again on the next inventory change, once.
        /// </summary>
        private void NextPartOnItemsChange()
        {
            _itemsWait?.Dispose();
            _itemsWait = _inventory.OnItemsChange.Subscribe(_ =>
            {
                _itemsWait.Dispose();
                OnNextTutorialPart.Execute();
            }).AddTo(this);
        }

        /// <summary>
        /// The workbench's craft button gets this action in place of the previous step's one.
        /// </summary>
        private void SetCraftAction(Action action)
        {
            _craftAction?.Dispose();
            _craftAction = _craftScreen.craftBtn.OnClickAsObservable().Subscribe(_ => action()).AddTo(this);
        }

        /// <summary>
        /// Completing the building saves the step after the one that pointed at it.
        /// </summary>
        private void PointHandAtBuilding(BuildingView building)
        {
            PointHand(building.transform);
            var step = tutorialState;
            building.onComplete.AddListener(() => tutorialState = NextStep(step));
        }

        /// <summary>
        /// The portal saves the next level, and that ends the tutorial.
        /// </summary>
        private void EndOnNextLevel()
        {
            var level = data.Level;
            data.Observe(d => d.level).Subscribe(l =>
            {
                if (l != level) tutorialState = TutorialState.End;
            }).AddTo(this);
        }
    }
}
