using System.Collections.Generic;
using Game.Infrastructure;
using Game.Scripts.InteractiveObjects;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Xunit;

// J2: the portal takes the player to the next level and Restart reloads the current one, the boot and core scenes staying.
public class LevelFlowTests
{
    [Fact]
    public void PortalLoadsAndSavesTheNextLevelAndRestartReloadsIt()
    {
        var boot = Play.Boot();
        var data = boot.Resolve<IPlayerDataController>();
        var ready = new List<string>();
        boot.Resolve<LevelEvents>().SceneReady.Subscribe(dto => ready.Add(dto.LoadingScene.name));

        Play.WalkTo(Object.FindObjectOfType<BuildingPortal>().transform.position);
        Play.Frames(110);

        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.False(SceneManager.GetSceneByName("Level1").IsValid());
        Assert.True(SceneManager.GetSceneByName("Boot").isLoaded && SceneManager.GetSceneByName("Core").isLoaded);
        Assert.Equal(3, data.Level);
        Assert.Equal(2, data.RealLevelNumber);

        Play.WalkTo(new Vector3(0, 0, -30));
        var portal = Object.FindObjectOfType<BuildingPortal>();
        boot.Resolve<ISceneController>().Restart();
        Play.Frames(5);

        Assert.False(portal);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(3, SceneManager.sceneCount);
        Assert.Equal(3, data.Level);
        Assert.Equal(new[] { "Level2", "Level2" }, ready);
        Assert.Empty(Play.Errors);
    }
}
