using System.Collections.Generic;
using Game.Infrastructure;
using UniRx;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Xunit;

// J1: the boot scene loads the core scene and the saved level through the game's own installers.
public class BootTests
{
    [Fact]
    public void BootLoadsCoreAndTheSavedLevelAndReportsIt()
    {
        var boot = Play.Boot(1);
        var ready = new List<string>();
        boot.Resolve<LevelEvents>().SceneReady.Subscribe(dto => ready.Add(dto.LoadingScene.name));

        Play.Frames(10);

        Assert.True(SceneManager.GetSceneByName("Core").isLoaded);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Level1" }, ready);
        Assert.Equal(1, boot.Resolve<IPlayerDataController>().RealLevelNumber);
        Assert.Empty(Play.Errors);
    }
}
