using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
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

    // Starts clean (or from a saved game and tutorial step), boots and runs until the first level is up; returns the boot scene's container.
    public static DiContainer Boot(int frames = 10, PlayerDataController.Data saved = null, TutorialState? step = null)
    {
        Host.Reset();
        Errors.Clear();
        Scenes.Register();
        if (saved != null) PlayerPrefs.SetString("PlayerData", Newtonsoft.Json.JsonConvert.SerializeObject(saved));
        if (step != null) TutorialExtensions.SetEnum(PlayerDataKeys.TutorialState, step.Value);
        SceneManager.LoadScene("Boot");
        Frames(frames);
        return Container("Boot");
    }

    // Boots a new run of a game whose progress is kept in this file, as the example keeps it; a second call resumes it.
    public static DiContainer Run(string prefs)
    {
        Host.Reset();
        Errors.Clear();
        PlayerPrefs.FilePath = prefs;
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Frames(10);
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

    public static T Named<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(x => x.name == name);

    // Reads a serialized field the way the inspector shows it, private or inherited.
    public static T Field<T>(object target, string name)
    {
        for (var type = target.GetType(); ; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) return (T)field.GetValue(target);
        }
    }

    public static int Held(string resource) =>
        Container("Boot").Resolve<IInventoryController>().Items.Where(x => x.Key.name == resource).Sum(x => x.Value);

    // Walks the player to a spot on the ground with joystick drags (its rim is 50 px from its centre), or until told, then lets go.
    public static void Walk(Vector3 to, int most = 1000, System.Func<bool> until = null)
    {
        var joystick = Object.FindObjectOfType<Joystick>();
        for (int i = 0; i < most && Player && !(until?.Invoke() ?? false); i++)
        {
            var left = new Vector2(to.x - Player.transform.position.x, to.z - Player.transform.position.z);
            if (left.magnitude < 0.05f) break;
            joystick.OnDrag(new PointerEventData(null) { position = left.normalized * 50 * System.Math.Min(1, left.magnitude / 0.25f) });
            Frames(1);
        }
        joystick.OnPointerUp(new PointerEventData(null));
        Frames(1);
    }

    // Walks the player after the nearest enemy, swinging at it, until done.
    public static void Chase(System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done() && Player; i++)
        {
            var here = Player.transform.position;
            Walk(Object.FindObjectsOfType<EnemyController>().OrderBy(e => Vector3.Distance(e.transform.position, here)).First().transform.position, 10);
        }
    }

    // Waits for the enemies to come and chases them until none is left.
    public static void Defeat()
    {
        for (int i = 0; i < 500 && !Object.FindObjectOfType<EnemyController>(); i++) Frames(1);
        Chase(() => !Object.FindObjectOfType<EnemyController>());
    }

    // Walks beside a prop and stands there, swinging, until this many of its resource are held.
    public static void Mine(string prop, int number)
    {
        var element = Named<ResourcePropsElement>(prop);
        Walk(element.transform.position + new Vector3(0, 0, -1.2f));
        for (int i = 0; i < 1000 && Held(element._resource.name) < number; i++) Frames(1);
    }

    // The build button on a building's canvas.
    public static Button Build(BuildingView building) => building.GetComponentInChildren<Button>(true);

    // A drag from a cell as the EventSystem sends it: the finger ends over the drop area or outside it.
    public static void Drag(DraggableCell cell, CraftPointTracker area, bool over)
    {
        var pointer = new PointerEventData(null) { position = new Vector2(100, 100) };
        cell.OnBeginDrag(pointer);
        if (over) area.OnPointerEnter(pointer);
        else area.OnPointerExit(pointer);
        if (cell.isActiveAndEnabled)
        {
            cell.OnDrag(pointer);
            cell.OnEndDrag(pointer);
        }
    }
}
