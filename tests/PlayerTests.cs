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
using Xunit;
using CharacterController = Game.Scripts.Character.CharacterController;

// J6–J10: the player moves, holds a tool and armour, mines, loses and regains health, and gets coins.
public class PlayerTests
{
    private static CharacterController Character => Play.Player.GetComponent<CharacterController>();

    private static DamageDetector Detector => Play.Player.GetComponentInChildren<DamageDetector>();

    private static ToolController Hand => Play.Player.GetComponent<ToolController>();

    private static Tool Tool(string name) => Scenes.Inventory.tools.First(t => t.name == name);

    private static int Coins => Object.FindObjectsOfType<ResourceElement>().Count(r => r.name.StartsWith("Coin"));

    [Fact]
    public void JoystickDragMovesThePlayerInItsViewFrameAndItFallsAndIsKnockedBack()
    {
        Play.Boot();
        var joystick = Object.FindObjectOfType<Joystick>();
        Play.Player.transform.rotation = Quaternion.Euler(0, 90, 0);

        joystick.OnPointerDown(new PointerEventData(null) { position = new Vector2(0, 50) });
        Play.Frames(50);
        joystick.OnPointerUp(new PointerEventData(null));
        Play.Frames(1);

        var moved = Play.Player.transform.position;
        Assert.InRange(moved.x, 4.8f, 5.01f);
        Assert.InRange(moved.z, -0.01f, 0.01f);

        Character.ScaleSpeed(0.5f);
        Assert.Equal(2.5f, Character.Speed);
        Character.DefaultSpeed();
        Assert.Equal(5f, Character.Speed);

        Play.Player.transform.position = new Vector3(0, 2, 0);
        Scenes.Set(Character, "impact", new Vector3(0, 0, 10));
        Play.Frames(60);
        var landed = Play.Player.transform.position;
        Assert.Equal(0f, landed.y);
        Assert.InRange(landed.z, 1.5f, 2f);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void AToolGoesInTheHandAndSwitchesMiningOnAndBoughtArmourIsWorn()
    {
        var boot = Play.Boot();
        var mining = Play.Player.GetComponent<MiningController>();
        var armour = Play.Player.GetComponent<ArmorController>();
        Assert.Null(Hand.CurrentTool.Value);
        Assert.False(mining.enabled);
        Assert.False(Detector.enabled);

        Hand.SetTool(Tool("Pick"));

        Assert.NotNull(Play.Player.GetComponentsInChildren<ToolView>().SingleOrDefault());
        Assert.Equal((ToolType.Pick, 5f), (Detector.ToolType, Detector.damage));
        Assert.True(mining.enabled && Detector.enabled);
        Hand.SetTool(null);
        Assert.Empty(Play.Player.GetComponentsInChildren<ToolView>());
        Assert.False(mining.enabled || Detector.enabled);

        var inventory = boot.Resolve<IInventoryController>();
        for (int i = 0; i < 3; i++) inventory.AddItem(Scenes.Resource("Iron"));
        Assert.True(inventory.TryToBuy(Scenes.Inventory.armors.First(a => a.armorType == ArmorType.Head)));
        Assert.Equal(new[] { true, true, false, false, false, false }, armour.hatObject.Select(v => v.activeSelf));
        Assert.Equal(1, armour.armorHatEquipped);

        var helmets = new[] { Piece(ArmorType.Head, 3), Piece(ArmorType.Head, 5), Piece(ArmorType.Leg, 2) };
        Assert.Equal(7f, armour.EquipAll(helmets.ToList()));
        Assert.Empty(Play.Errors);
    }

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
        Tool("Pick").MiningSpeed = 2f;
        Hand.SetTool(Tool("Axe"));
        Play.Walk(rock.transform.position + new Vector3(0, 0, -1.2f));
        Play.Frames(100);
        Assert.Equal(1, Play.Held("Stone"));

        Hand.SetTool(Tool("Pick"));
        Play.Frames(20);
        Assert.Equal(2f, animator.speed);
        Assert.Equal(6, Play.Held("Stone"));
        Play.Frames(100);
        Assert.Equal(26, Play.Held("Stone"));
        Assert.Equal(1, parts.Count(p => p.sharedMaterials[1].color.a == 1f));
        Play.Frames(150);

        Assert.Equal(51, Play.Held("Stone"));
        Assert.Equal(1, destroyed);
        Assert.Equal(2, parts.Count(p => p.sharedMaterials[1].color.a == 1f));
        Assert.Equal(0, Detector.NumOfContacts());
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
        Play.Boot();
        Play.Give("Stone", 5);
        Play.Click(Play.Named<BuildingZone>("Zone").transform.Find("Canvas/Build").GetComponent<Button>());
        Play.Frames(160);
        var bars = Object.FindObjectsOfType<CharacterInfoBar>();
        var bar = bars.Single(b => b.target == Play.Player.transform);
        var enemyBars = bars.Where(b => b != bar).ToArray();
        Assert.Equal(2, enemyBars.Length);
        Assert.All(enemyBars, b => Assert.False(Shown(b.hp) || Shown(b.armor)));
        int deaths = 0;
        Character.OnCharacterDeath.Subscribe(_ => deaths++);

        ChaseEnemies(() => Character.characterData.CurrentHp < 100);
        Assert.Equal((Character.characterData.CurrentHp, 100f), (bar.hp.value, bar.hp.maxValue));
        Assert.True(Shown(bar.hp) && Shown(bar.armor));
        Assert.Contains(enemyBars, b => Shown(b.hp));
        Assert.All(enemyBars, b => Assert.False(Shown(b.armor)));

        Play.Walk(Play.Named<HealBuildingView>("HealHouse").transform.position);
        var hurt = Character.characterData.CurrentHp;
        Play.Frames(250);
        Assert.Equal(hurt + 5, Character.characterData.CurrentHp);
        Assert.False(Shown(bar.hp));
        Play.Walk(Vector3.zero);
        Assert.True(Shown(bar.hp));

        ChaseEnemies(() => !Play.Player);
        Play.Frames(2);
        Assert.Equal(1, deaths);
        Assert.False(Play.Player);
        Assert.False(bar);
        Assert.Empty(Play.Errors);
    }

    private static bool Shown(Slider slider) => slider.transform.parent.gameObject.activeSelf;

    // Walks the player after the nearest enemy until done.
    private static void ChaseEnemies(System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
        {
            var here = Play.Player.transform.position;
            Play.Walk(Object.FindObjectsOfType<EnemyController>().OrderBy(e => Vector3.Distance(e.transform.position, here)).First().transform.position, 10);
        }
    }

    [Fact]
    public void KillingAnEnemyPaysCoinsThatJumpToThePlayerAndASilverDropGivesOne()
    {
        var boot = Play.Boot();
        var data = boot.Resolve<IPlayerDataController>();
        Play.Container("Level1").Resolve<IEnemySpawner>()
            .Spawn(Play.Named<BuildingZone>("Zone").GetComponent<Collider>(), 1, new CharacterData { StartHp = 15, speed = 2 });
        Play.Frames(1);
        var enemy = Object.FindObjectsOfType<CharacterController>().Single(c => c.name.StartsWith("Enemy"));
        Assert.Equal(2, Object.FindObjectsOfType<CharacterInfoBar>().Length);
        Hand.SetTool(Tool("Sword"));
        var spot = enemy.transform.position;
        Play.WalkTo(new Vector3(spot.x, 0, spot.z - 0.5f), 1);

        Detector.Attack();
        Assert.Equal(0, Coins);
        Detector.Attack();
        Play.Frames(30);

        Assert.False(enemy);
        Assert.Equal(5, data.Money);
        Assert.InRange(Coins, 3, 7);
        var player = Play.Player.transform.localPosition + new Vector3(0, 0.5f, 0);
        Assert.All(Object.FindObjectsOfType<ResourceElement>().Where(r => r.name.StartsWith("Coin")),
            c => Assert.True(Vector3.Distance(player, c.transform.position) < 0.01f));
        Assert.Single(Object.FindObjectsOfType<CharacterInfoBar>());

        int before = Coins;
        boot.Resolve<BalanceConfig>().OnCoinDropSilver.Execute();
        Assert.Equal(before + 1, Coins);
        Assert.Equal(5, data.Money);
        Assert.Empty(Play.Errors);
    }
}
