/*
 * Builds the two scenes in code: Register gives SceneManager one builder per build index, and each
 * builder makes objects with Make, adds box colliders with Box, hides panels with Hidden and fills
 * the scripts' inspector fields. Item gives an object a box and a Resource, and Prefab also takes
 * it out of the scene so Instantiate can copy it. A parent must be made before its children,
 * because Make attaches each new object to an existing one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes of the build, written as code: the objects, components and inspector values that
/// the scripts look up, wire or touch, and no art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Program.Main registers both builders before it loads index 0, so the menu is the first
        // scene built.
        SceneManager.Register(0, Menu);
        SceneManager.Register(1, Level);
    }

    /// <summary>
    /// Build index 0: the menu with its two panels, four buttons and the music player.
    /// </summary>
    public static void Menu()
    {
        // Program.Play finds this MenuCode with FindObjectOfType for click= lines, so its object
        // must stay active and in the scene.
        MenuCode menu = Make("Menu", "Untagged", 0, 0, 0).AddComponent<MenuCode>();
        menu.menuScreen = Make("MenuScreen", "Untagged", 0, 0, 0);
        // Hidden objects are not live, so neither they nor their children are found or stepped
        // until shown.
        menu.credits = Hidden(Make("Credits", "Untagged", 0, 0, 0));
        menu.controls = Hidden(Make("Controls", "Untagged", 0, 0, 0));
        StartMenu startMenu = menu.gameObject.AddComponent<StartMenu>();
        string[] buttons = { "StartButton", "CreditsButton", "ControlsButton", "QuitButton" };
        startMenu.buttons = new Image[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            // The buttons are children of the menu screen and sit one unit apart, at y 0, -1, -2
            // and -3, in the same order as StartMenu.buttons; hiding the screen hides all four.
            startMenu.buttons[i] = Make(buttons[i], "Untagged", 0, -i, 0, menu.menuScreen).AddComponent<Image>();
        }
        Make("MusicPlayer", "Untagged", 0, 0, 0).AddComponent<BackGroundMusic>();
    }

    /// <summary>
    /// Build index 1: each player walks up its own column, player one's at x -6 and player two's at
    /// x 6, past its harvest node, station, bridge builder and tube, six units apart, to the broken
    /// bridge and its goal.
    /// </summary>
    public static void Level()
    {
        Make("Main Camera", "MainCamera", 0, 20, -10).AddComponent<Camera>();

        AudioManager audioManager = Make("AudioManager", "Untagged", 0, 0, 0).AddComponent<AudioManager>();
        audioManager.source = audioManager.gameObject.AddComponent<AudioSource>();
        string[] clips = { "Pick", "Drop", "Chain", "Charge", "Eat" };
        audioManager.clips = new AudioClip[clips.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            // Each clip carries only a name; there is no sound data.
            audioManager.clips[i] = new AudioClip { name = clips[i] };
        }

        ForcedTutorial tutorial = Make("Tutorial", "Untagged", 0, 0, 0).AddComponent<ForcedTutorial>();
        // A child of the tutorial object, so hiding the tutorial also hides its screen.
        tutorial.tutorialScreen = Make("TutorialScreen", "Untagged", 0, 0, 0, tutorial.gameObject);

        GameObject wood = Prefab("Wood");
        GameObject metal = Prefab("Metal");
        // The spawn points sit in the player columns, 1.5 units beyond the stations at z 6 and the
        // builders at z 12.
        GameObject woodSpawn = Make("WoodSpawn", "Untagged", -6, 0, 7.5f);
        GameObject metalSpawn = Make("MetalSpawn", "Untagged", 6, 0, 7.5f);
        GameObject bridgeSpawnLeft = Make("BridgeSpawnLeft", "Untagged", -6, 0, 13.5f);
        GameObject bridgeSpawnRight = Make("BridgeSpawnRight", "Untagged", 6, 0, 13.5f);

        GameObject playerOne = Player("PlayerOne", -6, out Image barOne);
        PlayerController controller = playerOne.AddComponent<PlayerController>();
        controller.Player = playerOne;
        // With 60 stamina, PlayerController spends 3 a second while moving, which is 0.06 per 0.02
        // s frame, so a full bar lasts 1000 moving frames; at zero it halves these speeds.
        controller.movementStart = 4;
        controller.MovementspeedMax = 6;
        controller.staminaMax = 60;
        controller.staminaBar = barOne;
        GameObject playerTwo = Player("PlayerTwo", 6, out Image barTwo);
        PlayerController2 controllerTwo = playerTwo.AddComponent<PlayerController2>();
        controllerTwo.Player = playerTwo;
        controllerTwo.movementStart = 4;
        controllerTwo.MovementspeedMax = 6;
        controllerTwo.staminaMax = 60;
        controllerTwo.staminaBar = barTwo;

        // The hands are a child of the player, so they keep their offset and follow it.
        ResourcePickUp hands = Hands(playerOne, "PickUpPlayerOne").AddComponent<ResourcePickUp>();
        hands.woodSpawn = woodSpawn.transform;
        hands.metalSpawn = metalSpawn.transform;
        hands.bridgeSpawnLeft = bridgeSpawnLeft.transform;
        hands.bridgeSpawnRight = bridgeSpawnRight.transform;
        hands.woodPlench = Prefab("WorkedWood");
        hands.metalIngot = Prefab("WorkedMetal");
        hands.bridge = Prefab("BridgePiece");
        hands.woodUI = Hidden(Make("WoodIconOne", "Untagged", 0, 0, 0));
        hands.metalUI = Hidden(Make("MetalIconOne", "Untagged", 0, 0, 0));
        hands.plenchUI = Hidden(Make("PlenchIconOne", "Untagged", 0, 0, 0));
        hands.oreUI = Hidden(Make("OreIconOne", "Untagged", 0, 0, 0));

        // Player two shares player one's spawn points and prefabs; only its four icons are its
        // own.
        ResourcePickUp2 handsTwo = Hands(playerTwo, "PickUpPlayerTwo").AddComponent<ResourcePickUp2>();
        handsTwo.woodSpawn = hands.woodSpawn;
        handsTwo.metalSpawn = hands.metalSpawn;
        handsTwo.bridgeSpawnLeft = hands.bridgeSpawnLeft;
        handsTwo.bridgeSpawnRight = hands.bridgeSpawnRight;
        handsTwo.woodPlench = hands.woodPlench;
        handsTwo.metalIngot = hands.metalIngot;
        handsTwo.bridge = hands.bridge;
        handsTwo.woodUI = Hidden(Make("WoodIconTwo", "Untagged", 0, 0, 0));
        handsTwo.metalUI = Hidden(Make("MetalIconTwo", "Untagged", 0, 0, 0));
        handsTwo.plenchUI = Hidden(Make("PlenchIconTwo", "Untagged", 0, 0, 0));
        handsTwo.oreUI = Hidden(Make("OreIconTwo", "Untagged", 0, 0, 0));

        // The Tree at x -8 serves player one's column and the OreRock at x 8 serves player two's.
        Node("Tree", -8, wood);
        Node("OreRock", 8, metal);
        // The stations, builders and tubes are solid boxes; contact with the trigger hands still
        // produces trigger messages, because either side being a trigger is enough.
        Box(Make("WoodStation", "WoodStation", -8, 0, 6), 2, 2, 2, false);
        Box(Make("MetalStation", "MetalStation", 8, 0, 6), 2, 2, 2, false);
        Box(Make("BridgeBuilderLeft", "BridgeBuilderLeft", -8, 0, 12), 2, 2, 2, false).gameObject.AddComponent<BridgeBuilders>();
        Box(Make("BridgeBuilderRight", "BridgeBuilderRight", 8, 0, 12), 2, 2, 2, false).gameObject.AddComponent<BridgeBuilders>();
        Box(Make("TubeOne", "TubeOne", -8, 0, 18), 2, 2, 2, false);
        Box(Make("TubeTwo", "TubeTwo", 8, 0, 18), 2, 2, 2, false);

        BridgeScript bridge = Make("Bridge", "Untagged", 0, 0, 24).AddComponent<BridgeScript>();
        bridge.brokenBridge = Make("BrokenBridgeModel", "Untagged", 0, 0, 24, bridge.gameObject);
        bridge.fixedBridge = Hidden(Make("FixedBridgeModel", "Untagged", 0, 0, 24, bridge.gameObject));
        // The trigger is ten units wide at z 24, across the gap between the two columns.
        Box(Make("BrokenBridgeTrigger", "BrokenBridge", 0, 0, 24, bridge.gameObject), 10, 2, 2, true);

        CheckEnd end = Make("Ending", "Untagged", 0, 0, 0).AddComponent<CheckEnd>();
        // Each goal is a trigger at z 30 at the end of its own column, and CheckEnd holds both
        // checkers.
        end.botChecker = Box(Make("BotGoal", "Untagged", -6, 0, 30), 2, 2, 2, true).gameObject.AddComponent<CheckBot>();
        end.slimeChecker = Box(Make("SlimeGoal", "Untagged", 6, 0, 30), 2, 2, 2, true).gameObject.AddComponent<CheckSlime>();
        end.hearts = Make("Hearts", "Untagged", 0, 0, 0, end.gameObject);
        end.endImage = Hidden(Make("EndImage", "Untagged", 0, 0, 0, end.gameObject));

        // Unlike the prefabs, these items stay in the scene as pickups from the start.
        Item(Make("Battery", "Battery", -4, 0, 3));
        Item(Make("Carrot", "Carrot", 4, 0, 3));
    }

    /// <summary>
    /// A player at x on the start line, with a body box and a stamina bar that faces the camera.
    /// </summary>
    private static GameObject Player(string tag, float x, out Image bar)
    {
        // The tag is the same as the name, e.g. PlayerOne.
        GameObject player = Make(tag, tag, x, 0, 0);
        player.AddComponent<Rigidbody>();
        Box(player, 1, 2, 1, false);
        // The bar floats 2.5 units above the player, and LookAt keeps it turned toward the camera.
        bar = Make("StaminaBar" + tag, "Untagged", x, 2.5f, 0, player).AddComponent<Image>();
        bar.gameObject.AddComponent<LookAt>();
        return player;
    }

    /// <summary>
    /// The pickup point: a trigger of two units' reach, one unit above the player.
    /// </summary>
    private static GameObject Hands(GameObject player, string tag)
    {
        // The hands take the player's x and are placed at z 0, the start line where every player
        // begins.
        GameObject hands = Make(tag, tag, player.transform.position.x, 1, 0, player);
        Box(hands, 4, 4, 4, true);
        return hands;
    }

    /// <summary>
    /// A harvest node at x on the start line, its bar above it and its spawn point beside the player.
    /// </summary>
    private static void Node(string name, float x, GameObject resource)
    {
        Harvesting node = Box(Make(name, "Untagged", x, 0, 0), 2, 2, 2, true).gameObject.AddComponent<Harvesting>();
        node.harvestResource = resource;
        // The spawn sits at three quarters of the node's x and 1.5 units behind the line: the Tree
        // at x -8 spawns at (-6, 0, -1.5) and the OreRock at x 8 spawns at (6, 0, -1.5).
        node.spawnLocation = Make(name + "Spawn", "Untagged", x * 0.75f, 0, -1.5f).transform;
        node.harvestBar = Make(name + "Bar", "Untagged", x, 2.5f, 0, node.gameObject).AddComponent<Image>();
        node.maxHarvestTime = 2;
    }

    /// <summary>
    /// A prefab: a tagged item with a box and Resource, kept out of the scene.
    /// </summary>
    private static GameObject Prefab(string tag)
    {
        // Make first adds the object to the scene, and MakePrefab then takes it out again.
        GameObject prefab = Item(Make(tag, tag, 0, 0, 0));
        Engine.MakePrefab(prefab);
        return prefab;
    }

    private static GameObject Item(GameObject item)
    {
        Box(item, 1, 1, 1, false);
        item.AddComponent<Resource>();
        return item;
    }

    private static GameObject Make(string name, string tag, float x, float y, float z, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.tag = tag;
        made.transform.position = new Vector3(x, y, z);
        // The parent is set after the position, and setting a parent keeps the world position, so
        // x, y and z are always world coordinates.
        made.transform.parent = parent == null ? null : parent.transform;
        return made;
    }

    private static BoxCollider Box(GameObject owner, float x, float y, float z, bool trigger)
    {
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    private static GameObject Hidden(GameObject made)
    {
        // SetActive traces the object as hidden, but only if it was shown before.
        made.SetActive(false);
        return made;
    }
}
