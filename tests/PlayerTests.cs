/*
 * Boots the game scenes through Play, often from a hand-built PlayerDataController.Data save. It
 * drives the player with joystick events, walking, clicks and frame steps, then reads back
 * position, speed, the held tool, worn armour, mining results and health bars. The small
 * properties look up the player's components on every read, so they follow whichever player object
 * the latest boot created. Each test ends by asserting that Play collected no errors.
 */
using System.Linq;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Craft;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WordsCompilerGame.Infrastructure;
using Xunit;
using CharacterController = Game.Scripts.Character.CharacterController;

// J6–J9: the player moves, holds a tool and armour, mines, loses and regains health.
public class PlayerTests
{
    private static CharacterController Character => Play.Player.GetComponent<CharacterController>();

    private static DamageDetector Detector => Play.Player.GetComponentInChildren<DamageDetector>();

    private static ToolController Hand => Play.Player.GetComponent<ToolController>();

    /// <summary>
    /// Looks the tool up by name in the scene's inventory config; First throws
    /// InvalidOperationException when no tool has that name.
    /// </summary>
    private static Tool Tool(string name) => Scenes.Inventory.tools.First(t => t.name == name);

    [Fact]
    public void JoystickDragMovesThePlayerInItsViewFrameAndItFallsAndIsKnockedBack()
    {
        Play.Boot();
        var joystick = Object.FindObjectOfType<Joystick>();
        // Turning the player 90 degrees about the vertical axis makes the upward drag below move
        // it along +x, which is what the position checks expect.
        Play.Player.transform.rotation = Quaternion.Euler(0, 90, 0);

        joystick.OnPointerDown(new PointerEventData(null) { position = new Vector2(0, 50) });
        Play.Frames(50);
        joystick.OnPointerUp(new PointerEventData(null));
        Play.Frames(1);

        var moved = Play.Player.transform.position;
        // At speed 5 over the 50 dragged frames, the player is expected to end near x = 5, with z
        // held at 0.
        Assert.InRange(moved.x, 4.8f, 5.01f);
        Assert.InRange(moved.z, -0.01f, 0.01f);

        // The asserted 2.5 is the default 5 times the 0.5 factor; DefaultSpeed restores 5, so the
        // slower speed does not carry into the fall below.
        Character.ScaleSpeed(0.5f);
        Assert.Equal(2.5f, Character.Speed);
        Character.DefaultSpeed();
        Assert.Equal(5f, Character.Speed);

        Play.Player.transform.position = new Vector3(0, 2, 0);
        // Scenes.Set writes the impact field by name to push the player without an enemy. Starting
        // from y = 2, the player must reach the ground at 0 within 60 frames and end 1.5 to 2
        // units along z, well short of the 10 set.
        Scenes.Set(Character, "impact", new Vector3(0, 0, 10));
        Play.Frames(60);
        var landed = Play.Player.transform.position;
        Assert.Equal(0f, landed.y);
        Assert.InRange(landed.z, 1.5f, 2f);
        Assert.Empty(Play.Errors);
    }

    // J7: a new player holds the weakest pick; a player without a tool can't mine; a save owning several tools
    // and armour shows the pieces worn, and a click on the tool panel puts the sword in the hand for this run and
    // the next.
    [Fact]
    public void TheToolPanelPutsTheChosenToolInTheHandAndSavedArmourIsWorn()
    {
        Play.Boot();
        // The default boot puts the basic pick in the hand, so the detector has type Pick and
        // damage 4.
        Assert.Equal(("Basic pick", ToolType.Pick, 4f), (Hand.CurrentTool.Value.name, Detector.ToolType, Detector.damage));
        // An empty save owns no tools, so both the mining controller and the damage detector are
        // switched off.
        Play.Boot(saved: new PlayerDataController.Data());
        Assert.False(Play.Player.GetComponent<MiningController>().enabled || Detector.enabled);

        // Armour 0 and 1 light the first two hat and body objects, while the boots show only their
        // first object.
        var saved = new PlayerDataController.Data { inventoryData = { tools = { 3, 0, 1 }, currentTool = 3, armor = { 0, 1 } } };
        Play.Boot(saved: saved);
        var armour = Play.Player.GetComponent<ArmorController>();
        Assert.Equal(new[] { true, true, false, false, false, false }, armour.hatObject.Select(v => v.activeSelf));
        Assert.Equal(new[] { true, true, false, false, false, false }, armour.bodyObject.Select(v => v.activeSelf));
        Assert.Equal(new[] { true, false, false, false, false, false }, armour.bootsObject.Select(v => v.activeSelf));
        var helmets = new[] { Piece(ArmorType.Head, 3), Piece(ArmorType.Head, 5), Piece(ArmorType.Leg, 2) };
        // The two head pieces do not add up: 7 is one helmet's 5 plus the leg piece's 2, not the
        // 10 that all three would sum to.
        Assert.Equal(7f, armour.EquipAll(helmets.ToList()));

        Play.Click(Scenes.Find<ToolPanel>().GetComponentsInChildren<Button>().Single(b => b.name == "Tool_Sword"));
        Play.Frames(1);
        Assert.Equal(("Sword", ToolType.Sword, 10f), (Hand.CurrentTool.Value.name, Detector.ToolType, Detector.damage));
        // Single throws if there is no ToolView or more than one, so the sword's view must have
        // replaced the pick's rather than being added beside it.
        Assert.Equal("Sword view(Clone)", Play.Player.GetComponentsInChildren<ToolView>().Single().name);
        // Boots from the JSON saved under the PlayerData key, so the sword can only be in hand if
        // the click wrote it to the save.
        Play.Boot(saved: Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerDataController.Data>(PlayerPrefs.GetString("PlayerData")));
        Assert.Equal(("Sword", ToolType.Sword, 10f), (Hand.CurrentTool.Value.name, Detector.ToolType, Detector.damage));
        Assert.Empty(Play.Errors);
    }

    /// <summary>
    /// Builds an Armor object in memory with only its type and defence set, which is enough to pass
    /// to EquipAll.
    /// </summary>
    private static Armor Piece(ArmorType type, float defence)
    {
        var piece = ScriptableObject.CreateInstance<Armor>();
        piece.armorType = type;
        piece.armor = defence;
        return piece;
    }

    [Fact]
    public void APickBesideTheRockSwingsUntilTheRockIsGoneAndOnlyItsToolHitsIt()
    {
        var boot = Play.Boot();
        var rock = Play.Named<ResourcePropsElement>("Rock");
        var parts = rock.GetComponentsInChildren<MeshRenderer>();
        var animator = Play.Player.GetComponentInChildren<Animator>();
        int destroyed = 0;
        rock.OnCharacterDestroy.Subscribe(_ => destroyed++);
        // Raising the basic pick's MiningSpeed to 2 shows up as the animator's speed once the
        // player swings at the rock.
        Tool("Basic pick").MiningSpeed = 2f;
        var tree = Play.Named<ResourcePropsElement>("Tree");
        // Standing 1.2 units short of a prop along z puts the player in reach of it; the rock is
        // approached the same way.
        Play.Walk(tree.transform.position + new Vector3(0, 0, -1.2f));
        Play.Frames(100);
        Assert.Equal(1, Play.Held("Wood"));

        var start = rock.transform.position;
        Play.Walk(start + new Vector3(0, 0, -1.2f));
        Play.Frames(20);
        Assert.Equal(2f, animator.speed);
        Assert.Equal(5, Play.Held("Stone"));
        // The first hit's four drops fly from the rock into the player's hands.
        var drops = Object.FindObjectsOfType<ResourceElement>().Where(d => d.name.StartsWith("Rock drop")).ToArray();
        Assert.Equal(4, drops.Length);
        Assert.All(drops, d =>
            Assert.True(Vector3.Distance(d.transform.position, Play.Player.transform.position) < 1.2f, d.transform.position.ToString()));
        // Play.Mine is given the stone counts 21 and 41. After the first, one of the rock's parts
        // has its second material fully opaque; after the second, two parts do, and the rock has
        // been destroyed exactly once.
        Play.Mine("Rock", 21);
        Assert.Equal(21, Play.Held("Stone"));
        Assert.Equal(1, parts.Count(p => p.sharedMaterials[1].color.a == 1f));
        Play.Mine("Rock", 41);
        Play.Frames(100);

        Assert.Equal(41, Play.Held("Stone"));
        Assert.Equal(1, destroyed);
        Assert.Equal(2, parts.Count(p => p.sharedMaterials[1].color.a == 1f));
        // With the rock gone, nothing touches the detector; after the negative Heal below, three
        // frames bring back exactly one contact.
        Assert.Equal(0, Detector.NumOfContacts());
        // Each hit shakes the rock and pops its scale; both settle back where they started.
        Assert.Equal((start, Vector3.one), (rock.transform.position, rock.transform.localScale));
        rock.Heal(-10, HealType.HP);
        Play.Frames(3);
        Assert.Equal(1, Detector.NumOfContacts());
        Assert.Empty(Play.Errors);
    }

    // J9: an enemy of the zone the player paid for swings at it by itself; the heal house heals 1 point a second;
    // bars hide off screen and show on screen, an enemy's without armour; enough hits kill the player and its bar.
    [Fact]
    public void DamageShowsOnTheBarTheHealHouseHealsAndDeathRemovesPlayerAndBar()
    {
        // A saved player with stone to pay the zone and no tool to fight back.
        Play.Boot(saved: new PlayerDataController.Data { inventoryData = { items = { 1, 1, 1, 1, 1 } } });
        // Five stones (index 1) pay the zone's 5-stone price, and its enemies appear within the
        // 160 frames, each with its own bar.
        Play.Click(Play.Named<BuildingZone>("Zone").transform.Find("Canvas/Build").GetComponent<Button>());
        Play.Frames(160);
        var bars = Object.FindObjectsOfType<CharacterInfoBar>();
        var bar = bars.Single(b => b.target == Play.Player.transform);
        var enemyBars = bars.Where(b => b != bar).ToArray();
        Assert.Equal(2, enemyBars.Length);
        // Before any fight, every enemy bar hides both its health and armour parts.
        Assert.All(enemyBars, b => Assert.False(Shown(b.hp) || Shown(b.armor)));
        int deaths = 0;
        Character.OnCharacterDeath.Subscribe(_ => deaths++);

        // The condition passed to Chase is health below 100. Once it holds, the player's bar shows
        // that health out of 100 along with its armour part, while enemy bars show health only.
        Play.Chase(() => Character.characterData.CurrentHp < 100);
        Assert.Equal((Character.characterData.CurrentHp, 100f), (bar.hp.value, bar.hp.maxValue));
        Assert.True(Shown(bar.hp) && Shown(bar.armor));
        Assert.Contains(enemyBars, b => Shown(b.hp));
        Assert.All(enemyBars, b => Assert.False(Shown(b.armor)));

        Play.Walk(Play.Named<HealBuildingView>("HealHouse").transform.position);
        var hurt = Character.characterData.CurrentHp;
        Play.Frames(250);
        // At 1 point a second, the 250 frames add 5 points, so each frame stands for 0.02 s of
        // play.
        Assert.Equal(hurt + 5, Character.characterData.CurrentHp);
        Assert.False(Shown(bar.hp));
        Play.Walk(Vector3.zero);
        Assert.True(Shown(bar.hp));

        // Both checks rely on Unity's bool conversion for objects: a destroyed player or bar
        // converts to false. The death count of 1 shows the death event fired once.
        Play.Chase(() => !Play.Player);
        Play.Frames(2);
        Assert.Equal(1, deaths);
        Assert.False(Play.Player);
        Assert.False(bar);
        Assert.Empty(Play.Errors);
    }

    /// <summary>
    /// A bar part counts as shown when the slider's parent is active; only the parent's own flag is
    /// read, not its ancestors'.
    /// </summary>
    private static bool Shown(Slider slider) => slider.transform.parent.gameObject.activeSelf;
}
