using System.IO;
using System.Linq;
using System.Reflection;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Xunit;

// J21: the tutorial in the example's level: its saved step, hints, hand and arrow, the events that advance it, its end.
public class TutorialTests
{
    // A new player plays every step: mines the stone, pays the zone and fights, crafts at the workbench, builds
    // the three buildings and walks through the portal; a new boot resumes the saved step.
    [Fact]
    public void ANewPlayerPlaysTheTutorialThroughEveryStepToItsEnd()
    {
        var prefs = Path.Combine(Path.GetTempPath(), "tutorial-tests-" + Path.GetRandomFileName() + ".json");
        var boot = Play.Run(prefs);
        var hud = Scenes.Find<UIHUD>();
        var workbench = boot.Resolve<UIToolCraftScreen>();
        var hint = GameObject.Find("Tutorial").transform.Find("Text").GetComponent<TextMeshProUGUI>();
        var hand = Hand();

        // The hint fades in over 0.6 s, holds 3 s, fades out over 0.8 s and hides; hand and arrow on the stone.
        Assert.Equal(("MineCobblestone", "Mine the stone: collect 10 stones", "Rock"), Step());
        Assert.InRange(hint.color.a, 0.1f, 0.9f);
        Play.Frames(100);
        Assert.Equal(1f, hint.color.a);
        Play.Frames(120);
        Assert.False(hint.gameObject.activeSelf);
        Assert.Equal(GameObject.Find("Rock").transform.position, hand.transform.position);
        var rock = Play.Named<ResourcePropsElement>("Rock");
        Play.Walk(rock.transform.position + new Vector3(0, 0, -1.2f));
        Play.Frames(150);
        Assert.Equal(("Part2", "Enemies are coming! Defeat one", "Rock"), Step());
        Play.Frames(400);
        Assert.True(rock.isPartsHide);

        Play.Click(Play.Build(Play.Named<BuildingZone>("Zone")));
        Play.Frames(160);
        Play.Chase(() => PlayerPrefs.GetString(PlayerDataKeys.TutorialState) != "Part2");
        Play.Walk(Vector3.zero);
        Assert.Equal(("CraftPick", "Open the workbench and craft a pickaxe", "inventoryBtn"), Step());
        Play.Click(hud.inventoryBtn);
        var stone = workbench.resourceCells.Single(c => c.resName == "Stone");
        Play.Drag(stone, workbench.GetComponentInChildren<CraftPointTracker>(), over: true);
        Play.Click(workbench.craftBtn);
        Assert.Equal(("CraftSword", "Craft a sword", "inventoryBtn"), Step());
        Play.Click(hud.inventoryBtn);
        Play.Click(workbench.craftBtn);
        Assert.Equal(("KillZombie", "Kill the zombie", "Enemy(Clone)"), Step());
        Play.Chase(() => PlayerPrefs.GetString(PlayerDataKeys.TutorialState) != "KillZombie");
        Assert.Equal(("CraftAxe", "Craft an axe", "inventoryBtn"), Step());
        Play.Click(hud.inventoryBtn);
        Play.Click(workbench.craftBtn);
        Assert.Equal(new[] { "Basic pick", "Pick", "Sword", "Axe" }, boot.Resolve<IInventoryController>().AvailableTools.Select(t => t.name));

        Assert.Equal(("BuildShop", "Build the shop", "Shop"), Step());
        Play.Click(Play.Build(Play.Named<BuildingView>("Shop")));
        Assert.Equal(("UpgradeHouse", "Upgrade your house", "House"), Step());
        Play.Click(Play.Build(Play.Named<BuildingView>("House")));
        Assert.Equal(("BuildHouse", "Build a new house", "House2"), Step());
        Play.Click(Play.Build(Play.Named<BuildingView>("House2")));
        Assert.Equal(("OpenNewLocation", "Go through the portal to a new location", "Portal"), Step());
        Assert.Empty(Play.Errors);

        Play.Run(prefs);
        Assert.Equal(("OpenNewLocation", "Go through the portal to a new location", "Portal"), Step());
        Play.Walk(Scenes.Find<BuildingPortal>().transform.position);
        Play.Frames(150);
        Assert.Equal("End", PlayerPrefs.GetString(PlayerDataKeys.TutorialState));
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Null(Scenes.Find<TutorialController>());
        Assert.Null(Hand());
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void TutorialResumesTheSavedStepAndStaysGoneOnceEnded()
    {
        Restart(TutorialState.BuildShop);
        Assert.Equal(("BuildShop", "Build the shop", "Shop"), Step());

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
