// The host's scenes: what Unity would load from the project's scene and asset files, built in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using Game.Configs;
using Game.Infrastructure.Installers;
using Game.Scripts;
using Game.Scripts.Character;
using Game.Scripts.Chunk;
using Game.Scripts.Craft;
using Game.Scripts.Installers;
using Game.Scripts.InteractiveObjects;
using Game.Scripts.UI;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WordsCompilerGame.Infrastructure.Installers;
using Zenject;
using CharacterController = Game.Scripts.Character.CharacterController;
using Object = UnityEngine.Object;

/// <summary>
/// Builds every host scene in code. Register maps scene names to builder methods. Each builder
/// creates a context GameObject with its installers, adds the scene's objects, and ends with one
/// Filled pass. That pass gives serialized references still unset a blank component, child, sprite,
/// material, event or empty collection. The configs are made once in Register and shared by all the
/// builders, so Register must run before any scene is loaded.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by MakeConfigs. Resource, Boot, Workbench, Forge and Enemy read it, so calling them
    /// before Register dereferences null.
    /// </summary>
    public static InventoryConfig Inventory;
    public static BalanceConfig Balance;
    /// <summary>
    /// Holds the names registered below in build order after the boot scene, and is handed to the
    /// boot scene's config installer.
    /// </summary>
    public static SceneConfig SceneNames;

    /// <summary>
    /// Registers the boot scene (build index 0), the core scene (1) and two levels (2, 3), their portals apart.
    /// </summary>
    public static void Register()
    {
        // The configs are made first, so that the builders, which run later when a scene loads,
        // find Inventory, Balance and SceneNames set.
        MakeConfigs();
        SceneManager.Register("Boot", Boot);
        SceneManager.Register("Core", Core);
        // The two levels are built by the same method and differ only in where the portal stands:
        // z 20 in Level1 and z 30 in Level2.
        SceneManager.Register("Level1", () => Level(new Vector3(0, 0, 20)));
        SceneManager.Register("Level2", () => Level(new Vector3(0, 0, 30)));
    }

    /// <summary>
    /// Matches on the asset name given in MakeConfigs. First throws InvalidOperationException when
    /// no resource has that name, for example Resource("Gold").
    /// </summary>
    public static CraftResource Resource(string name) => Inventory.craftResources.First(x => x.name == name);

    /// <summary>
    /// Returns the first loaded object of that type, or null. Program uses it after the first frame
    /// to reach the boot scene's container.
    /// </summary>
    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    private static void MakeConfigs()
    {
        // These three instances are shared by the inventory list, the tool and armour prices, the
        // shop, helper, house and factory prices. All of them refer to the same objects.
        var wood = Asset<CraftResource>("Wood");
        var stone = Asset<CraftResource>("Stone");
        var iron = Asset<CraftResource>("Iron");
        Inventory = Asset<InventoryConfig>("Inventory config");
        Inventory.craftResources = new[] { wood, stone, iron };
        // Order matters: Enemy arms itself with tools[0], the Sword. Among the picks, Basic pick
        // has the lower damage (4 against 5), so a lowest-damage pick lookup over this array gives
        // index 3.
        Inventory.tools = new[]
        {
            MakeTool("Sword", ToolType.Sword, stone, 5, 10),
            MakeTool("Axe", ToolType.Axe, stone, 3, 5),
            MakeTool("Pick", ToolType.Pick, stone, 3, 5),
            MakeTool("Basic pick", ToolType.Pick, wood, 1, 4),
        };
        // The number before the last argument is the price in the given resource, and the last is
        // the armour value. For example, a Helmet costs 3 iron and gives 2 armour.
        Inventory.armors = new[]
        {
            MakeArmor("Helmet", ArmorType.Head, iron, 3, 2),
            MakeArmor("Chestplate", ArmorType.Body, iron, 5, 4),
            MakeArmor("Gloves", ArmorType.Hand, stone, 4, 1),
            MakeArmor("Boots", ArmorType.Leg, stone, 4, 1),
        };
        Balance = Asset<BalanceConfig>("Balance config");
        Balance.NumberOfCoinsFromEnemy = 5;
        // Each entry trades one unit of a resource for coins: wood 2, stone 3, iron 5.
        Balance.shopPrices = new[]
        {
            new ShopResourcePrice { resourceType = wood, numberOfResource = 1, numberOfCoins = 2 },
            new ShopResourcePrice { resourceType = stone, numberOfResource = 1, numberOfCoins = 3 },
            new ShopResourcePrice { resourceType = iron, numberOfResource = 1, numberOfCoins = 5 },
        };
        // Coin amounts are listed per resource: two steps for wood (50, then 100) and one for
        // stone (80).
        Balance.helpersPrices = new[]
        {
            new HelperPrice { resource = wood, coins = new[] { 50, 100 } },
            new HelperPrice { resource = stone, coins = new[] { 80 } },
        };
        // A price for each building the level places. The tutorial's buildings cost wood, which its axe mines
        // once its pick craft has taken the stone props: 13 mined stones pay the pick (3), the sword (5) and the axe (3).
        Balance.additiveHouses = new[]
        {
            new HousePrice { type = Building.MainTear1, resourcePrice = new ToolTuple { resource = wood, number = 10 }, coinPrice = 100 },
            new HousePrice { type = Building.MainTear2, resourcePrice = new ToolTuple { resource = wood, number = 10 }, coinPrice = 100 },
            new HousePrice { type = Building.Shop, resourcePrice = new ToolTuple { resource = wood, number = 10 }, coinPrice = 100 },
            new HousePrice { type = Building.ZoneStone, resourcePrice = new ToolTuple { resource = stone, number = 5 }, coinPrice = 50 },
        };
        // The gold factory's single trade: 5 iron against 40 coins. Boot reads its resource type
        // for the factory's button.
        Balance.GoldFactoryPrice = new ShopResourcePrice { resourceType = iron, numberOfResource = 5, numberOfCoins = 40 };
        Balance.PotionPrices = new[]
        {
            new PotionPrice { PotionType = PotionType.Speed, price = 20 },
            new PotionPrice { PotionType = PotionType.Mining, price = 30 },
            new PotionPrice { PotionType = PotionType.Attack, price = 40 },
        };
        SceneNames = Asset<SceneConfig>("Scene config");
        // These names match the ones Register gives SceneManager, with Core at build index 1 and
        // the levels at 2 and 3.
        SceneNames.SceneNames = new[] { "Core", "Level1", "Level2" };
    }

    /// <summary>
    /// The icon is a blank sprite named after the tool. The prefab is built through Host.Prefab
    /// around a ToolView object.
    /// </summary>
    private static Tool MakeTool(string name, ToolType type, CraftResource resource, int number, float damage)
    {
        var tool = Asset<Tool>(name);
        tool.toolType = type;
        tool.price = new ToolTuple { resource = resource, number = number };
        tool.damage = damage;
        tool.icon = Blank<Sprite>(name);
        // Filled runs on the view object before it is handed over, so its unset serialized
        // references are already blank objects.
        tool.prefab = Host.Prefab(() => Filled(new GameObject(name + " view")).AddComponent<ToolView>());
        return tool;
    }

    /// <summary>
    /// Armour gets a Standard material where tools get a view prefab; both get a blank icon named
    /// after the piece.
    /// </summary>
    private static Armor MakeArmor(string name, ArmorType type, CraftResource resource, int number, float armor)
    {
        var piece = Asset<Armor>(name);
        piece.armorType = type;
        piece.price = new ToolTuple { resource = resource, number = number };
        piece.armor = armor;
        piece.icon = Blank<Sprite>(name);
        piece.material = new Material(Shader.Find("Standard"));
        return piece;
    }

    /// <summary>
    /// Builds the boot scene. It holds a SceneContext under contract "Boot" with the config
    /// installer carrying the three shared configs and a MenuSceneInstaller, and a canvas holding
    /// every UI screen.
    /// </summary>
    private static void Boot()
    {
        var configs = Asset<ConfigsInstaller>("Config installer");
        configs.sceneConfig = SceneNames;
        configs.inventoryConfig = Inventory;
        configs.balanceConfig = Balance;
        var context = new GameObject("SceneContext");
        var installer = context.AddComponent<MenuSceneInstaller>();
        var scene = context.AddComponent<SceneContext>();
        // Core lists "Boot" in its ParentContractNames, so this context's bindings reach Core and,
        // through Core, the levels.
        scene.ContractNames = new[] { "Boot" };
        scene.ScriptableObjectInstallers = new ScriptableObjectInstaller[] { configs };
        scene.Installers = new MonoInstaller[] { installer };

        // Ui parents each screen to this canvas and gives it a CanvasGroup, which the hiding loop
        // below relies on.
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        Ui<UIMenuScreen>(canvas);
        var hud = Ui<UIHUD>(canvas);
        // One inventory cell per resource, in config order. Each is keyed to its resource and
        // named "<resource> count".
        Set(hud, "cells", Inventory.craftResources.Select(r =>
        {
            var cell = Child(hud.gameObject, r.name + " count").AddComponent<InventoryCell>();
            cell.Resource = r;
            return cell;
        }).ToArray());
        var gameplay = Ui<UIGamePlayScreen>(canvas);
        Set(gameplay, "timeLimit", 120f);
        Set(gameplay, "barPrefab", Host.Prefab(InfoBar));
        // One count text per PotionType value, in enum order, each on a child named "<potion>
        // count".
        gameplay.puotionsCount = Enum.GetValues<PotionType>().Select(p => new PotionCount { text = Child(gameplay.gameObject, p + " count").AddComponent<TextMeshProUGUI>() }).ToArray();
        var workbench = Ui<UIToolCraftScreen>(canvas);
        Workbench(workbench);
        var forge = Ui<UIArmorCraftScreen>(canvas);
        Forge(forge);
        var factory = Ui<UIGoldFactoryScreen>(canvas);
        // BuyButton is built with new, not added as a component, so the generic Fill fills its
        // serialized fields under the "Trade" child. Its resource is the gold factory's, iron.
        Set(factory, "btns", new[] { Fill(new BuyButton { Resource = Balance.GoldFactoryPrice.resourceType }, Child(factory.gameObject, "Trade").transform) });
        var market = Ui<UIMarketScreen>(canvas);
        // One buy button per resource, each filled under a child named after its resource.
        Set(market, "btns", Inventory.craftResources.Select(r => Fill(new BuyButton { Resource = r }, Child(market.gameObject, r.name).transform)).ToArray());
        var shop = Ui<UISpecialShopScreen>(canvas);
        // One sell button per potion price, carrying the type and its name as text.
        Set(shop, "btns", Balance.PotionPrices.Select(p => Fill(new SellButton { potionType = p.PotionType, potionName = p.PotionType.ToString() }, Child(shop.gameObject, p.PotionType.ToString()).transform)).ToArray());
        // These four screens get their close button here. The workbench gets its own close button
        // in Workbench.
        foreach (var screen in new Component[] { forge, factory, market, shop })
        {
            Set(screen, "closeBtn", Child(screen.gameObject, "Close").AddComponent<Button>());
        }
        var helpers = Ui<UIHelpersShopScreen>(canvas);
        Set(helpers, "btns", Balance.helpersPrices.Select(p => Fill(new HelperSellButton { resource = p.resource }, Child(helpers.gameObject, p.resource.name).transform)).ToArray());
        // The screens that the game opens on demand are saved closed.
        foreach (var screen in new Component[] { workbench, forge, factory, market, shop, helpers })
        {
            // Setting alpha to zero hides a screen while its object stays active. Ui gave every
            // screen a CanvasGroup, so GetComponent finds one.
            screen.GetComponent<CanvasGroup>().alpha = 0;
        }
        var panel = Ui<ToolPanel>(canvas);
        // The button prefab is a RectTransform object carrying a CanvasGroup, an Image and a
        // Button. It is filled before it is handed to Host.Prefab.
        Set(panel, "btnPrefab", Host.Prefab(() => Filled(new GameObject("Tool button", typeof(RectTransform)).AddComponent<CanvasGroup>().gameObject.AddComponent<Image>().gameObject).AddComponent<Button>()));
        Ui<FPSCounter>(canvas);
        // Filled runs last, so that every field set above is kept. Fill only replaces references
        // that are null or destroyed.
        Filled(canvas);
    }

    // The workbench: a cell per resource and per tool, the tool and resource slots (their items
    // named as placeholders until something is dropped) and the drop area over them.
    private static void Workbench(UIToolCraftScreen screen)
    {
        // Every resource cell has the same name, "Resource cell". The cells correspond to the
        // resources only by position.
        var root = screen.gameObject;
        screen.resourceCells = Inventory.craftResources.Select(r => Child(root, "Resource cell").AddComponent<DraggableCell>()).ToArray();
        // Each tool cell pairs a draggable cell named after the tool with the tool itself and a
        // lock object named "<tool> lock".
        screen.toolCells = Inventory.tools.Select(t => new ToolCell { cell = Child(root, t.name + " cell").AddComponent<DraggableCell>(), tool = t, lockObj = Child(root, t.name + " lock") }).ToArray();
        screen.toolCell = Slot(root, "ToolCell");
        screen.resourceCell = Slot(root, "ResourceCell");
        screen.craftBtn = Child(root, "Craft").AddComponent<Button>();
        screen.closeBtn = Child(root, "Close").AddComponent<Button>();
        // The drop area gets the very same arrays and slots as the screen, so both refer to one
        // set of components.
        var area = Child(root, "Drop area").AddComponent<CraftPointTracker>();
        Set(area, "resCells", screen.resourceCells);
        Set(area, "toolCells", screen.toolCells.Select(c => c.cell).ToArray());
        Set(area, "toolCell", screen.toolCell);
        Set(area, "resCell", screen.resourceCell);
    }

    // The forge: a cell per armour piece and per resource, the armour and resource slots and the drop area over them.
    private static void Forge(UIArmorCraftScreen screen)
    {
        var root = screen.gameObject;
        // The armour cells are made once and shared, so the screen's toolCells and the drop area's
        // armorCells hold the same DraggableCell instances.
        var armors = Inventory.armors.Select(a => new ArmorCell { tool = a, cell = Child(root, a.name).AddComponent<DraggableCell>() }).ToArray();
        var resources = Inventory.craftResources.Select(r => Child(root, "Resource cell").AddComponent<DraggableCell>()).ToArray();
        // Set finds the field by reflection at any access level and searches base types, so it
        // also reaches fields declared on a base screen class.
        Set(screen, "toolCells", armors);
        Set(screen, "resourceCells", resources);
        var resourceSlot = Slot(root, "ResourceCell");
        screen.toolCell = Slot(root, "ArmorCell");
        Set(screen, "resourceCell", resourceSlot);
        Set(screen, "craftBtn", Child(root, "Craft").AddComponent<Button>());
        var area = Child(root, "Drop area").AddComponent<CraftPointTracker>();
        Set(area, "resCells", resources);
        Set(area, "armorCells", armors.Select(c => c.cell).ToArray());
        Set(area, "armorCell", screen.toolCell);
        Set(area, "resCell", resourceSlot);
    }

    /// <summary>
    /// For example, Slot(root, "ToolCell") creates "ToolCell slot" holding a WorkbenchCell, whose
    /// item is a DragItem on a child named "ToolCell".
    /// </summary>
    private static WorkbenchCell Slot(GameObject parent, string placeholder)
    {
        var slot = Child(parent, placeholder + " slot").AddComponent<WorkbenchCell>();
        slot.item = Child(slot.gameObject, placeholder).AddComponent<DragItem>();
        return slot;
    }

    /// <summary>
    /// Builds the core scene: a context under contract "Core" with MovingCharacterInstaller, two
    /// cameras, a camera rig, a joystick, the player and a coin spawner.
    /// </summary>
    private static void Core()
    {
        var context = new GameObject("SceneContext");
        var installer = context.AddComponent<MovingCharacterInstaller>();
        var scene = context.AddComponent<SceneContext>();
        scene.ContractNames = new[] { "Core" };
        scene.ParentContractNames = new[] { "Boot" };
        scene.Installers = new MonoInstaller[] { installer };

        // The tag is what Camera.main looks for. The camera stands 10 up and 15 back from the
        // origin.
        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, -15);
        camera.AddComponent<Camera>();
        var render = new GameObject("RenderCamera");
        render.AddComponent<Camera>();
        render.AddComponent<ManuallyCameraRenderer>();
        var rig = new GameObject("CameraRig");
        rig.AddComponent<Animator>();
        rig.AddComponent<CameraController>();
        new GameObject("Joystick", typeof(RectTransform)).AddComponent<FixedJoystick>();
        var player = Character(new GameObject("Player"));
        // The player's defaults: 100 hp, 10 armour, speed 5, and a controller 0.5 in radius and 2
        // high.
        Set(player.GetComponent<CharacterController>(), "defaultData", new CharacterData { StartHp = 100, StartArmor = 10, speed = 5, controllerRadius = 0.5f, controllerHeight = 2 });
        player.AddComponent<PlayerController>();
        player.AddComponent<MiningController>();
        var armor = player.AddComponent<ArmorController>();
        // Each armour slot field gets six children named slot plus index, and only index 0 is
        // active. For example, hatObject0 is shown and hatObject1 to hatObject5 are hidden.
        foreach (var slot in new[] { "hatObject", "bodyObject", "leftHandObject", "rightHandObject", "bootsObject" })
        {
            Set(armor, slot, Enumerable.Range(0, 6).Select(i => Shown(Child(player, slot + i), i == 0)).ToArray());
        }
        var coins = new GameObject("CoinSpawner").AddComponent<CoinSpawner>();
        Set(coins, "coin", Host.Prefab(() => new GameObject("Coin").AddComponent<ResourceElement>()));
        // The Filled pass covers these roots and all their children, after the explicit settings
        // above.
        Filled(camera, render, rig, player, coins.gameObject);
    }

    /// <summary>
    /// Builds a level. Its context names Core as parent and no contract of its own. The level holds
    /// resource props, priced buildings, trigger buildings, the helpers house, the tutorial and the
    /// builder.
    /// </summary>
    private static void Level(Vector3 portal)
    {
        var context = new GameObject("SceneContext");
        var installer = context.AddComponent<LevelSceneInstaller>();
        var scene = context.AddComponent<SceneContext>();
        scene.ParentContractNames = new[] { "Core" };
        scene.Installers = new MonoInstaller[] { installer };
        // The prefabs are assigned before the Filled pass, so the filler leaves them as set.
        Set(installer, "enemyPrefab", Host.Prefab(Enemy));
        Set(installer, "helperPrefab", Host.Prefab(Helper));

        // Collects one component from each root, so a single Filled call at the end covers the
        // whole scene.
        var built = new List<Component> { installer };
        built.Add(Prop("Tree", Resource("Wood"), ToolType.Axe, new Vector3(5, 0, 5)));
        built.Add(Prop("Rock", Resource("Stone"), ToolType.Pick, new Vector3(-5, 0, 5)));
        // The rock stands in a group of its own, as a level's props do.
        built.Last().transform.parent = new GameObject("Rocks") { transform = { position = new Vector3(-5, 0, 0) } }.transform;
        // The ore's effective tool is the sword.
        built.Add(Prop("Ore", Resource("Iron"), ToolType.Sword, new Vector3(0, 0, 8)));
        // The tutorial's three buildings: the house it upgrades, a new house and the shop.
        var house = House<BuildingView>("House", 0, new Vector3(10, 0, 0));
        var newHouse = House<BuildingView>("House2", 1, new Vector3(-10, 0, 10));
        var shop = House<BuildingView>("Shop", 2, new Vector3(10, 0, 10));
        // Index 3 is ZoneStone, priced at 5 stone and 50 coins.
        var zone = House<BuildingZone>("Zone", 3, new Vector3(-10, 0, 0));
        Set(zone, "number", 2);
        Set(zone, "data", new CharacterData { StartHp = 20, speed = 2 });
        // The zone's bounds are the 4 by 2 by 4 box that Place added.
        Set(zone, "bounds", zone.GetComponent<Collider>());
        built.AddRange(new Component[] { house, newHouse, shop, zone,
            Trigger<MarketBuildingView>("Market", new Vector3(0, 0, -10)),
            Trigger<SpecialMarketBuildingView>("PotionShop", new Vector3(10, 0, -10)),
            Trigger<GoldFactoryBuildingView>("GoldFactory", new Vector3(-10, 0, -10)),
            Trigger<BuildingForge>("Forge", new Vector3(20, 0, 0)),
            Trigger<BuildingPortal>("Portal", portal),
            Trigger<HealBuildingView>("HealHouse", new Vector3(20, 0, 20)) });
        var helpers = Trigger<BuildingHelpersController>("HelpersHouse", new Vector3(-20, 0, 0));
        Set(helpers, "spawnPoint", Child(helpers.gameObject, "SpawnPoint").transform);
        // Child keeps local coordinates, so with the house unrotated the spawn point lands at
        // (-20, 0, 4) in the world.
        helpers.transform.Find("SpawnPoint").localPosition = new Vector3(0, 0, 4);
        var tutorial = new GameObject("Tutorial").AddComponent<TutorialController>();
        Set(tutorial, "arrow", Child(tutorial.gameObject, "Arrow").AddComponent<Arrow>());
        // GetComponentInChildren returns the Arrow just created, the only one under the tutorial.
        Set(tutorial.GetComponentInChildren<Arrow>(), "damping", 0.1f);
        Set(tutorial, "pulseHand", new GameObject("Hand", typeof(RectTransform)).AddComponent<CanvasGroup>());
        var hint = Child(tutorial.gameObject, "Text").AddComponent<TextMeshProUGUI>();
        // The hint text starts fully transparent.
        hint.color = new Color(1, 1, 1, 0);
        Set(tutorial, "text", hint);
        // The tutorial holds the same views that were placed above, not copies.
        Set(tutorial, "firstBuilding", house);
        Set(tutorial, "secondBuilding", newHouse);
        Set(tutorial, "shopBuilding", shop);
        Set(tutorial, "openZoneBuilding", zone);
        built.AddRange(new Component[] { helpers, tutorial,
            new GameObject("Pig").AddComponent<PigController>(),
            new GameObject("Chunk").AddComponent<ChunkController>(),
            Trigger<BuilderController>("Builder", new Vector3(-20, 0, 20)) });
        // The single Filled pass over every root of the level.
        Filled(built.Select(c => c.gameObject).ToArray());
    }

    // The bar's health and armour sliders, each in its own group that the bar shows and hides.
    private static CharacterInfoBar InfoBar()
    {
        // Builds the bar that Boot hands to the gameplay screen as its prefab.
        var bar = new GameObject("Bar", typeof(RectTransform)).AddComponent<CharacterInfoBar>();
        bar.hp = Child(Child(bar.gameObject, "HpGroup"), "Hp").AddComponent<Slider>();
        bar.armor = Child(Child(bar.gameObject, "ArmorGroup"), "Armor").AddComponent<Slider>();
        Set(bar, "damping", 1f);
        Set(bar, "dy", 2f);
        // The bar's unset references are filled before it is returned. damping and dy are already
        // set, so they stay.
        return Filled(bar.gameObject).GetComponent<CharacterInfoBar>();
    }

    /// <summary>
    /// Builds an enemy: 20 hp, speed 2, armed with tools[0], the Sword, with two looks to pick from
    /// and a trigger sphere that detects the player.
    /// </summary>
    private static CharacterController Enemy()
    {
        var enemy = Character(new GameObject("Enemy"));
        var controller = enemy.GetComponent<CharacterController>();
        Set(controller, "defaultData", new CharacterData { StartHp = 20, speed = 2, controllerRadius = 0.5f, controllerHeight = 2 });
        enemy.AddComponent<MiningController>();
        var ai = enemy.AddComponent<EnemyController>();
        Set(ai, "tool", Inventory.tools[0]);
        // Two looks, each with a Standard material and a skinned-mesh prefab. With no rig given,
        // that mesh's Hips bone is a child of its own object.
        Set(ai, "customs", Enumerable.Range(0, 2).Select(i => new EnemyCustomization
        {
            Material = new Material(Shader.Find("Standard")),
            mesh = Host.Prefab(() => Skinned(new GameObject("Skin" + i), null))
        }).ToList());
        // The body's skin binds to a Hips child of the enemy root itself.
        Set(ai, "mesh", Skinned(Child(enemy, "Body"), enemy));
        var detector = Child(enemy, "Detector").AddComponent<SphereCollider>();
        detector.isTrigger = true;
        detector.radius = 5;
        // The detector is the trigger sphere of radius 5 added just above; Find locates it by
        // name.
        Set(ai, "playerDetector", enemy.transform.Find("Detector").gameObject.AddComponent<TargetDetector>());
        var weapons = enemy.AddComponent<EnemyWeaponCustomizer>();
        // One weapon set holding every config tool, in config order.
        weapons._tools = new List<WeaponsArray> { new WeaponsArray { _tools = Inventory.tools.ToList() } };
        return Filled(enemy).GetComponent<CharacterController>();
    }

    // A skinned mesh bound to a one-bone rig under the given root, or under its own object.
    private static SkinnedMeshRenderer Skinned(GameObject mesh, GameObject rig)
    {
        var skin = mesh.AddComponent<SkinnedMeshRenderer>();
        // With rig null, the bone is made under the mesh object itself. Otherwise it is made under
        // the rig root.
        skin.bones = new[] { Child(rig ?? mesh, "Hips").transform };
        return skin;
    }

    /// <summary>
    /// Builds a helper: 20 hp, speed 3, with a NavMeshAgent, filled before its controller is
    /// returned.
    /// </summary>
    private static HelperController Helper()
    {
        var helper = Character(new GameObject("Helper"));
        Set(helper.GetComponent<CharacterController>(), "defaultData", new CharacterData { StartHp = 20, speed = 3, controllerRadius = 0.5f, controllerHeight = 2 });
        helper.AddComponent<NavMeshAgent>();
        var controller = helper.AddComponent<HelperController>();
        Filled(helper);
        return controller;
    }

    // The characters' controller: the Attack trigger plays a one-second swing whose event at its middle calls Attack.
    private static readonly RuntimeAnimatorController Swing = new RuntimeAnimatorController
    {
        states = { ["Attack"] = new AnimationClip { length = 1f, events = new[] { new AnimationEvent { time = 0.5f, functionName = "Attack" } } } }
    };

    // A character with its own context: the parts that CharacterInstaller binds for it.
    private static GameObject Character(GameObject root)
    {
        // Each character gets its own GameObjectContext, whose only installer is a
        // CharacterInstaller on the same object.
        var context = root.AddComponent<GameObjectContext>();
        context.Installers = new MonoInstaller[] { root.AddComponent<CharacterInstaller>() };
        // Unity's character controller and the game's class of the same name go side by side. The
        // using alias makes the bare name mean the game's class.
        root.AddComponent<UnityEngine.CharacterController>();
        root.AddComponent<CharacterController>();
        root.AddComponent<CharacterAnimationController>();
        root.AddComponent<ToolController>();
        var hand = Child(root, "Hand");
        hand.AddComponent<BoxCollider>().isTrigger = true;
        hand.AddComponent<DamageDetector>();
        // Every character's hand uses this one shared Swing controller instance.
        hand.AddComponent<Animator>().runtimeAnimatorController = Swing;
        root.AddComponent<WeaponPathController>();
        return root;
    }

    /// <summary>
    /// Builds a resource prop: a 2 by 2 by 2 solid box with 10 HP, a ChunkInstaller context, an
    /// effective tool type and a drop prefab named "&lt;name&gt; drop".
    /// </summary>
    private static ResourcePropsElement Prop(string name, CraftResource resource, ToolType tool, Vector3 position)
    {
        var prop = new GameObject(name);
        prop.transform.position = position;
        prop.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        var context = prop.AddComponent<GameObjectContext>();
        context.Installers = new MonoInstaller[] { prop.AddComponent<ChunkInstaller>() };
        var element = prop.AddComponent<ResourcePropsElement>();
        element._resource = resource;
        Set(element, "HP", 10f);
        Set(element, "effectiveType", tool);
        Set(element, "prefab", Host.Prefab(() => new GameObject(name + " drop").AddComponent<ResourceElement>()));
        var view = Child(prop, "View");
        Set(element, "view", view);
        for (int i = 0; i < 2; i++)
        {
            // Each view part gets two Standard materials. The second is fully transparent.
            Child(view, "Part" + i).AddComponent<MeshRenderer>().sharedMaterials =
                new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) { color = new Color(1, 1, 1, 0) } };
        }
        // A separate "Part" child carries the PropElementPart, apart from the view.
        Child(prop, "Part").AddComponent<PropElementPart>();
        return element;
    }

    // A building of the config's house prices, priced as the config holds.
    private static T House<T>(string name, int index, Vector3 position) where T : BuildingView
    {
        // The index must be 0 to 3, the length of additiveHouses. Any other index throws
        // IndexOutOfRangeException.
        var price = Balance.additiveHouses[index];
        var house = Place<T>(name, price.type, position);
        house.price = price.resourcePrice;
        house.goldPrice = price.coinPrice;
        return house;
    }

    /// <summary>
    /// Places a building with a solid 4 by 2 by 4 box and a state controller that records its
    /// Building type.
    /// </summary>
    private static T Place<T>(string name, Building type, Vector3 position) where T : BuildingView
    {
        var building = new GameObject(name);
        building.transform.position = position;
        building.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
        Set(building.AddComponent<BuildingStateDataController>(), "typeOfBuilding", type);
        var view = building.AddComponent<T>();
        // The build button on the building's canvas, and the listeners the inspector holds: a click pays, completion hides it.
        var button = Child(Child(building, "Canvas"), "Build").AddComponent<Button>();
        // A click on the Build button calls the view's TryAddResource.
        button.onClick.AddListener(view.TryAddResource);
        // A new UnityEvent replaces any existing one, so the hide listener is its only listener.
        view.onComplete = new UnityEvent();
        view.onComplete.AddListener(() => button.gameObject.SetActive(false));
        return view;
    }

    /// <summary>
    /// The box is a trigger, so characters pass through it and raise trigger events instead of
    /// being stopped.
    /// </summary>
    private static T Trigger<T>(string name, Vector3 position) where T : Component
    {
        var building = new GameObject(name);
        building.transform.position = position;
        var box = building.AddComponent<BoxCollider>();
        box.size = new Vector3(4, 2, 4);
        box.isTrigger = true;
        return building.AddComponent<T>();
    }

    private static T Ui<T>(GameObject canvas) where T : Component
    {
        // The screen object is named after its component type. SetParent is called without
        // worldPositionStays, so the world position is kept.
        var ui = new GameObject(typeof(T).Name, typeof(RectTransform));
        ui.transform.SetParent(canvas.transform);
        ui.AddComponent<CanvasGroup>();
        return ui.AddComponent<T>();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        // Every child gets a RectTransform, even under 3D objects. Passing false keeps the local
        // position at zero, so the child sits at its parent's origin.
        var child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static GameObject Shown(GameObject view, bool shown)
    {
        view.SetActive(shown);
        return view;
    }

    private static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    // Missing art is a blank placeholder.
    private static T Blank<T>(string name) where T : Object
    {
        if (typeof(T) == typeof(Sprite))
        {
            // The sprite covers a new 1 by 1 texture with its pivot at the corner.
            var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return (T)(Object)sprite;
        }
        return (T)(Object)new Material(Shader.Find("Standard")) { name = name };
    }

    /// <summary>
    /// Reads and writes fields at any access level, for example Set(zone, "number", 2) on a
    /// non-public field.
    /// </summary>
    public static void Set(object target, string field, object value) => FieldOf(target.GetType(), field).SetValue(target, value);

    /// <summary>
    /// Searches from the given type up through its base types, so a derived field hides a base
    /// field of the same name. If no type declares the field, it throws MissingFieldException with
    /// the field name.
    /// </summary>
    private static FieldInfo FieldOf(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                return field;
            }
        }
        throw new MissingFieldException(name);
    }

    /// <summary>
    /// For each root, fills every game MonoBehaviour on it and its children. The owner is the
    /// component's own transform and the depth is 0.
    /// </summary>
    private static GameObject[] Filled(params GameObject[] roots)
    {
        foreach (var root in roots)
        {
            // Passing true includes inactive children, such as the hidden armour views.
            foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true).Where(IsGame))
            {
                Fill(component, component.transform, 0);
            }
        }
        return roots;
    }

    private static GameObject Filled(GameObject root) => Filled(new[] { root })[0];

    private static bool IsGame(object o) => IsGame(o.GetType());

    /// <summary>
    /// A type counts as a game type when it lives in PlayerController's assembly. Unity and Zenject
    /// components are never filled.
    /// </summary>
    private static bool IsGame(Type type) => type.Assembly == typeof(PlayerController).Assembly;

    /// <summary>
    /// Gives each unset serialized reference a blank object, as a prefab's defaults would: a component
    /// the object or its children already hold and no other field of the target uses, else a new child
    /// holding one; a blank sprite or material.
    /// </summary>
    private static object Fill(object target, Transform owner, int depth)
    {
        // Collects every current field value first. A component already held by one field is then
        // not handed to another field of the same type.
        var used = new HashSet<object>();
        // The walk stops at the first base class outside the game assembly, so MonoBehaviour's own
        // fields are never touched.
        for (var type = target.GetType(); type != null && IsGame(type); type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                used.Add(field.GetValue(target));
            }
        }
        for (var type = target.GetType(); type != null && IsGame(type); type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Fields are skipped the way Unity's serializer skips them. Only public or
                // [SerializeField] fields that are not readonly or [NonSerialized] are filled.
                if (field.IsInitOnly || field.IsNotSerialized || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                {
                    continue;
                }
                var value = field.GetValue(target);
                // The Object test uses Unity's overloaded bool, so a destroyed reference counts as
                // unset, just like null.
                if (value == null || value is Object o && !o)
                {
                    var blank = Blank(field.FieldType, field.Name, owner, depth, used);
                    if (blank != null)
                    {
                        field.SetValue(target, blank);
                        // Recording the blank keeps two fields of one type apart. The second field
                        // finds the first's component used and gets its own new child.
                        used.Add(blank);
                    }
                }
                else if (field.FieldType.IsValueType && field.FieldType.IsDefined(typeof(SerializableAttribute)) && IsGame(field.FieldType))
                {
                    // The struct arrives boxed as a copy, so its filled box must be written back
                    // with SetValue. It stays at the same depth.
                    field.SetValue(target, Fill(value, owner, depth));
                }
            }
        }
        return target;
    }

    private static object Blank(Type type, string name, Transform owner, int depth, HashSet<object> used)
    {
        if (type == typeof(GameObject))
        {
            // A GameObject field gets a new child of the owner named after the field.
            return Child(owner.gameObject, name);
        }
        if (typeof(UnityEngine.Events.UnityEvent).IsAssignableFrom(type))
        {
            // UnityEvent fields get a fresh instance from the parameterless constructor.
            return Activator.CreateInstance(type);
        }
        if (type == typeof(Sprite) || type == typeof(Material))
        {
            return type == typeof(Sprite) ? Blank<Sprite>(name) : Blank<Material>(name);
        }
        if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            // Array fields get an empty array, and List fields an empty list.
            return type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type);
        }
        // Non-components and abstract types get null and stay unset. So does any component past
        // depth 3, which caps how deep the chain of new children can go.
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || depth > 3)
        {
            return null;
        }
        // Looks on the owner itself and all its children, inactive ones included, for the first
        // instance of the type, or a subtype, not already held by another field.
        var found = owner.GetComponentsInChildren<Component>(true).FirstOrDefault(c => type.IsInstanceOfType(c) && !used.Contains(c));
        // Injected types are never created. For them the found component, or null, is returned,
        // and a null leaves the field for the context to supply.
        if (found || Injected(type))
        {
            return found;
        }
        var child = Child(owner.gameObject, name);
        // Transform and RectTransform cannot be added, so the field gets the new child's own
        // transform.
        var component = type == typeof(Transform) || type == typeof(RectTransform) ? child.transform : child.AddComponent(type);
        foreach (var behaviour in child.GetComponents<MonoBehaviour>().Where(IsGame))
        {
            // The new child's game behaviours, including the one just added, are filled one level
            // deeper.
            Fill(behaviour, child.transform, depth + 1);
        }
        return component;
    }

    // A part that takes injections belongs to a context and is never made up by the filler.
    private static bool Injected(Type type)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (; type != null; type = type.BaseType)
        {
            // True when any field, property or method of the type or a base type carries [Inject].
            // Private members of base types are reached by the walk itself.
            if (type.GetFields(all).Cast<MemberInfo>().Concat(type.GetProperties(all)).Concat(type.GetMethods(all)).Any(m => m.IsDefined(typeof(InjectAttribute))))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fills a plain serializable object, such as a BuyButton made with new, at depth 0, and
    /// returns it with its type.
    /// </summary>
    private static T Fill<T>(T value, Transform owner) => (T)Fill((object)value, owner, 0);
}
