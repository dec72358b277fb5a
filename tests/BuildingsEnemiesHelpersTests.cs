using System.Linq;
using Game.Infrastructure;
using Game.Configs;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using Game.UI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WordsCompilerGame.Infrastructure;
using Xunit;
using Zenject;
using CharacterController = Game.Scripts.Character.CharacterController;

// J10–J13: buildings, the enemies a zone spawns and their coins, and hired helpers, run in the example's level;
// only the player opens the buildings made for it (J2, J13, J17).
public class BuildingsEnemiesHelpersTests
{
    // J11: the house registers and shows its price against what is held; the zone's build button refuses too
    // little, pays with the stone the player mines, completes once and is gone; a house is paid with money.
    [Fact]
    public void BuildButtonPaysWithResourcesOrMoneyCompletesOnceAndIsGone()
    {
        var boot = Play.Boot(saved: new PlayerDataController.Data { money = 40, inventoryData = { tools = { 3 }, currentTool = 3, items = { 1, 1, 1, 1 } } });
        var data = boot.Resolve<IPlayerDataController>();
        var house = Play.Named<BuildingView>("House");
        var zone = Play.Named<BuildingZone>("Zone");
        var done = 0;
        zone.onComplete.AddListener(() => done++);
        Assert.Equal(BuildingState.Close, data.GetCurrentData().buildings[Building.MainTear1]);
        Assert.Equal("10/0", Play.Field<TextMeshProUGUI>(house, "priceText").text);

        Play.Click(Play.Build(zone));
        Assert.Equal((40, 4, 0), (data.Money, Play.Held("Stone"), done));
        Play.Mine("Rock", 5);
        Play.Click(Play.Build(zone));
        Play.Click(Play.Build(zone));
        Assert.Equal((40, 8 - 5, 1), (data.Money, Play.Held("Stone"), done));
        Assert.False(Play.Build(zone).gameObject.activeInHierarchy);
        Assert.Equal(BuildingState.Open, data.GetCurrentData().buildings[Building.ZoneStone]);
        Play.Click(Play.Build(house));
        Assert.Equal(BuildingState.Close, data.GetCurrentData().buildings[Building.MainTear1]);
        Assert.Empty(Play.Errors);

        data = Play.Boot(saved: new PlayerDataController.Data { money = 100 }).Resolve<IPlayerDataController>();
        Play.Click(Play.Build(Play.Named<BuildingView>("House")));
        Assert.Equal(0, data.Money);
        Assert.Equal(BuildingState.Open, data.GetCurrentData().buildings[Building.MainTear1]);
        Assert.Empty(Play.Errors);
    }

    // J11: with energy above 1 in the save, paying the house while the zone is still closed opens every closed
    // building, the zone too, earns energy and cuts their prices to 35%, and every listener hears of it; a building
    // saved as open completes when the level starts.
    [Fact]
    public void PayingOpensAClosedBuildingWhenThereIsEnergyAndASavedOpenOneCompletesAtStart()
    {
        var boot = Play.Boot(saved: new PlayerDataController.Data { energy = 2, money = 100 });
        var data = boot.Resolve<IPlayerDataController>();
        var completed = new System.Collections.Generic.List<Building>();
        boot.Resolve<LevelEvents>().OnBuildingComplete.Subscribe(completed.Add);

        Play.Click(Play.Build(Play.Named<BuildingView>("House")));

        Assert.All(data.GetCurrentData().buildings.Values, s => Assert.Equal(BuildingState.Open, s));
        Assert.Equal(5, data.GetCurrentData().energy);
        Assert.Equal(new[] { 100, 35, 35, 17 }, Scenes.Balance.additiveHouses.Select(h => h.coinPrice));
        Assert.Equal(new[] { Building.MainTear1 }, completed);
        Assert.Empty(Play.Errors);

        var saved = new PlayerDataController.Data { buildings = { [Building.MainTear1] = BuildingState.Open } };
        boot = Play.Boot(1, saved);
        completed.Clear();
        boot.Resolve<LevelEvents>().OnBuildingComplete.Subscribe(completed.Add);
        Play.Frames(10);
        Assert.Equal(new[] { Building.MainTear1 }, completed);
        Assert.False(Play.Build(Play.Named<BuildingView>("House")).gameObject.activeInHierarchy);
        Assert.Empty(Play.Errors);
    }

    // J12 and J10: the zone's build button pays it and its enemies spawn after the delay, inside its bounds, each
    // armed; the player's sword swing makes a hit flash; a death reports the NPC, pays the coins, which jump to the
    // player, and removes the body and its bar; 10 s later nothing fails. A silver drop gives one coin.
    [Fact]
    public void ZoneSpawnsEnemiesThatFlashAndAreRemovedOnDeathPayingCoins()
    {
        var boot = Play.Boot(saved: new PlayerDataController.Data { inventoryData = { tools = { 0 }, currentTool = 0, items = { 1, 1, 1, 1, 1 } } });
        var data = boot.Resolve<IPlayerDataController>();
        var destroyed = 0;
        var player = Vector3.zero;
        boot.Resolve<LevelEvents>().OnNPCDestroy.Subscribe(_ =>
        {
            destroyed++;
            player = Play.Player.transform.localPosition + new Vector3(0, 0.5f, 0);
        });

        Play.Click(Play.Build(Play.Named<BuildingZone>("Zone")));
        Play.Frames(140);
        Assert.Empty(Enemies());
        Play.Frames(20);

        var enemies = Enemies();
        Assert.Equal(2, enemies.Length);
        Assert.All(enemies, e => Assert.InRange(e.transform.position.x, -12f, -8f));
        Assert.All(enemies, e => Assert.NotEqual(ToolType.None, e.GetComponent<ToolController>().ToolType));
        // Each wears its random skin, kept and bound to the enemy's own rig.
        Assert.All(enemies, e =>
        {
            var skin = Play.Field<SkinnedMeshRenderer>(e.GetComponent<EnemyController>(), "mesh");
            Assert.True(skin && skin.bones.Single() == e.transform.Find("Hips"));
        });
        Assert.Equal(3, Object.FindObjectsOfType<CharacterInfoBar>().Length);
        Assert.Equal(0, Coins);

        var enemy = enemies[0];
        for (int i = 0; i < 200 && enemy.characterData.CurrentHp == 20; i++) Play.Walk(enemy.transform.position, 1);
        Play.Frames(2);
        Assert.True(Shader.GetGlobalFloat("_Time1") > 0);
        Assert.Equal(10, enemy.characterData.CurrentHp);

        for (int i = 0; i < 200 && enemy; i++) Play.Walk(enemy.transform.position, 1);
        Play.Frames(30);
        Assert.Equal(1, destroyed);
        Assert.Single(Enemies());
        Assert.Equal(5, data.Money);
        Assert.InRange(Coins, 3, 7);
        Assert.All(Object.FindObjectsOfType<ResourceElement>().Where(r => r.name.StartsWith("Coin")),
            c => Assert.True(Vector3.Distance(player, c.transform.position) < 0.01f));
        Assert.Equal(2, Object.FindObjectsOfType<CharacterInfoBar>().Length);

        int before = Coins;
        boot.Resolve<BalanceConfig>().OnCoinDropSilver.Execute();
        Assert.Equal(before + 1, Coins);
        Assert.Equal(5, data.Money);
        Play.Frames(510);
        Assert.Empty(Play.Errors);
    }

    private static int Coins => Object.FindObjectsOfType<ResourceElement>().Count(r => r.name.StartsWith("Coin"));

    // J12: an enemy that spots the player heads for it.
    [Fact]
    public void EnemyTurnsTowardASpottedPlayer()
    {
        Play.Boot(saved: new PlayerDataController.Data { inventoryData = { items = { 1, 1, 1, 1, 1 } } });
        Play.Click(Play.Build(Play.Named<BuildingZone>("Zone")));
        Play.Frames(160);
        var enemy = Enemies()[0];
        var spotted = false;
        enemy.GetComponentInChildren<TargetDetector>().OnTargetSpoted.Subscribe(_ => spotted = true);
        Play.Walk(enemy.transform.position, until: () => spotted);
        var from = enemy.transform.position;
        Play.Frames(5);
        var step = enemy.transform.position - from;
        var toPlayer = Play.Player.transform.position - from;

        Assert.True(Vector3.Dot(step.normalized, new Vector3(toPlayer.x, 0, toPlayer.z).normalized) > 0.95f, step.ToString());
        Assert.Empty(Play.Errors);
    }

    // J13: walking in opens the shop, hiring takes the price when money suffices, the button counts
    // up and is full at the maximum; walking out closes the shop.
    [Fact]
    public void HelpersShopHiresUntilFull()
    {
        var boot = Play.Boot(saved: new PlayerDataController.Data { money = 120 });
        var data = boot.Resolve<IPlayerDataController>();
        var screen = boot.Resolve<UIHelpersShopScreen>();
        int opened = 0, closed = 0;
        screen.OnScreenOpen.Subscribe(_ => opened++);
        screen.OnScreenClose.Subscribe(_ => closed++);
        var wood = Play.Field<HelperSellButton[]>(screen, "btns")[0];
        Assert.Equal(0, screen.GetComponent<CanvasGroup>().alpha);

        Play.Walk(new Vector3(-20, 0, 0));
        Assert.Equal(1, opened);
        Play.Click(wood.btn);
        Play.Click(wood.btn);
        Assert.Equal(70, data.Money);
        Assert.Equal("1/2", wood.sellItemName.text);
        Play.Walk(Vector3.zero);
        Assert.Equal(1, closed);
        Assert.Empty(Play.Errors);

        boot = Play.Boot(saved: new PlayerDataController.Data { money = 100, helpers = { "Wood" } });
        data = boot.Resolve<IPlayerDataController>();
        wood = Play.Field<HelperSellButton[]>(boot.Resolve<UIHelpersShopScreen>(), "btns")[0];
        Play.Walk(new Vector3(-20, 0, 0));
        Play.Click(wood.btn);
        Assert.Equal(0, data.Money);
        Assert.Equal(new[] { "Wood", "Wood" }, data.GetCurrentData().helpers);
        Assert.Equal("2/2", wood.sellItemName.text);
        Assert.False(wood.btn.interactable);
        Assert.Empty(Play.Errors);
    }

    // J2, J13, J17: for a minute the zone's enemies wander while the player stands far off; none opens the helpers
    // shop or the forge, nor starts the portal.
    [Fact]
    public void OnlyThePlayerOpensTheHelpersShopAndTheForgeAndStartsThePortal()
    {
        var boot = Play.Boot(saved: new PlayerDataController.Data { inventoryData = { items = { 1, 1, 1, 1, 1 } } });
        var opened = 0;
        boot.Resolve<UIHelpersShopScreen>().OnScreenOpen.Subscribe(_ => opened++);
        boot.Resolve<UIArmorCraftScreen>().OnScreenOpen.Subscribe(_ => opened++);
        Play.Click(Play.Build(Play.Named<BuildingZone>("Zone")));
        Play.Walk(new Vector3(20, 0, -20));
        Play.Frames(3000);
        Assert.Equal(2, Enemies().Length);
        Assert.Equal(0, opened);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Empty(Play.Errors);
    }

    // J13: a saved helper spawns at the spawn point, raises the limit and goes searching, mining and home.
    [Fact]
    public void SavedHelperSpawnsAndMinesItsResourceThenComesHome()
    {
        var saved = new PlayerDataController.Data { helpers = { "Wood" } };
        var boot = Play.Boot(saved: saved);
        var data = boot.Resolve<IPlayerDataController>();
        var shop = boot.Resolve<UIHelpersShopScreen>();
        var opened = 0;
        shop.OnScreenOpen.Subscribe(_ => opened++);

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
        Assert.Equal((0, 0f), (opened, shop.GetComponent<CanvasGroup>().alpha));
        Assert.Empty(Play.Errors);
    }

    private static CharacterController[] Enemies() =>
        Object.FindObjectsOfType<EnemyController>().Select(e => e.GetComponent<CharacterController>()).ToArray();
}
