using System.Linq;
using System.Reflection;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using Game.UI;
using Newtonsoft.Json;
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
        Host.Reset();
        Play.Errors.Clear();
        Scenes.Register();
        var saved = new PlayerDataController.Data { money = money };
        saved.inventoryData.items.AddRange(items);
        PlayerPrefs.SetString("PlayerData", JsonConvert.SerializeObject(saved));
        SceneManager.LoadScene("Boot");
        Play.Frames(10);
        return Play.Container("Boot");
    }

    private static float Alpha(UIScreen screen) => screen.GetComponent<CanvasGroup>().alpha;

    [Fact]
    public void MarketShowsWhileThePlayerIsInAndSellsTheWholeStock()
    {
        var boot = Boot(0, 0, 0, 0, 0, 0, 1);
        var market = Scenes.Find<UIMarketScreen>();
        var data = boot.Resolve<IPlayerDataController>();
        var inventory = boot.Resolve<IInventoryController>();

        var opened = 0;
        market.OnScreenOpen.Subscribe(_ => opened++);
        Play.WalkTo(new Vector3(0, 0, -10));
        Assert.True(market.isPlayerHere);
        Assert.Equal(1, opened);

        Play.Click(Play.Field<BuyButton[]>(market, "btns")[0].btn);

        Assert.Equal(5 * 2, data.Money);
        Assert.Equal(0, Play.Held("Wood"));
        Assert.Equal(1, Play.Held("Stone"));
        Play.WalkTo(Outside);
        Assert.False(market.isPlayerHere);
        Assert.Equal(0, Alpha(market));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void PotionShopSellsAPotionIntoTheGameplayCountsAndItsEffectRuns()
    {
        var boot = Boot(100);
        var shop = Scenes.Find<UISpecialShopScreen>();
        var game = Scenes.Find<UIGamePlayScreen>();
        var data = boot.Resolve<IPlayerDataController>();
        var mining = Play.Player.GetComponent<MiningController>();
        Play.WalkTo(new Vector3(10, 0, -10));
        Assert.True(shop.isPlayerHere);

        Play.Click(Play.Field<SellButton[]>(shop, "btns")[1].btn);

        Assert.Equal(100 - 30, data.Money);
        Assert.Equal(1, data.GetCurrentData().potions.Single(p => p.potionType == PotionType.Mining).number);
        Assert.Equal(1, game.puotionsCount[(int)PotionType.Mining].count);
        Assert.Equal("1", game.puotionsCount[(int)PotionType.Mining].text.text);
        Assert.Equal(1f, mining.MiningBonus);
        game.PotionUsed(PotionType.Mining);
        Play.Frames(1);
        Assert.Equal("0", game.puotionsCount[(int)PotionType.Mining].text.text);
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
        var area = forge.GetComponentInChildren<CraftPointTracker>();
        var craft = Play.Field<UnityEngine.UI.Button>(forge, "craftBtn");
        var cells = Play.Field<ArmorCell[]>(forge, "toolCells");
        var stone = Play.Field<DraggableCell[]>(forge, "resourceCells").Single(c => c.resName == "Stone");
        DraggableCell Cell(string name) => cells.Single(c => c.tool.name == name).cell;
        bool Greyed(string name) => Play.Field<GameObject>(Cell(name), "background").activeSelf;
        var opened = 0;
        forge.OnScreenOpen.Subscribe(_ => opened++);
        Assert.Equal(0, Alpha(forge));
        Play.Walk(new Vector3(20, 0, 0));
        Assert.Equal(1, opened);
        Assert.True(Greyed("Helmet"));
        Assert.False(Greyed("Gloves"));

        // Stone alone makes nothing; the gloves and stone dragged into the slots make the gloves;
        // the boots then cost more stone than is left.
        Play.Drag(stone, area, over: true);
        Play.Click(craft);
        Assert.Equal(5, Play.Held("Stone"));
        Play.Drag(Cell("Gloves"), area, over: true);
        Play.Drag(stone, area, over: true);
        Play.Click(craft);
        Play.Drag(Cell("Boots"), area, over: true);
        Play.Drag(stone, area, over: true);
        Play.Click(craft);

        Assert.Equal(new[] { "Gloves" }, inventory.Armor.Select(a => a.name));
        Assert.Equal(5 - 4, Play.Held("Stone"));
        Assert.True(Greyed("Gloves"));
        Play.Walk(Outside);
        Assert.Equal(0, Alpha(forge));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void ShopsRefuseWhatThePlayerCannotPay()
    {
        var boot = Boot(20, 2, 2, 2, 2);
        var data = boot.Resolve<IPlayerDataController>();

        Play.Click(Play.Field<SellButton[]>(Scenes.Find<UISpecialShopScreen>(), "btns")[2].btn);
        Play.Click(Play.Field<BuyButton[]>(Scenes.Find<UIGoldFactoryScreen>(), "btns")[0].btn);

        Assert.Equal(20, data.Money);
        Assert.Equal(0, data.GetCurrentData().potions.Single(p => p.potionType == PotionType.Attack).number);
        Assert.Equal(4, Play.Held("Iron"));
        Assert.Empty(Play.Errors);
    }
}
