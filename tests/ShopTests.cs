using System.Linq;
using System.Reflection;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using Game.UI;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

// J14–J17: the market, the potion shop, the gold factory and the forge, entered by walking in.
public class ShopTests
{
    private static readonly Vector3 Outside = Vector3.zero;

    // Boots on a save holding this money and these resources (indices into the config: 0 wood, 1 stone, 2 iron).
    private static DiContainer Boot(int money, params int[] items)
    {
        var saved = new PlayerDataController.Data { money = money };
        saved.inventoryData.items.AddRange(items);
        return Boot(JsonUtility.ToJson(saved));
    }

    // Boots a new run on this save, as PlayerPrefs keeps it.
    private static DiContainer Boot(string save)
    {
        Host.Reset();
        Play.Errors.Clear();
        Scenes.Register();
        PlayerPrefs.SetString("PlayerData", save);
        SceneManager.LoadScene("Boot");
        Play.Frames(10);
        return Play.Container("Boot");
    }

    private static float Alpha(UIScreen screen) => screen.GetComponent<CanvasGroup>().alpha;

    [Fact]
    public void MarketShowsWhileThePlayerIsInAndSellsWhatThePlayerHoldsWhenWalkingIn()
    {
        // One stone and no wood, holding the axe.
        var boot = Boot(JsonUtility.ToJson(new PlayerDataController.Data { inventoryData = { items = { 1 }, tools = { 1 }, currentTool = 1 } }));
        var market = Scenes.Find<UIMarketScreen>();
        var wood = Play.Field<BuyButton[]>(market, "btns")[0].btn;
        var data = boot.Resolve<IPlayerDataController>();
        var opened = 0;
        market.OnScreenOpen.Subscribe(_ => opened++);
        Play.Walk(new Vector3(0, 0, -10));
        Assert.True(market.isPlayerHere);
        Assert.Equal(1, opened);
        Play.Click(wood);
        Assert.Equal(0, data.Money);

        Play.Walk(Play.Named<ResourcePropsElement>("Tree").transform.position + new Vector3(0, 0, -1.2f));
        Play.Frames(60);
        var held = Play.Held("Wood");
        Assert.True(held > 0);
        Play.Walk(new Vector3(0, 0, -10));
        Play.Click(wood);

        Assert.Equal(held * 2, data.Money);
        Assert.Equal(0, Play.Held("Wood"));
        Assert.Equal(1, Play.Held("Stone"));
        Play.Walk(Outside);
        Assert.False(market.isPlayerHere);
        Assert.Equal(0, Alpha(market));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void PotionsBoughtShowTheirSavedCountAfterANewBootAndTheMiningPotionDropsMoreStone()
    {
        var boot = Boot(90);
        var data = boot.Resolve<IPlayerDataController>();
        var buttons = Play.Field<SellButton[]>(Scenes.Find<UISpecialShopScreen>(), "btns");
        var rock = Play.Named<ResourcePropsElement>("Rock").transform.position + new Vector3(0, 0, -1.2f);
        Play.Player.GetComponent<ToolController>().SetTool(Scenes.Inventory.tools.Single(t => t.name == "Pick")); // until the starting tool lands
        Play.Walk(rock);
        Play.Frames(60);
        Assert.Equal(1 + 5, Play.Held("Stone"));

        Play.Walk(new Vector3(10, 0, -10));
        Play.Click(buttons[1].btn);
        // Three speed potions; the fourth is refused, the money being spent.
        for (int i = 0; i < 4; i++)
            Play.Click(buttons[0].btn);
        Assert.Equal(0, data.Money);
        Assert.Equal(3, data.GetCurrentData().potions.Single(p => p.potionType == PotionType.Speed).number);
        Assert.Equal("3", Scenes.Find<UIGamePlayScreen>().puotionsCount[(int)PotionType.Speed].text.text);
        var stone = Play.Held("Stone");
        Play.Walk(rock);
        Play.Frames(60);
        Assert.Equal(stone + 6, Play.Held("Stone"));
        Assert.Empty(Play.Errors);

        Boot(PlayerPrefs.GetString("PlayerData"));
        Assert.Equal("3", Scenes.Find<UIGamePlayScreen>().puotionsCount[(int)PotionType.Speed].text.text);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void GoldFactoryTradesItsResourceForCoinsAtTheBalancePrice()
    {
        var boot = Boot(0, 2, 2, 2, 2, 2, 2);
        var factory = Scenes.Find<UIGoldFactoryScreen>();
        var data = boot.Resolve<IPlayerDataController>();
        var inventory = boot.Resolve<IInventoryController>();
        var opened = 0;
        factory.OnScreenOpen.Subscribe(_ => opened++);
        Play.WalkTo(new Vector3(-10, 0, -10));
        Assert.Equal(1, opened);

        Play.Click(Play.Field<BuyButton[]>(factory, "btns")[0].btn);

        Assert.Equal(40, data.Money);
        Assert.Equal(6 - 5, Play.Held("Iron"));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void ForgeShowsTheArmourThatCanBeCraftedAndCraftsIt()
    {
        var boot = Boot(0, 1, 1, 1, 1, 1);
        var forge = Scenes.Find<UIArmorCraftScreen>();
        var inventory = boot.Resolve<IInventoryController>();
        var cells = Play.Field<ArmorCell[]>(forge, "toolCells");
        bool Greyed(string name) => Play.Field<GameObject>(cells.Single(c => c.tool.name == name).cell, "background").activeSelf;
        var opened = 0;
        forge.OnScreenOpen.Subscribe(_ => opened++);
        Play.WalkTo(new Vector3(20, 0, 0));
        Assert.Equal(1, opened);
        Assert.True(Greyed("Helmet"));
        Assert.False(Greyed("Gloves"));

        // The drop of the gloves and of stone into the forge's two slots.
        var gloves = Scenes.Inventory.armors.Single(a => a.name == "Gloves");
        forge.toolCell.SetItem(gloves);
        Play.Field<WorkbenchCell>(forge, "resourceCell").SetItem(Scenes.Resource("Stone"));
        Play.Click(Play.Field<UnityEngine.UI.Button>(forge, "craftBtn"));

        Assert.Contains(gloves, inventory.Armor);
        Assert.Equal(5 - 4, Play.Held("Stone"));
        Assert.True(Greyed("Gloves"));
        Play.WalkTo(Outside);
        Assert.Equal(0, Alpha(forge));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void ShopsRefuseWhatThePlayerCannotPay()
    {
        var boot = Boot(20, 2, 2, 2, 2, 1, 1, 1);
        var data = boot.Resolve<IPlayerDataController>();
        var inventory = boot.Resolve<IInventoryController>();

        Play.Click(Play.Field<BuyButton[]>(Scenes.Find<UIGoldFactoryScreen>(), "btns")[0].btn);
        var forge = Scenes.Find<UIArmorCraftScreen>();
        forge.toolCell.SetItem(Scenes.Inventory.armors.Single(a => a.name == "Boots"));
        Play.Field<WorkbenchCell>(forge, "resourceCell").SetItem(Scenes.Resource("Stone"));
        Play.Click(Play.Field<UnityEngine.UI.Button>(forge, "craftBtn"));

        Assert.Equal(20, data.Money);
        Assert.Equal(4, Play.Held("Iron"));
        Assert.Equal(3, Play.Held("Stone"));
        Assert.Empty(inventory.Armor);
        Assert.Empty(Play.Errors);
    }
}
