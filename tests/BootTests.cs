using System;
using System.Collections.Generic;
using Game.Infrastructure;
using UnityEngine;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Xunit;
using Zenject;

// J1: the boot scene loads the core scene and the saved level through the game's own installers.
public class BootTests : IDisposable
{
    public BootTests() => Host.Reset();

    public void Dispose() => Host.Reset();

    [Fact]
    public void BootLoadsCoreAndTheSavedLevelAndReportsIt()
    {
        var errors = new List<string>();
        Application.logMessageReceived += (condition, stack, type) =>
        {
            if (type == LogType.Exception) errors.Add(condition + stack);
        };
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Host.Frame();
        var boot = Scenes.Find<SceneContext>().Container;
        var ready = new List<string>();
        boot.Resolve<LevelEvents>().SceneReady.Subscribe(dto => ready.Add(dto.LoadingScene.name));

        for (int i = 0; i < 10; i++) Host.Frame();

        Assert.True(SceneManager.GetSceneByName("Core").isLoaded);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Level1" }, ready);
        Assert.Equal(1, boot.Resolve<IPlayerDataController>().RealLevelNumber);
        Assert.Empty(errors);
    }
}
