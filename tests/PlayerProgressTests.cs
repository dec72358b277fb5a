/*
 * Plays a run against a new prefs file in the temp folder, earns money at the market and stones at
 * the rock, and pays the stone zone. It then starts a second run on the same file and checks that
 * money, level number, held items, the zone's built state and the held tool come back. The random
 * file name keeps each test run from reading an earlier run's prefs.
 */
using System.IO;
using Game.Infrastructure;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J3: money, level, buildings and inventory kept in PlayerPrefs through PlayerDataController, so a new run resumes them.
public class PlayerProgressTests
{
    [Fact]
    public void ProgressMadeInPlayIsSavedAndANewRunResumesIt()
    {
        var prefs = Path.Combine(Path.GetTempPath(), "progress-tests-" + Path.GetRandomFileName() + ".json");
        var data = Play.Run(prefs).Resolve<IPlayerDataController>();
        Assert.Equal((0, 2, 1), (data.Money, data.Level, data.RealLevelNumber));
        Play.Walk(Play.Named<ResourcePropsElement>("Rock").transform.position + new Vector3(0, 0, -1.2f));
        Play.Frames(30);
        Play.Walk(new Vector3(0, 0, -10));
        Play.Click(Play.Field<BuyButton[]>(Scenes.Find<UIMarketScreen>(), "btns")[0].btn);
        Assert.Equal(2, data.Money);

        // The zone costs 50 money or 5 stones: the money is refused, the stones pay.
        Play.Click(Play.Named<BuildingZone>("Zone").transform.Find("Canvas/Build").GetComponent<Button>());
        // Two money is far below the 50 asked, so the stones pay instead: the five held go to 0
        // and the money stays 2.
        Assert.Equal((2, 0), (data.Money, Play.Held("Stone")));

        data = Play.Run(prefs).Resolve<IPlayerDataController>();
        // Level stays 2 across both runs, while RealLevelNumber moves from 1 to 2.
        Assert.Equal((2, 2, 2), (data.Money, data.Level, data.RealLevelNumber));
        Assert.Equal((0, 0, 1), (Play.Held("Wood"), Play.Held("Stone"), Play.Held("Iron")));
        var zone = Play.Named<BuildingZone>("Zone");
        Assert.Equal(100, zone.GetComponent<BuildingStateDataController>().State);
        Assert.False(zone.transform.Find("Canvas/Build").gameObject.activeSelf);
        Assert.Equal("Basic pick", Play.Player.GetComponent<ToolController>().CurrentTool.Value.name);
        Assert.Empty(Play.Errors);
    }
}
