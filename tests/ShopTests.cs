/*
 * Boots each shop on a tailored save, walks the player to the shop's spot so its screen opens, and
 * then clicks its buttons or drags items into its slots. Afterwards it checks money, held
 * resources, bought potions and crafted armour. Private button arrays, cells and texts are read by
 * name through Play.Field. Each screen is counted as opening once through OnScreenOpen, and a
 * CanvasGroup alpha of 0 marks it hidden, both before the player enters and after leaving.
 */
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
    /// <summary>
    /// The origin lies outside every shop's spot, so walking there leaves the open shop and hides
    /// its screen.
    /// </summary>
    private static readonly Vector3 Outside = Vector3.zero;

    // Boots on a save holding this money and these resources (indices into the config: 0 wood, 1 stone, 2 iron).
    private static DiContainer Boot(int money, params int[] items)
    {
        // Money is set directly, and each extra argument adds one unit of that resource, so
        // Boot(0, 1, 1, 1, 1, 1) means no money and five stones.
        var saved = new PlayerDataController.Data { money = money };
        saved.inventoryData.items.AddRange(items);
        return Play.Boot(saved: saved);
    }

    private static float Alpha(UIScreen screen) => screen.GetComponent<CanvasGroup>().alpha;

    /// <summary>
    /// Reads the number shown on a cell's dragged item through two private fields: dragItem, then
    /// numberOfRes.
    /// </summary>
    private static string Count(DraggableCell cell) => Play.Field<TMPro.TextMeshProUGUI>(Play.Field<DragItem>(cell, "dragItem"), "numberOfRes").text;

    [Fact]
    public void MarketShowsWhileThePlayerIsInAndSellsWhatThePlayerHoldsWhenWalkingIn()
    {
        // One stone and no wood, holding the axe.
        var boot = Play.Boot(saved: new PlayerDataController.Data { inventoryData = { items = { 1 }, tools = { 1 }, currentTool = 1 } });
        var market = Scenes.Find<UIMarketScreen>();
        var wood = Play.Field<BuyButton[]>(market, "btns")[0].btn;
        var data = boot.Resolve<IPlayerDataController>();
        var opened = 0;
        market.OnScreenOpen.Subscribe(_ => opened++);
        Assert.Equal(0, Alpha(market));
        // Standing at (0, 0, -10) puts the player inside the market.
        Play.Walk(new Vector3(0, 0, -10));
        Assert.True(market.isPlayerHere);
        Assert.Equal(1, opened);
        // With no wood held, the sale gives nothing and money stays 0.
        Play.Click(wood);
        Assert.Equal(0, data.Money);

        Play.Walk(Play.Named<ResourcePropsElement>("Tree").transform.position + new Vector3(0, 0, -1.2f));
        Play.Frames(60);
        var held = Play.Held("Wood");
        Assert.True(held > 0);
        Play.Walk(new Vector3(0, 0, -10));
        Play.Click(wood);

        // Each wood sells for 2, so with 3 held the money would become 6; the one stone is left
        // alone.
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
        var boot = Play.Boot(saved: new PlayerDataController.Data { money = 90, inventoryData = { tools = { 2 }, currentTool = 2 } });
        var data = boot.Resolve<IPlayerDataController>();
        var buttons = Play.Field<SellButton[]>(Scenes.Find<UISpecialShopScreen>(), "btns");
        var rock = Play.Named<ResourcePropsElement>("Rock").transform.position + new Vector3(0, 0, -1.2f);
        Play.Walk(rock);
        Play.Frames(60);
        // The first 60 frames at the rock are expected to give 6 stones, written as 1 + 5.
        Assert.Equal(1 + 5, Play.Held("Stone"));

        Assert.Equal(0, Alpha(Scenes.Find<UISpecialShopScreen>()));
        Play.Walk(new Vector3(10, 0, -10));
        Play.Click(buttons[1].btn);
        // Three speed potions; the fourth is refused, the money being spent.
        for (int i = 0; i < 4; i++)
            Play.Click(buttons[0].btn);
        // The first click plus three speed potions spend exactly the 90, so the fourth speed click
        // finds too little money and is refused, leaving the count at 3.
        Assert.Equal(0, data.Money);
        Assert.Equal(3, data.GetCurrentData().potions.Single(p => p.potionType == PotionType.Speed).number);
        // The gameplay screen's count texts are indexed by the potion type's number, and the speed
        // entry shows the same 3.
        Assert.Equal("3", Scenes.Find<UIGamePlayScreen>().puotionsCount[(int)PotionType.Speed].text.text);
        var stone = Play.Held("Stone");
        Play.Walk(rock);
        Play.Frames(60);
        // The second pass at the rock, over the same 60 frames, is expected to add 6 stones.
        Assert.Equal(stone + 6, Play.Held("Stone"));
        Assert.Empty(Play.Errors);

        // Booting from the JSON saved under PlayerData shows that the count is rebuilt from the
        // save and not carried over from the previous scene.
        Play.Boot(saved: JsonConvert.DeserializeObject<PlayerDataController.Data>(PlayerPrefs.GetString("PlayerData")));
        Assert.Equal("3", Scenes.Find<UIGamePlayScreen>().puotionsCount[(int)PotionType.Speed].text.text);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void GoldFactoryTradesItsResourceForCoinsAtTheBalancePriceAndRefusesTooFew()
    {
        // Four iron and the sword, which mines more at the ore.
        var boot = Play.Boot(saved: new PlayerDataController.Data { inventoryData = { items = { 2, 2, 2, 2 }, tools = { 0 }, currentTool = 0 } });
        var factory = Scenes.Find<UIGoldFactoryScreen>();
        var trade = Play.Field<BuyButton[]>(factory, "btns")[0].btn;
        var data = boot.Resolve<IPlayerDataController>();
        var opened = 0;
        factory.OnScreenOpen.Subscribe(_ => opened++);
        Assert.Equal(0, Alpha(factory));
        Play.Walk(new Vector3(-10, 0, -10));
        Assert.Equal(1, opened);

        Play.Click(trade);
        // Four iron are too few, so the trade leaves money at 0 and all 4 iron held.
        Assert.Equal((0, 4), (data.Money, Play.Held("Iron")));
        Play.Mine("Ore", 5);
        var held = Play.Held("Iron");
        Play.Walk(new Vector3(-10, 0, -10));
        Play.Click(trade);

        // One trade takes 5 iron for 40 coins, 8 a unit. Held is read after mining, so any iron
        // above 5 stays with the player.
        Assert.Equal(40, data.Money);
        Assert.Equal(held - 5, Play.Held("Iron"));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void ForgeShowsTheArmourThatCanBeCraftedAndCraftsIt()
    {
        // No money and five stones.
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
        // With five stones held, the gloves show as craftable and the helmet greyed.
        Assert.True(Greyed("Helmet"));
        Assert.False(Greyed("Gloves"));

        // Stone alone makes nothing; the gloves and stone dragged into the slots make the gloves, which the
        // player wears; the boots then cost more stone than is left. After each craft the next drop shows in its
        // slot, and the stone cell, its last unit dragged into the slot, shows the held count again.
        Play.Drag(stone, area, over: true);
        Play.Click(craft);
        // Stone with no armour in the tool slot crafts nothing, and all 5 stones stay held.
        Assert.Equal(5, Play.Held("Stone"));
        Play.Drag(Cell("Gloves"), area, over: true);
        Assert.Equal(("Gloves", true), (forge.toolCell.item.name, forge.toolCell.item.gameObject.activeSelf));
        Play.Drag(stone, area, over: true);
        Play.Click(craft);
        Assert.Equal(new[] { "Gloves" }, inventory.Armor.Select(a => a.name));
        Assert.True(Play.Player.GetComponent<ArmorController>().leftHandObject[1].activeSelf);
        Play.Drag(Cell("Boots"), area, over: true);
        Assert.Equal(("Boots", true), (forge.toolCell.item.name, forge.toolCell.item.gameObject.activeSelf));
        Play.Drag(stone, area, over: true);
        // The last held stone now sits in the slot, so its cell reads empty until the refused
        // craft gives it back.
        Assert.True(stone.empty);
        Play.Click(craft);

        Assert.Equal(new[] { "Gloves" }, inventory.Armor.Select(a => a.name));
        // The gloves cost 4 of the 5 stones; the 1 left is too few for the boots and greys the
        // gloves again.
        Assert.Equal(5 - 4, Play.Held("Stone"));
        Assert.Equal(("1", false), (Count(stone), stone.empty));
        Assert.True(Greyed("Gloves"));
        Play.Walk(Outside);
        Assert.Equal(0, Alpha(forge));
        Assert.Empty(Play.Errors);
    }
}
