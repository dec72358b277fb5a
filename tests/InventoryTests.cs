using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

// J4 and J5: the booted inventory stacks, removes, clears, buys tools and armour and keeps it all in player data.
public class InventoryTests
{
    private readonly string _prefs = Path.Combine(Path.GetTempPath(), "inventory-tests-" + Path.GetRandomFileName() + ".json");

    // Boots the game with its progress in a file, so a second call is a new run that resumes it.
    private DiContainer Run()
    {
        Host.Reset();
        PlayerPrefs.FilePath = _prefs;
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Play.Frames(10);
        return Play.Container("Boot");
    }

    private static CraftResource Price(string name, int amount)
    {
        var price = ScriptableObject.CreateInstance<CraftResource>();
        price.name = name;
        price.Amount = amount;
        return price;
    }

    [Fact]
    public void ItemsStackAndAreKeptAcrossRunsUntilTheInventoryIsCleared()
    {
        var inventory = Run().Resolve<IInventoryController>();
        Assert.Equal(1, Play.Held("Wood"));
        var seen = new List<int>();
        inventory.OnItemsChange.Subscribe(items => seen.Add(items[Scenes.Resource("Wood")]));

        inventory.AddItem(Scenes.Resource("Wood"));
        inventory.AddItem(Scenes.Resource("Wood"));
        Assert.Equal(new[] { 2, 3 }, seen);

        inventory = Run().Resolve<IInventoryController>();
        Assert.Equal(3, Play.Held("Wood"));
        Assert.True(inventory.TryToBuy(Scenes.Inventory.tools[1]));

        inventory.ClearInventory();
        Assert.Empty(inventory.Items);
        Assert.Empty(inventory.AvailableTools);

        inventory = Run().Resolve<IInventoryController>();
        Assert.Equal(1, Play.Held("Wood"));
        Assert.Empty(inventory.AvailableTools);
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
        inventory.AddItem(Scenes.Resource("Wood"));
        inventory.AddItem(Scenes.Resource("Wood"));
        for (int i = 0; i < 3; i++) inventory.AddItem(Scenes.Resource("Stone"));

        Assert.True(((InventoryController)inventory).CanBuy(axe));
        Assert.True(inventory.TryToBuy(axe));
        Assert.True(inventory.TryToBuy(gloves));

        Assert.Equal(new[] { "Axe", "armour" }, bought);
        Assert.Equal(0, Play.Held("Wood"));
        Assert.Equal(0, Play.Held("Stone"));
        var sameName = ScriptableObject.CreateInstance<Tool>();
        sameName.name = "Axe";
        Assert.True(inventory.IsToolAvailable(sameName));
        Assert.True(inventory.IsToolAvailable(gloves));
        var data = container.Resolve<IPlayerDataController>();
        Assert.Equal(new[] { axe }, data.GetInventoryTools());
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
        Assert.False(inventory.TryToRemoveItem(Price("Stone", 2)));
        Assert.False(inventory.TryToRemoveItem(Price("Gold", 1)));

        Assert.Equal(0, bought);
        Assert.Empty(inventory.AvailableTools);
        Assert.Empty(inventory.Armor);
        Assert.Equal(new[] { 1, 1, 1 }, inventory.Items.Values);
        Assert.True(inventory.TryToRemoveItem(Price("Stone", 1)));
        Assert.Equal(0, Play.Held("Stone"));
    }
}
