using System.Collections.Generic;
using Game.Infrastructure;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Xunit;

// J2: the portal takes the player to the next level and past the last one back to the first, Restart reloads the
// current one, the boot and core scenes staying; a new boot loads the saved level.
public class LevelFlowTests
{
    [Fact]
    public void PortalLoadsTheNextLevelGoesRoundPastTheLastAndRestartReloadsIt()
    {
        var boot = Play.Boot();
        var data = boot.Resolve<IPlayerDataController>();
        var ready = new List<string>();
        boot.Resolve<LevelEvents>().SceneReady.Subscribe(dto => ready.Add(dto.LoadingScene.name));

        Play.Walk(Object.FindObjectOfType<BuildingPortal>().transform.position);
        Play.Frames(110);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.False(SceneManager.GetSceneByName("Level1").IsValid());
        Assert.True(SceneManager.GetSceneByName("Boot").isLoaded && SceneManager.GetSceneByName("Core").isLoaded);
        Assert.Equal(3, data.Level);
        Assert.Equal(2, data.RealLevelNumber);

        // The player stands where it stood, off this level's portal, and stays.
        var portal = Object.FindObjectOfType<BuildingPortal>();
        Play.Frames(150);
        Assert.True(portal);
        boot.Resolve<ISceneController>().Restart();
        Play.Frames(5);
        Assert.False(portal);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(3, SceneManager.sceneCount);

        Play.Walk(Object.FindObjectOfType<BuildingPortal>().transform.position);
        Play.Frames(110);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(3, SceneManager.sceneCount);
        Assert.Equal(new[] { "Level2", "Level2", "Level1" }, ready);
        Assert.Empty(Play.Errors);

        boot = Play.Boot(saved: Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerDataController.Data>(PlayerPrefs.GetString("PlayerData")));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(5, boot.Resolve<IPlayerDataController>().RealLevelNumber);
        Assert.Empty(Play.Errors);
    }
}
