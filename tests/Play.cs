using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Character;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

// Drives the example host for tests: boots the game from its boot scene and gives the player's input.
public static class Play
{
    public static readonly List<string> Errors = new List<string>();

    static Play()
    {
        Application.logMessageReceived += (condition, stack, type) =>
        {
            if (type == LogType.Exception) Errors.Add(condition + "\n" + stack);
        };
    }

    // Starts clean, boots and runs until the first level is up; returns the boot scene's container.
    public static DiContainer Boot(int frames = 10)
    {
        Host.Reset();
        Errors.Clear();
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Frames(frames);
        return Container("Boot");
    }

    public static DiContainer Container(string scene) =>
        Object.FindObjectsOfType<SceneContext>().First(c => c.gameObject.scene.name == scene).Container;

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    public static void Click(Button button) => button.OnPointerClick(new PointerEventData(null));

    public static PlayerController Player => Object.FindObjectOfType<PlayerController>();

    // Walks the player onto a spot (triggers fire on the next physics steps).
    public static void WalkTo(Vector3 position, int frames = 3)
    {
        Player.transform.position = position;
        Frames(frames);
    }
}
