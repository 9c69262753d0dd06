/*
 * Builds the game's Unity scene in code. It first clears state left by an earlier run: the engine,
 * every MetagameEvents callback list and ItemExecutor's subscriber. It then seeds
 * UnityEngine.Random. Everything goes under an inactive root, and private inspector fields are
 * filled by reflection through Set, which walks base classes and throws MissingFieldException for
 * an unknown name. The root is activated last, so every component is built and wired before any of
 * them starts. Panels and command-keyed Buttons are kept for Host to print and click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's Unity scene holds, built in code: the managers, anchors, panels, buttons and prefabs,
/// with their inspector values. The stand-in runs their Awake when the scene is switched on.
/// </summary>
public class Scene
{
    public readonly GameObject Title, LevelIntro, PlayScreen, Sidebar, Inventory, Gameover;
    /// <summary>
    /// Kept in creation order, which is the order in which Host prints the active panels.
    /// </summary>
    public readonly List<GameObject> Panels = new List<GameObject>();
    /// <summary>
    /// Keyed by command word. A second Press with the same word replaces the first.
    /// </summary>
    public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
    public readonly TextMesh Fps;
    public readonly Image TitleImage;
    public readonly MonoInput Input;

    public Scene(int seed)
    {
        Engine.Reset();
        // Each public static MetagameEvents field holds an event whose callbacks are dropped and
        // whose count is zeroed, so listeners added by a previous Scene's objects are not called
        // again.
        foreach (var field in typeof(MetagameEvents).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var gameEvent = field.GetValue(null);
            ((System.Collections.IList)Get(gameEvent, "_callbacks")).Clear();
            Set(gameEvent, "numCallbacks", 0);
        }
        typeof(ItemExecutor).GetField("_subscriber", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Seeded before any component exists, so draws made when the components start follow this
        // seed.
        UnityEngine.Random.InitState(seed);

        var root = new GameObject("Scene");
        root.SetActive(false);
        var prefabs = Child(root, "Prefabs");
        // Stays inactive even after the root is switched on, so the prefab templates never start
        // themselves.
        prefabs.SetActive(false);
        var world = Child(root, "World");
        var managers = Child(root, "Managers");

        // Prefabs
        var actor = Child(prefabs, "Actor").AddComponent<Actor>();
        actor.spriteRenderer = actor.gameObject.AddComponent<SpriteRenderer>();
        actor.BodyAnimation = actor.gameObject.AddComponent<Animation>();
        actor.SpriteAnchor = Child(actor.gameObject, "Sprite Anchor").transform;
        // Fills every slot of the actor's Animations array with an empty clip.
        for (int i = 0; i < actor.Animations.Length; i++) actor.Animations[i] = new AnimationClip();
        var cell = Child(prefabs, "Cell").AddComponent<Cell>();
        cell.spriteRenderer = Child(cell.gameObject, "Floor").AddComponent<SpriteRenderer>();
        // spriteRenderer and _floorSpriteRenderer share the Floor child's renderer.
        Set(cell, "_floorSpriteRenderer", cell.spriteRenderer);
        Set(cell, "_fireSpriteRenderer", Child(cell.gameObject, "Fire").AddComponent<SpriteRenderer>());
        Set(cell, "_airSpriteRenderer", Child(cell.gameObject, "Air").AddComponent<SpriteRenderer>());
        Set(cell, "_fireSprites", new[] { Blank("fire_0"), Blank("fire_1") });
        Set(cell, "_airSprites", new[] { Blank("air_0"), Blank("air_1"), Blank("air_2"), Blank("air_3") });
        var spaceship = Child(prefabs, "Spaceship").AddComponent<Spaceship>();
        Set(spaceship, "_tilePrefab", cell.transform);
        var effect = Child(prefabs, "Effect").AddComponent<Effect>();
        effect.Renderer = effect.gameObject.AddComponent<SpriteRenderer>();

        // Managers
        Add<GameStateManager>(managers);
        Add<GameStatsManager>(managers);
        Add<WorldStateManager>(managers);
        Add<GraphicsManager>(managers);
        Add<PCGManager>(managers);
        var designer = Add<PCGShipDesigner>(managers);
        // Inspector values for PCGShipDesigner's ship size fields.
        Set(designer, "_minShipWidth", 12);
        Set(designer, "_minShipHeight", 13);
        Set(designer, "_shipWidthVariance", 6);
        Set(designer, "_shipAddWidthPerLevel", 6);
        Set(designer, "_shipAddHeightPerLevel", 6);
        Set(designer, "_engineRoomWidth", 4);
        Set(designer, "_engineRoomHeight", 6);
        Add<PCGShipLayoutDesigner>(managers);
        // Data reads each file while the scene is built, so a missing ship_5_5, bridge or engines
        // JSON file throws here.
        Set(Add<PCGShipRoomDesigner>(managers), "_tmxFiles", new[] { Data("ship_5_5"), Data("bridge"), Data("engines") });
        Add<PCGDoorDesigner>(managers);
        Add<PCGWallGenerator>(managers);
        Add<PCGAutotiler>(managers);
        Add<PCGShipDecorator>(managers);
        var spaceshipManager = Add<SpaceshipManager>(managers);
        Set(spaceshipManager, "_spaceshipPrefab", spaceship.transform);
        Set(spaceshipManager, "_worldAnchor", world);
        Set(Add<ActorManager>(managers), "_actorsAnchor", Child(world, "Actors"));
        Add<ActorFactory>(managers);
        Add<PrefabManager>(managers).actorPrefab = actor.transform;
        Add<AirManager>(managers);
        Add<FireManager>(managers);
        var effects = Add<EffectsManager>(managers);
        effects.EffectsAnchor = Child(world, "Effects").transform;
        effects.EffectPrefab = effect.transform;
        var sheets = Add<SpritesheetManager>(managers);
        // The manager's own list starts empty. The three sheets below are children of its object,
        // each with its layout JSON and a blank 1024 by 1024 sprite.
        Set(sheets, "_spritesheets", new Spritesheet[0]);
        foreach (var name in new[] { "default", "gfx", "ship-grey" })
        {
            var sheet = Child(sheets.gameObject, name).AddComponent<Spritesheet>();
            sheet.spritelayout = Data(name);
            sheet.spritesheet = Blank(name);
        }
        var feel = Add<GameFeelManager>(managers);
        feel.slideDelay = 0.1f;
        feel.airflowSuctionDelay = 0.1f;
        var camera = Child(root, "Main Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<CameraManager>();
        // Kept so Host can read holdDelay for a mouse hold.
        Input = Add<MonoInput>(managers);
        Input.Camera = camera;
        Add<GUIAndInputManager>(managers).input = Input;
        Add<InputManager>(managers);
        Add<DirectionalInputHandler>(managers);
        Add<TileClickHandler>(managers);
        Add<ApplicationManager>(managers);
        Fps = Child(root, "FPS").AddComponent<TextMesh>();
        Fps.gameObject.AddComponent<FPS>();

        // Panels
        var canvas = Child(root, "Canvas");
        var intro = Add<StateIntro>(managers);
        // One panel serves as both the intro anchor and the Title field.
        intro.introAnchor = Title = Panel(canvas, "Title");
        Label(Title, "SPACESHIP: your ship burns and leaks air. Reach the exit.");
        TitleImage = Child(Title, "Title Image").AddComponent<Image>();
        TitleImage.sprite = Blank("title", 256, 64);
        TitleImage.rectTransform.sizeDelta = new Vector2(600, 300);
        TitleImage.gameObject.AddComponent<ScaleImageToWidth>();
        Press(Title, "start", "Start", intro.onBtnStartGame);
        var play = Add<StatePlay>(managers);
        play.worldAnchor = world;
        play.PlayScreenAnchor = PlayScreen = Panel(canvas, "Play screen");
        Set(Add<IntroductionManager>(managers), "_introAnchor", LevelIntro = Panel(canvas, "Level intro"));
        Label(LevelIntro, "A new ship. Find the exit before the air runs out. (Escape closes this)");

        var sidebar = Add<SidebarManager>(managers);
        Set(sidebar, "_sidebarAnchor", Sidebar = Panel(canvas, "Sidebar"));
        Label(Sidebar, "Health");
        Set(sidebar, "_healthLabel", Label(Sidebar, ""));
        Label(Sidebar, "Oxygen");
        Set(sidebar, "_oxygenLabel", Label(Sidebar, ""));
        var labels = new[] { "Strip", "Clothe", "Vent Air", "Fill Air", "Thrust", "Cancel" };
        for (int i = 0; i < labels.Length; i++)
        {
            // The command word is the first word in lower case, so Vent Air gives vent. The button
            // is then the Buttons key vent and fills _ventAnchor and _txtVent, the latter with the
            // Text that Press put as its first child.
            var name = labels[i].Split(' ')[0].ToLower();
            // name is declared inside the loop body, so each lambda keeps its own word.
            var button = Press(Sidebar, name, labels[i], () => sidebar.btnSidebarButtonPressed(name));
            Set(sidebar, "_" + name + "Anchor", button.gameObject);
            if (name != "cancel") Set(sidebar, "_txt" + labels[i].Split(' ')[0], button.transform.GetChild(0).GetComponent<Text>());
            // Strip and Clothe start hidden, so Visible reports them absent until the game shows
            // them.
            if (name == "strip" || name == "clothe") button.gameObject.SetActive(false);
        }

        var inventory = Add<InventoryManager>(managers);
        // Inventory sits inside PlayScreen, so it shows only along with it, and Host prints it as
        // a panel of its own.
        Inventory = Panel(PlayScreen, "Inventory");
        var items = Child(Inventory, "Items");
        var handler = Inventory.AddComponent<InventoryButtonHandler>();
        foreach (var name in new[] { "Knife", "Hourglass", "Bomb", "Teleport", "Freeze", "Possession" })
            Set(handler, "_button" + name, Press(items, name, name, () => handler.OnButtonWasPressed(name)).gameObject);
        // The inventory cancel gets no direct listener. Its MonoActionButton with payload cancel
        // is the listener, and the button starts hidden.
        var cancel = Press(Inventory, "item cancel", "Cancel", null);
        var action = cancel.gameObject.AddComponent<MonoActionButton>();
        action.Payload = "cancel";
        cancel.onClick.AddListener(action.OnPress);
        cancel.gameObject.SetActive(false);
        Set(inventory, "_allButtonsAnchor", items);
        Set(inventory, "_buttonCancel", cancel.gameObject);

        var gameover = Add<GameoverManager>(managers);
        Set(gameover, "_popupAnchor", Gameover = Panel(canvas, "Gameover"));
        Label(Gameover, "You died.");
        Press(Gameover, "gameover", "Back to the title", gameover.onBtnGameover);
        Gameover.SetActive(false);

        root.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(GameObject parent) where T : Component
    {
        return Child(parent, typeof(T).Name).AddComponent<T>();
    }

    GameObject Panel(GameObject parent, string name)
    {
        var panel = Child(parent, name);
        panel.AddComponent<RectTransform>();
        Panels.Add(panel);
        return panel;
    }

    static Text Label(GameObject parent, string text)
    {
        var label = Child(parent, "Text").AddComponent<Text>();
        label.text = text;
        return label;
    }

    Button Press(GameObject parent, string command, string label, UnityEngine.Events.UnityAction onClick)
    {
        var button = Child(parent, "Button " + label).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        // The label is the button's first child, which GetChild(0) in the sidebar loop relies on.
        Label(button.gameObject, label);
        if (onClick != null) button.onClick.AddListener(onClick);
        Buttons[command] = button;
        return button;
    }

    /// <summary>A blank placeholder sprite: the game ships no art.</summary>
    static Sprite Blank(string name, int width = 1024, int height = 1024)
    {
        // 24 pixels per unit with a centred pivot. A sprite made with the defaults is 1024 by 1024
        // texels.
        var sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(.5f, .5f), 24);
        sprite.name = name;
        return sprite;
    }

    static TextAsset Data(string name)
    {
        // Reads Data/NAME.json beside the built program and names the asset NAME.
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name + ".json"))) { name = name };
    }

    static FieldInfo Field(object target, string name)
    {
        // Walks the base types because GetField does not return private fields declared on a base
        // class.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) return field;
        }
        // Thrown, naming the runtime type and the field, when no class in the chain has that
        // field.
        throw new MissingFieldException(target.GetType().Name, name);
    }

    static object Get(object target, string name) { return Field(target, name).GetValue(target); }
    static void Set(object target, string name, object value) { Field(target, name).SetValue(target, value); }
}
