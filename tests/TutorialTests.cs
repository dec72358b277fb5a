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
    // A new player does what each step asks and no more: mines the stone until the step moves on, defeats the
    // enemies that come, crafts at the workbench, mines the wood each building costs and builds it, and, after a
    // new boot that resumes the saved step, walks through the portal.
    [Fact]
    public void ANewPlayerWhoDoesWhatEachStepAsksReachesTheEnd()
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
        Play.Mine("Rock", 10);
        Assert.Equal(("Part2", "Enemies are coming! Defeat one", "Rock"), Step());
        Assert.Equal(13, Play.Held("Stone"));
        Play.Walk(Vector3.zero);

        // The zone, still unpaid, sends two enemies; the player's swings may take both at once.
        Play.Defeat();
        Assert.Equal(("CraftPick", "Open the workbench and craft a pickaxe", "inventoryBtn"), Step());
        Play.Click(hud.inventoryBtn);
        Play.Click(workbench.craftBtn);
        Assert.Equal(("CraftSword", "Craft a sword", "inventoryBtn"), Step());
        Play.Click(hud.inventoryBtn);
        Play.Click(workbench.craftBtn);
        Assert.Equal(("KillZombie", "Kill the zombie", "Zone"), Step());
        Play.Defeat();
        Assert.Equal(("CraftAxe", "Craft an axe", "inventoryBtn"), Step());
        Play.Click(hud.inventoryBtn);
        Play.Click(workbench.craftBtn);
        Assert.Equal(new[] { "Basic pick", "Pick", "Sword", "Axe" }, boot.Resolve<IInventoryController>().AvailableTools.Select(t => t.name));

        foreach (var (step, text, building) in new[] { ("BuildShop", "Build the shop", "Shop"), ("UpgradeHouse", "Upgrade your house", "House"), ("BuildHouse", "Build a new house", "House2") })
        {
            Assert.Equal((step, text, building), Step());
            Play.Mine("Tree", 10);
            Play.Click(Play.Build(Play.Named<BuildingView>(building)));
        }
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

    // A save at KillZombie with the zone paid: the zone, completed at load, spawns nothing itself, and the step
    // sends the enemy to defeat. A save at CraftPick: the pick crafted right after a hit on the rock takes the
    // stone props while the hit's tweens still run. A save at End: the tutorial stays gone.
    [Fact]
    public void TutorialResumesTheSavedStepAndStaysGoneOnceEnded()
    {
        var sword = new PlayerDataController.Data { buildings = { [Building.ZoneStone] = BuildingState.Open }, inventoryData = { tools = { 0 }, currentTool = 0 } };
        Play.Boot(12, sword, TutorialState.KillZombie);
        Assert.Equal(("KillZombie", "Kill the zombie", "Zone"), Step());
        Play.Defeat();
        Assert.Equal(("CraftAxe", "Craft an axe", "inventoryBtn"), Step());
        Assert.Empty(Play.Errors);

        var boot = Play.Boot(12, new PlayerDataController.Data { inventoryData = { items = { 1, 1, 1 } } }, TutorialState.CraftPick);
        Play.Mine("Rock", 4);
        Play.Click(Scenes.Find<UIHUD>().inventoryBtn);
        Play.Click(boot.Resolve<UIToolCraftScreen>().craftBtn);
        Play.Frames(60);
        Assert.Equal(("CraftSword", "Pickaxe crafted! Now gather wood", "Tree"), Step());
        Assert.Null(GameObject.Find("Rock"));
        Assert.Empty(Play.Errors);

        Play.Boot(12, step: TutorialState.End);
        Assert.Null(Scenes.Find<TutorialController>());
        Assert.Null(Hand());
        Assert.Empty(Play.Errors);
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
