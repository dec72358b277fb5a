// The example host: plays Unity's part. It loads the boot scene, ticks frames at a fixed step and prints
// what the game logs; the player's progress is kept in playerprefs.json, so a new run resumes it.
using System;
using System.Linq;
using Game.Infrastructure;
using UnityEngine;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Zenject;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
        PlayerPrefs.FilePath = "playerprefs.json";
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Host.Frame();
        var boot = Scenes.Find<SceneContext>().Container;
        boot.Resolve<LevelEvents>().SceneReady.Subscribe(dto => Console.WriteLine($"SceneReady: {dto.LoadingScene.name}"));
        for (int i = 1; i < frames; i++)
        {
            Host.Frame();
        }
        var data = boot.Resolve<IPlayerDataController>();
        var loaded = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name);
        Console.WriteLine($"After {frames} frames: scenes {string.Join(", ", loaded)}; active {SceneManager.GetActiveScene().name}; " +
                          $"level {data.Level}, real level {data.RealLevelNumber}, money {data.Money}");
        return 0;
    }
}
