/*
 * Runs a step-by-step tutorial whose current step is kept in saved player data under
 * PlayerDataKeys.TutorialState. Start does nothing further once that step is End. Otherwise
 * NextPart reads the saved step, shows its hint through Text and points the pulsing hand and the
 * arrow at that step's object. A step finishes by executing OnTutorialPartEnd, which makes
 * ChooseTutorPart save the following step and call NextPart again; other steps only save a later
 * step from inventory or enemy-death events. Text owns three CompositeDisposable groups that are
 * replaced whenever a hint is shown, and the hand animations share handMoveTween and handMovement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using Game.UI;
using TMPro;
using UniRx;
using UnityEngine;
using Zenject;
using Task = System.Threading.Tasks.Task;

namespace Game.Scripts
{
    public partial class TutorialController : MonoBehaviour
    {
        [Inject] private UIToolCraftScreen _craftScreen;
        [Inject] private UIArmorCraftScreen _craftArmorScreen;
        [Inject] private UIHUD _hud;
        [Inject] private IInventoryController _inventory;
        [Inject] private InventoryConfig _config;
        /// <summary>
        /// Resource objects in the scene. The steps search it for Stone and Wood entries, and a
        /// finished craft destroys every Stone entry's object and removes it from this list.
        /// </summary>
        [Inject] private List<ResourcePropsElement> resources;

        [SerializeField] private Arrow arrow;
        [Inject] private IPlayerDataController data;
        [SerializeField] private CanvasGroup pulseHand;
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private BuildingView firstBuilding;
        [SerializeField] private BuildingZone openZoneBuilding;
        [SerializeField] private BuildingView shopBuilding;
        [SerializeField] private BuildingView secondBuilding;

        /// <summary>
        /// Executed when a step is done. Start routes it to ChooseTutorPart, and Text adds handlers
        /// to it that hide the hand.
        /// </summary>
        private ReactiveCommand OnTutorialPartEnd { get; } = new();
        /// <summary>
        /// Runs NextPart for the saved step without advancing it; Text adds handlers to it that
        /// show the hand again.
        /// </summary>
        private ReactiveCommand OnNextTutorialPart { get; } = new();
        /// <summary>
        /// Step listeners for Part1's stone count, Part5's enemy death and the craft result;
        /// disposed and replaced each time A or the Part2/Part7 next-frame block runs.
        /// </summary>
        private CompositeDisposable _disposable;
        /// <summary>
        /// Hand-hiding handlers on OnTutorialPartEnd, replaced together with _disposable.
        /// </summary>
        private CompositeDisposable _disposable2;
        /// <summary>
        /// Hand-showing handlers on OnNextTutorialPart, replaced the same way.
        /// </summary>
        private CompositeDisposable _disposable3;
        /// <summary>
        /// Latest scale tween on the hand; PointHand and the movement code check it before killing
        /// the hand's tweens.
        /// </summary>
        private Tween handMoveTween;
        /// <summary>
        /// Handle of the running MovePeriodic coroutine, reassigned each time that coroutine
        /// restarts itself, so StopCoroutine targets the newest run.
        /// </summary>
        private Coroutine handMovement;

        /// <summary>
        /// Reading this property with nothing saved gives FirstJoin. The setter writes PlayerPrefs
        /// only for a step after the saved one (SaveState).
        /// </summary>
        private TutorialState tutorialState
        {
            get => TutorialExtensions.GetEnum(PlayerDataKeys.TutorialState, TutorialState.FirstJoin);
            set => SaveState(value);
        }

        private void Start()
        {
            // The hint stays hidden until a step shows one.
            text.gameObject.SetActive(false);

            // A finished tutorial destroys its hand and text objects and then this controller, so
            // no step runs.
            if (tutorialState == TutorialState.End)
            {
                ClearTutorialElements();
                Destroy(gameObject);
                return;
            }

            // Both commands are wired before the first NextPart because FirstJoin executes
            // OnTutorialPartEnd synchronously inside it; without the handler in place, that step
            // would end with nothing saving the next one. AddTo(this) disposes the subscriptions
            // when this GameObject is destroyed.
            OnNextTutorialPart.Subscribe(_ => NextPart()).AddTo(this);
            OnTutorialPartEnd.Subscribe(_ => ChooseTutorPart()).AddTo(this);
            NextPart();
        }

        private void ClearTutorialElements()
        {
            Destroy(pulseHand.gameObject);
            Destroy(text.gameObject);
        }

        /// <summary>
        /// Runs the handler for the saved step. FirstJoin and Part7 end at once, Part2 waits for
        /// an enemy death, and CraftSword waits for inventory changes while fewer than 10 Stone
        /// are held. A step that ends saves the next one and runs it.
        /// </summary>
        private void NextPart()
        {
            switch (tutorialState)
            {
                // FirstJoin shows nothing. Ending it at once makes ChooseTutorPart save
                // NextStep(FirstJoin) and call NextPart again, so the first visible step starts
                // within the same call.
                case TutorialState.FirstJoin:
                    OnTutorialPartEnd.Execute();
                    break;
                case TutorialState.MineCobblestone:
                    Text(TutorialTexts.Part1);
                    MineCobblestoneTutorial();
                    break;
                case TutorialState.Part2:
                    Text(TutorialTexts.Part2);
                    openZoneBuilding.SpawnEnemies();
                    break;
                case TutorialState.CraftPick:
                    Text(TutorialTexts.Part3);
                    CraftPickTutorial();
                    break;
                case TutorialState.CraftSword:
                    // GetValueOrDefault gives 0 when Stone has never entered the inventory. With 7
                    // Stone the step only calls NextPartOnItemsChange and shows no hint; with 12
                    // it shows Part4 and sets up the sword craft.
                    if (_inventory.Items.GetValueOrDefault(_config.Stone) < 10)
                    {
                        NextPartOnItemsChange();
                        break;
                    }
                    Text(TutorialTexts.Part4);
                    CraftSwordTutorial();
                    break;
                case TutorialState.KillZombie:
                    Text(TutorialTexts.Part5);
                    openZoneBuilding.SpawnEnemies();
                    // KillZombieTutorial looks for an EnemyController after SpawnEnemies has run,
                    // and Text(Part5) saves CraftAxe on the next NPC death.
                    KillZombieTutorial();
                    break;
                case TutorialState.CraftAxe:
                    Text(TutorialTexts.Part6);
                    CraftAxeTutorial();
                    break;
                case TutorialState.Part7:
                    OnTutorialPartEnd.Execute();
                    break;
                case TutorialState.BuildShop:
                    Text(TutorialTexts.Part8);
                    BuildShopTutorial();
                    break;
                case TutorialState.UpgradeHouse:
                    Text(TutorialTexts.Part9);
                    UpgradeHouseTutorial();
                    break;
                case TutorialState.BuildHouse:
                    Text(TutorialTexts.Part10);
                    BuildHouseTutorial();
                    break;
                case TutorialState.OpenNewLocation:
                    Text(TutorialTexts.Part11);
                    OpenNewLocationTutorial();
                    break;

                // End, or any value outside the steps, is saved as End, which removes the
                // tutorial at once.
                default:
                    tutorialState = TutorialState.End;
                    break;
            }
        }

        /// <summary>
        /// The next step is saved before NextPart, so it is already in place
        /// when the next step reads tutorialState.
        /// </summary>
        private void ChooseTutorPart()
        {
            // Writes through TutorialExtensions.SetEnum directly, not through the tutorialState
            // setter and its SaveState.
            TutorialExtensions.SetEnum(PlayerDataKeys.TutorialState, NextStep(tutorialState));
            NextPart();
        }

        private void UpgradeHouseTutorial()
        {
            openZoneBuilding.Opened();
            // Idle is applied to every BuildingView first, so the loop cannot reset firstBuilding
            // after Selected marks it.
            foreach (var buildingView in FindObjectsOfType<BuildingView>())
            {
                buildingView.Idle();
            }
            firstBuilding.Selected();
            PointHandAtBuilding(firstBuilding);
            // The step was saved before it ran, so this changes nothing and a restart shows the
            // same step again.
            tutorialState = TutorialState.UpgradeHouse;
        }

        private void BuildShopTutorial()
        {
            // Every BuildingView is reset to Idle before the hand points at the shop.
            foreach (var buildingView in FindObjectsOfType<BuildingView>())
            {
                buildingView.Idle();
            }
            PointHandAtBuilding(shopBuilding);
            tutorialState = TutorialState.BuildShop;
        }

        /// <summary>
        /// With no Enemy in the scene yet, the hand points at the zone that sends them.
        /// </summary>
        private void KillZombieTutorial()
        {
            PointHand(FindObjectOfType<Character.EnemyController>()?.transform ?? openZoneBuilding.transform);
        }

        private void CraftSwordTutorial()
        {
            CraftTool(TutorialTexts.PartTitle4, 0);
            tutorialState = TutorialState.CraftSword;
        }

        private void MineCobblestoneTutorial()
        {
            // First, not FirstOrDefault: resources must hold a Stone entry here, or LINQ throws
            // InvalidOperationException.
            PointHand(resources.First(x => x._resource == _config.Stone).transform);
        }

        private void CraftPickTutorial()
        {
            // Buys _config.tools[2]; index 2 also makes CraftTool send the hand on to the nearest
            // wood after the craft.
            CraftTool(TutorialTexts.PartTitle3, 2);
            tutorialState = TutorialState.CraftPick;
        }

        private void SearchWood(ResourcePropsElement wood)
        {
            // Only the destruction of this wood moves the hand on. The new target is the closest
            // Wood entry whose parts are still shown (isPartsHide false), measured from the
            // PlayerController's position.
            wood.OnCharacterDestroy.Subscribe(_ =>
            {
                // The callback calls FirstOrDefault, so it yields null when no Wood resource
                // remains in the list, and PointHand then has no target.
                var wood = resources.Where(x => x._resource == _config.Wood && !x.isPartsHide)
                    .OrderBy(x =>
                    {
                        return Vector3.Distance(x.transform.position,
                            FindObjectOfType<Character.PlayerController>().transform.position);
                    })
                    .FirstOrDefault();
                PointHand(wood?.transform);
            }).AddTo(this);
            // Points at the given wood right away, before any destroy event.
            PointHand(wood.transform);
        }

        /// <summary>
        /// Sets up the craft button for one tool recipe. Act runs after the craft completes and is
        /// run on the main thread by the button's click, which lets it touch Unity
        /// objects and the resources list.
        /// </summary>
        private void CraftTool(string text, int toolIndex)
        {
            // Filled only for index 2, and read by Act when it calls SearchWood.
            ResourcePropsElement wood = null;
            // The craft-result handler below bases its checks on the Wood count.
            var resourcename = _config.Wood;
            void Act(Dictionary<CraftResource, int> items)
            {
                if(_hud.interfaceAni is not null)
                _hud.interfaceAni.Play(_hud.craftsIdle);
                // ToList copies the matching entries first because the loop removes them from
                // resources, and changing a List while a Where query over it is being enumerated
                // throws InvalidOperationException. Each Stone object is destroyed along with its
                // first child.
                foreach (var item in resources.Where(x => x._resource == _config.Stone).ToList())
                {
                    Destroy(item.transform.GetChild(0).gameObject);
                    Destroy(item.gameObject);
                    resources.Remove(item);
                }
                Text(text);
                // The handler goes with the step's other subscriptions when the next hint replaces
                // them, so repeated crafts don't stack handlers.
                _inventory.OnItemsChange.Subscribe(items =>
                {
                    // Both guards stop the handler before the lookup and the cast when Wood is
                    // absent or its count is not positive.
                    if (!items.ContainsKey(resourcename)) return;
                    if (items[resourcename] <= 0) return;
                    // The Wood count minus one is read as a ToolType, so a count of 3 gives
                    // (ToolType)2. The switch saves a step only when that tool matches and the
                    // named resources are still present; otherwise _ keeps the current step.
                    var type = (ToolType) (items[resourcename] - 1);
                    tutorialState = type switch
                    {
                        ToolType.Pick when resources.Any(x => !x.isPartsHide) => TutorialState.CraftPick,
                        ToolType.Sword when resources.Any(x => x._resource == _config.Wood) => TutorialState.CraftSword,
                        ToolType.Axe when resources.Any(x => x._resource == _config.Stone) => TutorialState.CraftAxe,
                        _ => tutorialState
                    };
                }).AddTo(_disposable);
                // For the pickaxe (index 2), the hand moves on to the wood. For the other tools,
                // the workbench closes.
                if (toolIndex == 2)
                {
                    SearchWood(wood);
                }
                else
                {
                    _craftScreen.CloseScreen();
                }
            }

            if (toolIndex == 2)
            {
                // The Wood entry nearest to the PlayerController is picked. OrderBy computes its
                // key once per element, so FindObjectOfType runs once for each Wood entry.
                wood = resources.Where(x => x._resource == _config.Wood)
                    .OrderBy(x =>
                    {
                        return Vector3.Distance(x.transform.position,
                            FindObjectOfType<Character.PlayerController>().transform.position);
                    })
                    .FirstOrDefault()
                    .GetComponent<ResourcePropsElement>();

                // Gaining Wood replays the craftsIdle animation. This handler is tied to this
                // object, not to _disposable, so later hints don't remove it.
                _inventory.OnItemsChange.Subscribe(items =>
                {
                    if (!items.ContainsKey(wood._resource) || items[wood._resource] <= 0 || _hud.interfaceAni is null) return;
                    _hud.interfaceAni.Play(_hud.craftsIdle);
                }).AddTo(this);
            }

            // The craft button is cleared and given the new action, and the
            // hand points at the inventory button that opens the workbench.
            PointHand(_hud.inventoryBtn.transform);
            // If TryToBuy fails, nothing changes and the step stays. On success, Act runs before
            // OnTutorialPartEnd, so the Stone removal, the hint and the craft handler are in place
            // before ChooseTutorPart moves to the next step.
            SetCraftAction(() =>
            {
                if (!_inventory.TryToBuy(_config.tools[toolIndex])) return;
                Act(_inventory.Items);
                OnTutorialPartEnd.Execute();
            });
        }

        private void OpenNewLocationTutorial()
        {
            // FindObjectOfType must find a BuildingPortal for its transform to be read;
            // EndOnNextLevel is called after the hand is placed.
            PointHand(FindObjectOfType<BuildingPortal>().transform);
            EndOnNextLevel();
        }

        private void BuildHouseTutorial()
        {
            PointHandAtBuilding(secondBuilding);
        }

        private void CraftAxeTutorial()
        {
            // Buys _config.tools[1]. As with the sword (index 0), Act closes the craft screen
            // instead of pointing at wood.
            CraftTool(TutorialTexts.PartTitle6, 1);
            tutorialState = TutorialState.CraftAxe;
        }

        private void PointHand(Transform target)
        {
            // Unity's bool check returns here for both null and destroyed targets; SearchWood
            // passes null when no wood is left.
            if (!target) return;
            // Kills the old pulse and every other tween on the hand transform and stops
            // MovePeriodic, so the new pointing is the only animation driving the hand.
            if (handMoveTween != null)
            {
                handMoveTween.Kill();
                DOTween.Kill(pulseHand.transform);
            }

            if (handMovement != null)
                StopCoroutine(handMovement);

            SetHandActive(target);
            arrow.SetTarget(target);
            // Pulses the scale to 1.2 and back every 0.2 s without end (-1 loops with Yoyo) until
            // the next PointHand or MoveHand kills it.
            handMoveTween = pulseHand.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.2f)
                .SetLoops(-1, LoopType.Yoyo);
        }

        private void MoveHand(Transform from, Transform to, float delay = 0)
        {
            DOTween.Kill(pulseHand.transform);
            if (handMovement != null)
                StopCoroutine(handMovement);

            // Jumps in 0.1 s to from + midpoint(from, to) - (100, 0, 0), then glides to the target
            // over 0.6 s. For from (100, 50, 0) and to (300, 50, 0), the midpoint is (200, 50, 0),
            // which gives (200, 100, 0).
            pulseHand.transform.DOMove(
                    from.position + Vector3.Lerp(from.position, to.position, 0.5f) - new Vector3(100, 0, 0), 0.1f)
                .OnComplete(() => pulseHand.transform.DOMove(new Vector3(to.position.x, to.position.y, to.position.z),
                    0.6f));

            arrow.SetTarget(to);
            // A zero-length scale tween resets the hand to scale 1; its completion starts a 1.1
            // pulse and the MovePeriodic coroutine.
            handMoveTween = pulseHand.transform.DOScale(new Vector3(1, 1, 1), 0).OnComplete(() =>
            {
                handMoveTween = pulseHand.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.2f)
                    .SetLoops(-1, LoopType.Yoyo);
                handMovement = StartCoroutine(MovePeriodic(from, to));
            });
        }

        private void SetHandActive(Transform pos)
        {
            // Makes the hand fully visible and places it on the target; PointHand starts the pulse
            // right after.
            pulseHand.alpha = 1;
            pulseHand.transform.position = pos.position;
            if (handMoveTween != null) DOTween.Kill(pulseHand.transform);
        }

        private void MoveHandPeriodic(Transform from, Transform to)
        {
            // Kills the hand's tweens and stops the coroutine before one drop animation plays.
            DOTween.Kill(pulseHand.transform);
            if (handMovement != null)
                StopCoroutine(handMovement);

            DOTween.Kill(pulseHand.transform);

            if (from)
            {
                // Taps toward from, 0.5 further on z, in 0.11 s. It then hides the hand, places it
                // 6 units further on z from to, and drops it onto to over 0.45 s, showing it again
                // when the drop starts.
                pulseHand.transform.DOMove(
                        new Vector3(from.position.x, from.position.y, from.position.z) +
                        new Vector3(0, 0, 0.5f), 0.11f)
                    .OnComplete(() =>
                    {
                        pulseHand.alpha = 0;
                        pulseHand.transform.position = new Vector3(to.position.x, to.position.y, to.position.z) +
                                                       new Vector3(0, 0, 6f);
                        pulseHand.transform.DOMove(new Vector3(to.position.x, to.position.y, to.position.z), 0.45f)
                            .OnStart(() =>
                            {
                                pulseHand.alpha = 1;
                            }).OnComplete(() =>
                            {
                                pulseHand.alpha = 1;
                                // This kills tweens whose target is the to transform, not the
                                // hand's.
                                if (to) DOTween.Kill(to.transform);
                            });
                    });
            }
            else
            {
                // Without from, a missing to stops here; otherwise the hand drops onto to from 6
                // units further on z.
                if (!to) return;
                if (pulseHand.transform.position.Equals(new Vector3(to.position.x, to.position.y, to.position.z)))
                {
                    pulseHand.alpha = 0;
                    pulseHand.transform.position = new Vector3(to.position.x, to.position.y, to.position.z) +
                                                        new Vector3(0, 0, 6f);
                    pulseHand.transform.DOMove(new Vector3(to.position.x, to.position.y, to.position.z), 0.45f)
                        .OnStart(() =>
                        {
                            pulseHand.alpha = 1;
                        }).OnComplete(() =>
                        {
                            pulseHand.alpha = 1;
                            if (to) DOTween.Kill(to.transform);
                        });
                }
                else
                {
                    pulseHand.alpha = 0;
                    pulseHand.transform.position = new Vector3(to.position.x, to.position.y, to.position.z) +
                                                   new Vector3(0, 0, 6f);
                    pulseHand.transform.DOMove(new Vector3(to.position.x, to.position.y, to.position.z), 0.45f)
                        .OnStart(() =>
                        {
                            pulseHand.alpha = 1;
                        }).OnComplete(() =>
                        {
                            pulseHand.alpha = 1;
                            if (to) DOTween.Kill(to.transform);
                        });
                }
            }
        }

        /// <summary>
        /// Coroutine that plays one gesture and then restarts itself through a new StartCoroutine,
        /// storing each handle in handMovement so PointHand, MoveHand and MoveHandPeriodic can stop
        /// the latest run.
        /// </summary>
        private IEnumerator MovePeriodic(Transform from, Transform to)
        {
            DOTween.Kill(pulseHand.transform);

            if (from)
            {
                pulseHand.transform.DOMove(
                        new Vector3(from.position.x, from.position.y, from.position.z) +
                        new Vector3(0, 0, 0.5f), 0.1f)
                    .OnComplete(() => pulseHand.transform.DOMove(
                        new Vector3(to.position.x, to.position.y, to.position.z), 0.6f));

                // 0.7 s covers the 0.1 s and 0.6 s moves above before the scale is reset.
                yield return new WaitForSeconds(0.7f);
                if (handMoveTween != null)
                    DOTween.Kill(pulseHand.transform);

                handMoveTween = pulseHand.transform.DOScale(new Vector3(1, 1, 1), 0).OnComplete(() =>
                {
                    handMoveTween = pulseHand.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.2f)
                        .SetLoops(-1, LoopType.Yoyo);
                    // Because each round starts a new coroutine instead of looping, StopCoroutine
                    // needs the handle stored here.
                    handMovement = StartCoroutine(MovePeriodic(from, to));
                });
            }
            else
            {
                // A destroyed or missing to ends the coroutine, and nothing restarts it.
                if (!to) yield break;
                if (pulseHand.transform.position.Equals(new Vector3(to.position.x, to.position.y, to.position.z)))
                {
                    pulseHand.alpha = 0;
                    pulseHand.transform.position = new Vector3(to.position.x, to.position.y, to.position.z) +
                                                   new Vector3(0, 0, 6f);
                    pulseHand.transform.DOMove(new Vector3(to.position.x, to.position.y, to.position.z), 0.45f)
                        .OnStart(() =>
                        {
                            pulseHand.alpha = 1;
                        }).OnComplete(() =>
                        {
                            if (to) DOTween.Kill(to.transform);
                            handMoveTween = pulseHand.transform.DOScale(new Vector3(1, 1, 1), 0).OnComplete(() =>
                            {
                                handMoveTween = pulseHand.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.2f)
                                    .SetLoops(-1, LoopType.Yoyo);
                            });
                        });
                }
                else
                {
                    pulseHand.alpha = 0;
                    pulseHand.transform.position = new Vector3(to.position.x, to.position.y, to.position.z) +
                                                   new Vector3(0, 0, 6f);
                    pulseHand.transform.DOMove(new Vector3(to.position.x, to.position.y, to.position.z), 0.45f)
                        .OnStart(() =>
                        {
                            pulseHand.alpha = 1;
                        }).OnComplete(() =>
                        {
                            handMoveTween = pulseHand.transform.DOScale(new Vector3(1, 1, 1), 0).OnComplete(() =>
                            {
                                handMoveTween = pulseHand.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.2f)
                                    .SetLoops(-1, LoopType.Yoyo);
                            });
                            if (to) DOTween.Kill(to.transform);
                        });
                }

                // 0.5 s outlasts the 0.45 s drop, so the next round starts after the hand has
                // landed.
                yield return new WaitForSeconds(0.5f);
                if (handMoveTween != null)
                    DOTween.Kill(pulseHand.transform);

                handMoveTween = pulseHand.transform.DOScale(new Vector3(1, 1, 1), 0).OnComplete(() =>
                {
                    handMoveTween = pulseHand.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.2f)
                        .SetLoops(-1, LoopType.Yoyo);
                    handMovement = StartCoroutine(MovePeriodic(from, to));
                });
            }
        }

        /// <summary>
        /// Three routes: Part2 and Part7 refresh one frame later with their own handlers, the
        /// listed step hints run A one frame later, and any other string runs A at once.
        /// </summary>
        private void Text(string txt)
        {
            text.gameObject.SetActive(true);
            // A swaps in the hint and clears and replaces all three groups, which disposes the
            // previous step's listeners. It then restarts the fade and, for Part1 and Part5, adds
            // that step's listener to the new _disposable.
            void A()
            {
                text.text = txt;

                _disposable2?.Clear();
                _disposable2 = new CompositeDisposable();
                _disposable3?.Clear();
                _disposable3 = new CompositeDisposable();
                _disposable?.Clear();
                _disposable = new CompositeDisposable();

                text.gameObject.SetActive(true);


                // DOKill drops a fade still running from the previous hint, whose completion would
                // otherwise hide the new text.
                text.DOKill();
                // Fades in over 0.6 s, stays for PartPointDelay, fades out over 0.8 s and then
                // deactivates the text object.
                text.DOFade(1, 0.6f).OnComplete(() => text.DOFade(0, 0.8f).SetDelay(PartPointDelay)
                    .OnComplete(() =>
                    {
                        text.gameObject.SetActive(false);

                    }));
                if (txt == TutorialTexts.Part1)
                {
                    _inventory.OnItemsChange.Subscribe(items =>
                    {
                        // A missing Stone key saves Part2, and so does a count of 10 or more: 9
                        // Stone waits, 10 saves Part2. The handler only saves the step and does
                        // not call NextPart.
                        if (!items.ContainsKey(_config.Stone))
                        {
                            tutorialState = TutorialState.Part2;
                            return;
                        }
                        if (items[_config.Stone] < 10) return;
                        tutorialState = TutorialState.Part2;
                    }).AddTo(_disposable);
                }

                if (txt == TutorialTexts.Part5)
                {
                    // Any NPC death after the Part5 hint saves CraftAxe.
                    _levelEvents.OnNPCDestroy.Subscribe(_ =>
                    {
                        tutorialState = TutorialState.CraftAxe;
                    }).AddTo(_disposable);
                }
            }

            // On the first call the groups are still null, so ?. skips these adds; otherwise the
            // handlers last only until A or a next-frame block below clears the groups.
            _disposable2?.Add(OnTutorialPartEnd.Subscribe(_ =>
            {
                if (pulseHand) pulseHand.gameObject.SetActive(false);
            }));
            _disposable3?.Add(OnNextTutorialPart.Subscribe(_ =>
            {
                if (pulseHand) pulseHand.gameObject.SetActive(true);
            }));
            // Part2's refresh waits a frame and repeats A's work, but its enemy-death listener is
            // tied to this object rather than to _disposable.
            if (txt == TutorialTexts.Part2)
            {
                Observable.NextFrame().Subscribe(_ =>
                {
                    text.text = txt;

                    _disposable2?.Clear();
                    _disposable2 = new CompositeDisposable();
                    _disposable3?.Clear();
                    _disposable3 = new CompositeDisposable();
                    _disposable?.Clear();
                    _disposable = new CompositeDisposable();
                    text.gameObject.SetActive(true);
                    text.DOKill();
                    text.DOFade(1, 0.6f).OnComplete(() => text.DOFade(0, 0.8f).SetDelay(PartPointDelay)
                        .OnComplete(() => text.gameObject.SetActive(false)));
                    // This handler saves CraftPick on any enemy death, in any location, and it is
                    // disposed with this object.
                    _levelEvents.OnNPCDestroy.Subscribe(_ =>
                    {
                        tutorialState = TutorialState.CraftPick;
                    }).AddTo(this);

                    _disposable2.Add(OnTutorialPartEnd.Subscribe(_ =>
                    {
                        if (pulseHand) pulseHand.gameObject.SetActive(false);
                    }));
                    _disposable3.Add(OnNextTutorialPart.Subscribe(_ =>
                    {
                        if (pulseHand) pulseHand.gameObject.SetActive(true);
                    }));
                });
                return;
            }
            // Part7 gets the same frame-delayed refresh, with no step listener.
            if (txt == TutorialTexts.Part7)
            {
                Observable.NextFrame().Subscribe(_ =>
                {
                    text.text = txt;

                    _disposable2?.Clear();
                    _disposable2 = new CompositeDisposable();
                    _disposable3?.Clear();
                    _disposable3 = new CompositeDisposable();
                    _disposable?.Clear();
                    _disposable = new CompositeDisposable();
                    text.gameObject.SetActive(true);
                    text.DOKill();
                    text.DOFade(1, 0.6f).OnComplete(() => text.DOFade(0, 0.8f).SetDelay(PartPointDelay)
                        .OnComplete(() => text.gameObject.SetActive(false)));

                    _disposable2.Add(OnTutorialPartEnd.Subscribe(_ =>
                    {
                        if (pulseHand) pulseHand.gameObject.SetActive(false);
                    }));
                    _disposable3.Add(OnNextTutorialPart.Subscribe(_ =>
                    {
                        if (pulseHand) pulseHand.gameObject.SetActive(true);
                    }));
                });
                
                return;
            }
            // These step hints refresh one frame later through A.
            if (txt == TutorialTexts.Part3 
                || txt == TutorialTexts.Part4 
                || txt == TutorialTexts.Part5 
                || txt == TutorialTexts.Part6 
                || txt == TutorialTexts.Part10 
                || txt == TutorialTexts.Part11 
                || txt == TutorialTexts.Part8 
                || txt == TutorialTexts.Part9
                || txt == TutorialTexts.Part1)
            {
                Observable.NextFrame().Subscribe(_ =>
                {
                    A();
                });
                return;
            }
            // Strings not matched above refresh at once, so a caller that adds to _disposable
            // right after Text gets the new group.
            A();
        }
    }
}
