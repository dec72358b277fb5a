/*
 * Checks the inventory through full runs of the game whose player data is kept in a temporary
 * PlayerPrefs file. Because the file persists, a second Run within the same test resumes what the
 * first one saved. The tests mine a rock, clear items, buy a tool and armour with stone, and are
 * refused a purchase or a removal they cannot cover.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using Xunit;
using Zenject;

// J4 and J5: the booted inventory stacks, removes, clears, buys tools and armour and keeps it all in player data.
public class InventoryTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own random file and starts
    /// with no saved progress.
    /// </summary>
    private readonly string _prefs = Path.Combine(Path.GetTempPath(), "inventory-tests-" + Path.GetRandomFileName() + ".json");

    private DiContainer Run() => Play.Run(_prefs);

    /// <summary>
    /// Builds a separate CraftResource, not the game's own asset. The removal checks below show
    /// that the inventory matches it by name.
    /// </summary>
    private static CraftResource Price(string name, int amount)
    {
        var price = ScriptableObject.CreateInstance<CraftResource>();
        price.name = name;
        price.Amount = amount;
        return price;
    }

    [Fact]
    public void AStoneMinedWithNoneHeldCountsOneEveryChangeIsAnnouncedAndAClearedInventoryStaysClear()
    {
        var inventory = Run().Resolve<IInventoryController>();
        // Standing 1.2 units in front of the rock puts it within the player's swing, and 30 frames
        // mine five stones.
        Play.Walk(Play.Named<ResourcePropsElement>("Rock").transform.position + new Vector3(0, 0, -1.2f));
        Play.Frames(30);
        Assert.Equal(5, Play.Held("Stone"));
        var stones = new List<int>();
        // Subscribing after the mining records only the changes that follow.
        inventory.OnItemsChange.Subscribe(items => stones.Add(items.Where(x => x.Key.name == "Stone").Sum(x => x.Value)));
        inventory.ClearItems();
        Play.Frames(50);
        // ClearItems is announced as 0. The player keeps swinging at the rock, so the next four
        // announcements climb one stone at a time.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, stones);

        // The second run resumes from the file, where the 4 stones mined after the clear were
        // saved.
        inventory = Run().Resolve<IInventoryController>();
        Assert.Equal(4, Play.Held("Stone"));
        inventory.ClearInventory();
        Assert.Empty(inventory.Items);

        // The third run resumes after ClearInventory: there is no current tool, so the damage
        // detector is off.
        Run();
        Assert.Null(Play.Player.GetComponent<ToolController>().CurrentTool.Value);
        Assert.False(Play.Player.GetComponentInChildren<DamageDetector>().enabled);
        Assert.Equal(1, Play.Held("Wood"));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void ToolAndArmourAreBoughtWithTheirPriceAndOwned()
    {
        var container = Run();
        var inventory = container.Resolve<IInventoryController>();
        var bought = new List<string>();
        inventory.OnWeaponChange.Subscribe(tool => bought.Add(tool.name));
        inventory.OnArmorEquip.Subscribe(_ => bought.Add("armour"));
        var axe = Scenes.Inventory.tools.First(t => t.name == "Axe");
        var gloves = Scenes.Inventory.armors.First(a => a.name == "Gloves");
        // A fresh run already holds one stone, as the refusal test shows, so seven stones pay
        // exactly for the axe and the gloves, leaving none.
        for (int i = 0; i < 6; i++) inventory.AddItem(Scenes.Resource("Stone"));

        Assert.True(((InventoryController)inventory).CanBuy(axe));
        Assert.True(inventory.TryToBuy(axe));
        Assert.True(inventory.TryToBuy(gloves));

        Assert.Equal(new[] { "Axe", "armour" }, bought);
        Assert.Equal(0, Play.Held("Stone"));
        // A separate Tool instance that shares the name counts as owned, so ownership is checked
        // by name rather than by reference.
        var sameName = ScriptableObject.CreateInstance<Tool>();
        sameName.name = "Axe";
        Assert.True(inventory.IsToolAvailable(sameName));
        Assert.True(inventory.IsToolAvailable(gloves));
        var data = container.Resolve<IPlayerDataController>();
        // The bought axe is appended after the starting Basic pick.
        Assert.Equal(new[] { "Basic pick", "Axe" }, data.GetInventoryTools().Select(t => t.name));
        Assert.Equal(new[] { gloves }, data.GetInventoryArmors());
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void InventoryRefusesAPurchaseShortOfItsResourceAndARemovalBelowZero()
    {
        var inventory = Run().Resolve<IInventoryController>();
        var pick = Scenes.Inventory.tools.First(t => t.name == "Pick");
        var helmet = Scenes.Inventory.armors.First(a => a.name == "Helmet");
        var bought = 0;
        inventory.OnWeaponChange.Subscribe(_ => bought++);
        inventory.OnArmorEquip.Subscribe(_ => bought++);

        Assert.False(((InventoryController)inventory).CanBuy(pick));
        Assert.False(inventory.TryToBuy(pick));
        Assert.False(inventory.TryToBuy(helmet));
        // Removing 2 stones with 1 held fails and leaves the count as it was. Gold is not held at
        // all, so removing it fails too.
        Assert.False(inventory.TryToRemoveItem(Price("Stone", 2)));
        Assert.False(inventory.TryToRemoveItem(Price("Gold", 1)));

        Assert.Equal(0, bought);
        // The refusals change nothing: no events fire, the starting pick is still the only tool,
        // and no armour is owned.
        Assert.Equal("Basic pick", Assert.Single(inventory.AvailableTools).name);
        Assert.Empty(inventory.Armor);
        Assert.Equal(new[] { 1, 1, 1 }, inventory.Items.Values);
        Assert.True(inventory.TryToRemoveItem(Price("Stone", 1)));
        Assert.Equal(0, Play.Held("Stone"));
    }
}
