using System;
using System.Collections.Generic;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using Xunit;
using Zenject;

// J3: money, level and inventory kept in PlayerPrefs through PlayerDataController.
public class PlayerProgressTests : IDisposable
{
    private readonly InventoryConfig _config = ScriptableObject.CreateInstance<InventoryConfig>();

    public PlayerProgressTests()
    {
        Host.Reset();
        _config.craftResources = new[] { Asset<CraftResource>("Wood"), Asset<CraftResource>("Stone") };
        _config.tools = new[] { Asset<Tool>("Axe"), Asset<Tool>("Pick") };
        _config.armors = new[] { Asset<Armor>("Helmet") };
    }

    public void Dispose() => Host.Reset();

    private static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    // A new container stands for a new run: it reads what the last one saved.
    private IPlayerDataController NewRun()
    {
        var container = new DiContainer();
        container.Bind<InventoryConfig>().FromInstance(_config).AsSingle();
        container.Bind<IPlayerDataController>().To<PlayerDataController>().AsSingle();
        return container.Resolve<IPlayerDataController>();
    }

    [Fact]
    public void MoneyIsEarnedAndSpentButNeverPastTheBalance()
    {
        var data = NewRun();
        var seen = new List<int>();
        data.OnMoneyUpdate.Subscribe(_ => seen.Add(data.Money));

        data.IncrementMoney(100);
        Assert.True(data.TryIncrementMoney(30));
        Assert.False(data.TryIncrementMoney(71));

        Assert.Equal(new[] { 100, 70 }, seen);
        Assert.Equal(70, NewRun().Money);
    }

    [Fact]
    public void InventoryIsSavedAndReadBackInANewRun()
    {
        var data = NewRun();
        Assert.Equal(_config.craftResources, data.GetInventoryItems());
        Assert.Null(data.GetCurrentTool());

        var wood = _config.craftResources[0];
        var pick = _config.tools[1];
        data.SaveInventoryData(new List<CraftResource> { wood, wood }, new List<Tool> { pick }, pick,
            new List<Armor> { _config.armors[0] });

        var next = NewRun();
        Assert.Equal(new[] { wood, wood }, next.GetInventoryItems());
        Assert.Equal(new[] { pick }, next.GetInventoryTools());
        Assert.Same(pick, next.GetCurrentTool());
        Assert.Equal(_config.armors, next.GetInventoryArmors());
    }
}
