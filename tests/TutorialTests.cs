using System.Linq;
using System.Reflection;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Xunit;

// J21: the tutorial in the example's level: its saved step, hints, hand and arrow, the events that advance it, its end.
public class TutorialTests
{
    [Fact]
    public void TutorialRunsFromItsStartThroughItsStepsAndRemovesItself()
    {
        var boot = Play.Boot(12);
        var inventory = boot.Resolve<IInventoryController>();
        var events = boot.Resolve<LevelEvents>();
        var workbench = boot.Resolve<UIToolCraftScreen>();
        var hint = GameObject.Find("Tutorial").transform.Find("Text").GetComponent<TextMeshProUGUI>();
        var hand = Hand();
        var house = Scenes.Find<BuildingView>();

        // The hint fades in over 0.6 s, holds 3 s, fades out over 0.8 s and hides; hand and arrow on the stone.
        Assert.Equal(("MineCobblestone", "Mine the stone: collect 10 stones", "Rock"), Step());
        Assert.InRange(hint.color.a, 0.1f, 0.9f);
        Play.Frames(100);
        Assert.Equal(1f, hint.color.a);
        Assert.True(hint.gameObject.activeSelf);
        Play.Frames(120);
        Assert.False(hint.gameObject.activeSelf);
        Assert.Equal(GameObject.Find("Rock").transform.position, hand.transform.position);

        Play.Give("Stone", 10);
        Assert.Equal(("Part2", "Enemies are coming! Defeat one", "Rock"), Step());
        events.OnNPCDestroy.Execute();
        Assert.Equal(("CraftPick", "Open the workbench and craft a pickaxe", "inventoryBtn"), Step());
        Play.Click(workbench.craftBtn);
        Assert.Equal("CraftPick", Step().Item1);
        Play.Give("Wood", 5);
        Play.Click(workbench.craftBtn);
        Assert.Equal(("CraftSword", "Craft a sword", "inventoryBtn"), Step());
        Play.Give("Iron", 2);
        Scenes.Find<BuildingZone>().SpawnEnemies();
        Play.Frames(160);
        Play.Click(workbench.craftBtn);
        Assert.Equal(("KillZombie", "Kill the zombie", "Enemy(Clone)"), Step());
        events.OnNPCDestroy.Execute();
        Assert.Equal(("CraftAxe", "Craft an axe", "inventoryBtn"), Step());
        Play.Give("Wood", 3);
        Play.Click(workbench.craftBtn);
        Assert.Equal(("BuildShop", "Build the shop", "House"), Step());
        house.onComplete.Invoke();
        Assert.Equal(("UpgradeHouse", "Upgrade your house", "House"), Step());
        house.onComplete.Invoke();
        Assert.Equal(("BuildHouse", "Build a new house", "House"), Step());
        house.onComplete.Invoke();
        Assert.Equal(("OpenNewLocation", "Go through the portal to a new location", "Portal"), Step());

        // The portal (another job) saves the next level; the tutorial listens to that save.
        boot.Resolve<IPlayerDataController>().UpdateData(d => d.level++);
        Play.Frames(3);
        Assert.Equal("End", PlayerPrefs.GetString(PlayerDataKeys.TutorialState));
        Assert.Null(Scenes.Find<TutorialController>());
        Assert.Null(Hand());
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void TutorialResumesTheSavedStepAndStaysGoneOnceEnded()
    {
        Restart(TutorialState.BuildShop);
        Assert.Equal(("BuildShop", "Build the shop", "House"), Step());

        Restart(TutorialState.End);
        Assert.Null(Scenes.Find<TutorialController>());
        Assert.Null(Hand());
        Assert.Empty(Play.Errors);
    }

    // Boots the game with a step saved by an earlier run.
    private static void Restart(TutorialState saved)
    {
        Host.Reset();
        Play.Errors.Clear();
        Scenes.Register();
        TutorialExtensions.SetEnum(PlayerDataKeys.TutorialState, saved);
        SceneManager.LoadScene("Boot");
        Play.Frames(12);
    }

    private static CanvasGroup Hand() => Object.FindObjectsOfType<CanvasGroup>().FirstOrDefault(c => c.name == "Hand");

    // The saved step, the hint shown and the arrow's target, a few frames on.
    private static (string, string, string) Step()
    {
        Play.Frames(3);
        var arrow = Scenes.Find<Arrow>();
        var target = (Transform)typeof(Arrow).GetField("_target", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(arrow);
        var hint = GameObject.Find("Tutorial").transform.Find("Text").GetComponent<TextMeshProUGUI>();
        return (PlayerPrefs.GetString(PlayerDataKeys.TutorialState), hint.text, target ? target.name : null);
    }
}
