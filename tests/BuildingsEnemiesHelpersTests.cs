using System.Linq;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using WordsCompilerGame.Infrastructure;
using Xunit;
using Zenject;
using CharacterController = Game.Scripts.Character.CharacterController;

// J11–J13: buildings, the enemies a zone spawns, and hired helpers, run in the example's level.
public class BuildingsEnemiesHelpersTests
{
    // J11: the house registers, shows its price against what is held, and money completes it once.
    [Fact]
    public void BuildingShowsItsPriceAndCompletesOnceWhenPaid()
    {
        var boot = Play.Boot();
        var data = boot.Resolve<IPlayerDataController>();
        var house = Play.Named<BuildingView>("House");
        var done = 0;
        house.onComplete.AddListener(() => done++);

        Assert.Equal(BuildingState.Close, data.GetCurrentData().buildings[Building.MainTear1]);
        Play.Give("Wood", 4);
        house.UpdateView();
        Assert.Equal("10/" + Play.Held("Wood"), Play.Field<TextMeshProUGUI>(house, "priceText").text);

        data.IncrementMoney(250);
        house.TryAddResource();
        house.TryAddResource();

        Assert.Equal(1, done);
        Assert.Equal(BuildingState.Open, data.GetCurrentData().buildings[Building.MainTear1]);
        Assert.Empty(Play.Errors);
    }

    // J11: without money the price is taken from the inventory; with energy above 1 a closed building
    // then opens, earns energy and its house price drops to 35%.
    [Fact]
    public void PayingWithResourcesOpensAClosedBuildingWhenThereIsEnergy()
    {
        var boot = Play.Boot();
        var data = boot.Resolve<IPlayerDataController>();
        data.UpdateData(d => d.energy = 2);
        Play.Give("Stone", 5);
        var stone = Play.Held("Stone");

        Play.Named<BuildingZone>("Zone").TryAddResource();

        var buildings = data.GetCurrentData().buildings;
        Assert.Equal(BuildingState.Open, buildings[Building.ZoneStone]);
        Assert.Equal(BuildingState.Open, buildings[Building.MainTear1]);
        Assert.Equal(3, data.GetCurrentData().energy);
        Assert.Equal(35, Scenes.Balance.additiveHouses[0].coinPrice);
        Assert.Equal(stone - 5, Play.Held("Stone"));
        Assert.Empty(Play.Errors);
    }

    // J11: a building saved as open (state 100 >= 90) completes when the level starts.
    [Fact]
    public void SavedOpenBuildingCompletesAtStart()
    {
        var boot = Play.Boot(1);
        boot.Resolve<IPlayerDataController>().UpdateData(d => d.buildings[Building.MainTear1] = BuildingState.Open);
        var completed = new System.Collections.Generic.List<Building>();
        boot.Resolve<LevelEvents>().OnBuildingComplete.Subscribe(completed.Add);

        Play.Frames(10);

        Assert.Equal(new[] { Building.MainTear1 }, completed);
        Assert.Empty(Play.Errors);
    }

    // J12: the zone's build button pays it and its enemies spawn after the delay, inside its bounds, each armed;
    // the player's sword swing makes a hit flash, a death reports the NPC, and 10 s later nothing fails.
    [Fact]
    public void ZoneSpawnsEnemiesThatFlashAndAreRemovedOnDeath()
    {
        var boot = Play.Boot();
        Play.Give("Stone", 5);
        var destroyed = 0;
        boot.Resolve<LevelEvents>().OnNPCDestroy.Subscribe(_ => destroyed++);

        Play.Click(Play.Named<BuildingZone>("Zone").transform.Find("Canvas/Build").GetComponent<Button>());
        Play.Frames(140);
        Assert.Empty(Enemies());
        Play.Frames(20);

        var enemies = Enemies();
        Assert.Equal(2, enemies.Length);
        Assert.All(enemies, e => Assert.InRange(e.transform.position.x, -12f, -8f));
        Assert.All(enemies, e => Assert.NotEqual(ToolType.None, e.GetComponent<ToolController>().ToolType));

        var enemy = enemies[0];
        Play.Player.GetComponent<ToolController>().SetTool(Scenes.Inventory.tools.First(t => t.name == "Sword")); // until the starting tool lands
        for (int i = 0; i < 200 && enemy.characterData.CurrentHp == 20; i++) Play.Walk(enemy.transform.position, 1);
        Play.Frames(2);
        Assert.True(Shader.GetGlobalFloat("_Time1") > 0);
        Assert.Equal(10, enemy.characterData.CurrentHp);

        for (int i = 0; i < 200 && enemy; i++) Play.Walk(enemy.transform.position, 1);
        Assert.Equal(1, destroyed);
        Assert.Single(Enemies());
        Play.Frames(510);
        Assert.Empty(Play.Errors);
    }

    // J12: an enemy that spots the player heads for it.
    [Fact]
    public void EnemyTurnsTowardASpottedPlayer()
    {
        var boot = Play.Boot();
        Play.Give("Stone", 5);
        Play.Named<BuildingZone>("Zone").TryAddResource();
        Play.Frames(160);
        var enemy = Enemies()[0];
        var start = enemy.transform.position;

        Play.WalkTo(start + new Vector3(0, 0, 4), 1);
        var from = enemy.transform.position;
        Play.Frames(5);
        var step = enemy.transform.position - from;

        Assert.True(step.z > 0.1f && Mathf.Abs(step.x) < 0.05f, step.ToString());
        Assert.Empty(Play.Errors);
    }

    // J13: walking in opens the shop, hiring takes the price when money suffices, the button counts
    // up and is full at the maximum; walking out closes the shop.
    [Fact]
    public void HelpersShopHiresUntilFull()
    {
        var boot = Play.Boot();
        var data = boot.Resolve<IPlayerDataController>();
        var screen = boot.Resolve<UIHelpersShopScreen>();
        int opened = 0, closed = 0;
        screen.OnScreenOpen.Subscribe(_ => opened++);
        screen.OnScreenClose.Subscribe(_ => closed++);
        var wood = Play.Field<HelperSellButton[]>(screen, "btns")[0];

        Play.WalkTo(new Vector3(-20, 0, 0), 5);
        Assert.Equal(1, opened);

        data.IncrementMoney(120);
        Play.Click(wood.btn);
        Play.Click(wood.btn);
        Assert.Equal(70, data.Money);
        Assert.Equal("1/2", wood.sellItemName.text);

        data.IncrementMoney(30);
        Play.Click(wood.btn);
        Assert.Equal(0, data.Money);
        Assert.Equal(new[] { "Wood", "Wood" }, data.GetCurrentData().helpers);
        Assert.Equal("2/2", wood.sellItemName.text);
        Assert.False(wood.btn.interactable);

        Play.WalkTo(Vector3.zero, 5);
        Assert.Equal(1, closed);
        Assert.Empty(Play.Errors);
    }

    // J13: a saved helper spawns at the spawn point, raises the limit and goes searching, mining and home.
    [Fact]
    public void SavedHelperSpawnsAndMinesItsResourceThenComesHome()
    {
        var boot = Play.Boot(1);
        var data = boot.Resolve<IPlayerDataController>();
        data.UpdateData(d => d.helpers.Add("Wood"));
        Play.Frames(10);

        var helper = Object.FindObjectOfType<HelperController>();
        Assert.NotNull(helper);
        var home = Play.Named<BuildingHelpersController>("HelpersHouse").transform.Find("SpawnPoint").position;
        Assert.Equal(home, helper.Home);
        Assert.Equal(300, data.GetCurrentData().resourceLimits["Wood"]);
        Assert.Equal(ToolType.Axe, helper.GetComponent<ToolController>().ToolType);
        var cameHome = 0;
        helper.OnComingHome.Subscribe(_ => cameHome++);

        Play.Frames(600);
        Assert.True(Vector3.Distance(helper.transform.position, new Vector3(5, home.y, 5)) < 0.6f, helper.transform.position.ToString());
        Play.Frames(1500);
        Assert.Equal(0, cameHome);
        Play.Frames(1000);
        Assert.Equal(1, cameHome);
        Assert.True(Vector3.Distance(helper.transform.position, home) < 0.6f);
        Assert.Empty(Play.Errors);
    }

    private static CharacterController[] Enemies() =>
        Object.FindObjectsOfType<EnemyController>().Select(e => e.GetComponent<CharacterController>()).ToArray();
}
