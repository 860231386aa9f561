/*
 * Builds the whole ship scene in code from the game's behaviours, setting each public field as a
 * hand-placed scene would, and turns typed command lines into the player's input and the dialog's
 * flags. The constructor clears the engine, sets layer collisions, builds the menu, the player,
 * the quest items and the antenna, big-red-button and tower-defence areas, then runs one frame. Do
 * splits a line and hands it to Run: most commands act and then step one frame, while wait, walk
 * and mouse run frames for a span and show only prints. The controls and assets dictionaries,
 * filled while building, let slide, click, give and show reach things by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using cakeslice;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// The ship's scene, built from the game's scripts and wired as the scene in the editor would be,
/// and the typed commands that stand in for the player's hands and for the dialog.
/// </summary>
public class Ship
{
    /// <summary>
    /// Interactables must stay 10, the layer PlayerController raycasts for; Foes is the only layer
    /// TowerRange collides with, as set in the constructor.
    /// </summary>
    public const int Ground = 8, Walls = 9, Interactables = 10, TowerRange = 11, Balls = 12, Foes = 13;

    readonly GameObject hud;
    /// <summary>
    /// Sliders and buttons by the name typed after slide or click: the object, whose
    /// activeInHierarchy decides whether the command is allowed, and the action taking the typed
    /// number.
    /// </summary>
    readonly Dictionary<string, (GameObject control, Action<float> use)> controls = new();
    /// <summary>
    /// Objects outside the scene, found by name for show and give: the post-processing settings and
    /// every InventoryItem made by Item.
    /// </summary>
    readonly Dictionary<string, object> assets = new();
    readonly PlayerController player;

    public Ship()
    {
        // Empties the engine's static scene, clock and input first, so a second Ship starts from
        // nothing; the dialog flags in PublicEnums are not touched and keep their values.
        Engine.Clear();
        for (int layer = 0; layer < 32; layer++)
        {
            // Turns off TowerRange collisions with every layer, itself included, except Foes, so a
            // tower's range trigger only meets foes.
            Physics.IgnoreLayerCollision(TowerRange, layer, layer != Foes);
        }
        hud = Make("HUD");
        var menu = Make("Menu");
        // key Tab shows this menu again after it is hidden below and puts InputManager in UI mode,
        // which makes PlayerController's Update return at once.
        Make("InputManager").AddComponent<InputManager>().Menu = menu;

        var profile = ScriptableObject.CreateInstance<PostProcessProfile>();
        profile.name = "Profile";
        assets["ColorGrading"] = profile.AddSettings<ColorGrading>();
        assets["DepthOfField"] = profile.AddSettings<DepthOfField>();
        profile.GetSetting<DepthOfField>().focusDistance.value = 1.4f;
        var volume = Make("PostProcess").AddComponent<PostProcessVolume>();
        volume.profile = profile;

        var settings = menu.AddComponent<Settings>();
        settings.ppv = volume;
        settings.SettignsA = Make("SettingsA", parent: menu);
        settings.SettignsBControlls = Make("SettingsB", parent: menu);
        // Each Slider call also registers the slider in controls under its name; the numbers are
        // the starting values.
        settings.S_Sensitivity = Slider("Sensitivity", 2f, settings.ChangeSensitivity, settings.SettignsA);
        settings.S_Volume = Slider("Volume", 1f, settings.ChangeVolume, settings.SettignsA);
        settings.S_Brightness = Slider("Brightness", 0f, settings.ChangeBrightness, settings.SettignsA);
        settings.S_Contrast = Slider("Contrast", 0f, settings.ChangeContrast, settings.SettignsA);
        // Buttons are bare objects whose action ignores its argument. Back sits under SettingsB,
        // hidden just below, so click Back reports nothing named Back until that panel is active.
        controls["Controls"] = (Make("Controls", parent: settings.SettignsA), _ => settings.GoControlls());
        controls["Back"] = (Make("Back", parent: settings.SettignsBControlls), _ => settings.EndControlls());
        settings.SettignsBControlls.SetActive(false);
        menu.SetActive(false);

        var body = Make("Player");
        // The box centre is lifted 0.9, so the 1.8 high box spans from the feet at y 0 to 1.8.
        Box(body, 0.5f, 1.8f, 0.5f, 0.9f);
        body.AddComponent<Rigidbody>().isKinematic = true;
        player = body.AddComponent<PlayerController>();
        // The camera hangs at eye height 1.6 under Camanchor; PlayerController tilts Camanchor and
        // casts its look ray from Camera.main, and Face sets both.
        player.Camanchor = Make("Camanchor", 0f, 1.6f, 0f, body).transform;
        Make("Camera", parent: player.Camanchor.gameObject).AddComponent<Camera>().gameObject.AddComponent<OutlineEffect>();
        player.hint = Text("Hint");
        var sticker = body.AddComponent<Sticker>();
        sticker.enabled = false;
        sticker.lmask = 1 << Walls;
        sticker.validColors = new[] { new Color(1f, 0.9f, 0.2f), new Color(0.2f, 0.8f, 1f), new Color(1f, 0.3f, 0.7f) };
        sticker.sticker = new[] { "StickerStar", "StickerHeart" }
            .Select(name => Make(name, prefab: true).AddComponent<SpriteRenderer>().transform).ToArray();

        var tutorial = Box(Make("StartArea", 0f, 1f, 0f), 6f, 2f, 6f, trigger: true).gameObject.AddComponent<Tutorial>();
        tutorial.Tutorialmessage = Text("TutorialText");

        Make("Inventory").AddComponent<InventoryLogic>();
        var quests = Make("QuestManager").AddComponent<QuestManager>();
        quests.tut = tutorial;
        // Item also stores each item in assets under its name, which give Lemon or show Lemon look
        // up.
        quests.laptop = Item("Laptop");
        quests.Lemon = Item("Lemon");
        quests.Iron = Item("Iron");
        quests.Duck = Item("Duck");
        quests.Compass = Item("Compass");
        quests.twigQuest = Item("TwigQuest");
        quests.dudeQuest = Item("ReneQuest");
        quests.LeeQuest = Item("LeeQuest");
        quests.louiseQuest = Item("LouiseQuest");
        quests.Prepquest = Item("Preparation");
        quests.twigQuestcheckmark = Hidden("TwigCheckmark", hud);
        quests.dudeQuestcheckmark = Hidden("ReneCheckmark", hud);
        quests.LeeQuestcheckmark = Hidden("LeeCheckmark", hud);
        quests.LouiseQuestcheckmark = Hidden("LouiseCheckmark", hud);
        quests.Prepcheckmark = Hidden("PrepCheckmark", hud);
        // Make adds no collider, so Usable gives each of these, and the antenna below, a 1 by 1 by
        // 1 box.
        quests.NavigationquestInteractible = Usable(Make("NavigationMap", -6f, 1.2f, 4f), "Plot the route on the map").gameObject;
        quests.Endtrigger = Usable(Make("RecordingBooth", 0f, 1f, -8f), "Start the broadcast").gameObject;

        var antenna = Make("Antenna", 6f, 1.2f, 4f);
        Usable(antenna, "Calibrate the antenna");
        quests.SinQuestInteractible = antenna;
        var minigame = antenna.AddComponent<Sinwaveminigame>();
        minigame.ppv = volume;
        minigame.Camanchor = Make("MinigameView", 0f, 0.3f, -0.8f, antenna).transform;
        minigame.masterwave = Wave("MasterWave", antenna);
        minigame.modulatorwave = Wave("ModulatorWave", antenna);
        minigame.Turner1 = Make("Knob1", -0.2f, -0.3f, 0f, antenna).AddComponent<Pseudobutton>();
        minigame.Turner2 = Make("Knob2", 0.2f, -0.3f, 0f, antenna).AddComponent<Pseudobutton>();
        // Starting knob values: drag Knob1 5 sends OnMouseDrag with Mouse X at 5, so Pseudobutton
        // adds 5 × 0.01 and the value goes from 0.2 to 0.25.
        minigame.Turner1.value = 0.2f;
        minigame.Turner2.value = 0.3f;
        minigame.winmaterial = new Material("Win");

        var sea = Make("Sea", 0f, -3f, 0f).AddComponent<MeshFilter>().gameObject.AddComponent<Water>();
        sea.a = sea.b = sea.c = 1f;
        Box(Make("Wall", -4f, 1.5f, 0f, layer: Walls), 0.2f, 3f, 6f);
        Make("Lamp", 2f, 2.5f, 2f).AddComponent<MeshRenderer>().gameObject.AddComponent<Outline>();

        // On Interactables, so PlayerController's look ray can hit the box Usable adds.
        var bigRedButton = Usable(Make("BigRedButton", 4f, 1f, -4f, layer: Interactables), "Push the big red button").gameObject;
        bigRedButton.AddComponent<AudioSource>().clip = new AudioClip("horn1");
        var redButton = bigRedButton.AddComponent<TheBigRedButton>();
        redButton.Button = Make("Button", 0f, 0.25f, 0f, bigRedButton);
        redButton.Button_out = Make("ButtonOut", 0f, 0.25f, 0f, bigRedButton).transform;
        redButton.Button_pressed = Make("ButtonPressed", 0f, 0.15f, 0f, bigRedButton).transform;
        redButton.horn2 = new AudioClip("horn2");
        redButton.horn3 = new AudioClip("horn3");
        redButton.once = Hidden("Confetti");
        var nugget = Make("Nugget", prefab: true);
        nugget.AddComponent<MeshRenderer>();
        var nuggetBody = nugget.AddComponent<Rigidbody>();
        // One spawner per x, 3 and 5, named NuggetSpawner1 and NuggetSpawner2 from the index; all
        // share the nugget prefab's Rigidbody and start inactive.
        redButton.Spawners = new[] { 3f, 5f }.Select((x, i) =>
        {
            var spawner = Make("NuggetSpawner" + (i + 1), x, 4f, -6f).AddComponent<Spawner>();
            spawner.limit = 10;
            spawner.warmup = 1f;
            spawner.prefab = nuggetBody;
            spawner.mats = new[] { new Material("Gold"), new Material("Silver") };
            spawner.gameObject.SetActive(false);
            return spawner.gameObject;
        }).ToArray();

        BuildTowerDefence();
        // One frame, so Start runs for each enabled behaviour on an active object before the first
        // command; the disabled Sticker, the inactive spawners and the hidden menu get no Start
        // yet.
        Engine.Frame();
    }

    void BuildTowerDefence()
    {
        // Ground and crates are both on Ground, the only layer in builder.lmask.
        Box(Make("BuildGround", 30f, -0.05f, 0f, layer: Ground), 10f, 0.1f, 10f);
        Box(Make("Crates", 34f, 1.5f, -3f, layer: Ground), 1f, 3f, 1f);

        var builder = Make("Builder").AddComponent<TDactor>();
        builder.coins = 5;
        builder.coindisplay = Text("Coins");
        builder.W1CountDisplay = Text("Tower1Count");
        builder.W2CountDisplay = Text("Tower2Count");
        builder.Weapon1HUD = Make("Weapon1HUD", parent: hud).transform;
        builder.Weapon2HUD = Make("Weapon2HUD", parent: hud).transform;
        builder.lmask = 1 << Ground;
        builder.testmask = 1 << Interactables;
        builder.virtualTower = Make("GhostTower").transform;
        builder.virtualIceTower = Make("GhostIceTower").transform;
        foreach (Transform ghost in new[] { builder.virtualTower, builder.virtualIceTower })
        {
            Make(ghost.name + "Model", parent: ghost.gameObject).AddComponent<MeshRenderer>().sharedMaterial = new Material("Ghost");
        }

        // The ball keeps a default, non-kinematic Rigidbody, which is what Foe.OnTriggerEnter
        // needs to count a hit and destroy both.
        var ballBody = Box(Make("Ball", prefab: true, layer: Balls), 0.2f, 0.2f, 0.2f).gameObject.AddComponent<Rigidbody>();
        // The upgraded tower is made first because the plain tower takes it as UpgradedPrefab; the
        // last numbers are seconds per shot.
        var upgraded = Tower("UpgradedTower", "Upgraded tower", ballBody, 1.5f, null);
        builder.TowerPrefab = Tower("Tower", "Upgrade the tower for 4 coins", ballBody, 3f, upgraded);
        builder.IceTowerPrefab = Tower("IceTower", "Ice tower", ballBody, 2f, null);

        Shop("NormalShop", 27f, TDShop.Towertype.NORMAL, "Buy a tower for 1 coin");
        Shop("IceShop", 29f, TDShop.Towertype.ICE, "Buy an ice tower for 3 coins");

        // The foe's body is kinematic, so foes touching each other do not count as hits in
        // Foe.OnTriggerEnter.
        var foe = Box(Make("Foe", prefab: true, layer: Foes), 0.8f, 1f, 0.8f, 0.5f, true).gameObject;
        foe.AddComponent<Rigidbody>().isKinematic = true;

        var portal = Make("Portal", 30f, 1f, 8f, layer: Interactables);
        Usable(portal, "Switch on the portal");
        portal.AddComponent<AudioSource>();
        var gate = portal.AddComponent<TDPortal>();
        gate.Screen = Hidden("PortalScreen", portal);
        gate.CreeperPrefab = foe.AddComponent<Foe>();
        gate.Waypoints = new[] { Make("Waypoint1", 33f, 0f, 6f), Make("Waypoint2", 33f, 0f, -6f), Make("Waypoint3", 27f, 0f, -8f) }
            .Select(waypoint => waypoint.transform).ToArray();
        gate.Äktschn = new AudioClip("action");
        gate.wavedisplay = Text("WaveText");
        gate.filter = Make("FadeFilter", parent: hud).AddComponent<Image>();
        gate.filter.color = new Color(0f, 0f, 0f, 0f);
    }

    Transform Tower(string name, string description, Rigidbody ball, float secondsPerShot, Transform upgraded)
    {
        // The box is lifted 0.75 so the 1.5 high tower stands on its base; Usable below reuses
        // this box instead of adding one.
        var tower = Box(Make(name, prefab: true, layer: Interactables), 0.6f, 1.5f, 0.6f, 0.75f).gameObject;
        // The range is a separate child on TowerRange, an 8 by 8 trigger 2 high, which by the
        // constructor's layer settings meets only foes.
        var logic = Box(Make("Range", parent: tower, layer: TowerRange), 8f, 2f, 8f, 1f, true).gameObject.AddComponent<TDTowerLogic>();
        logic.inter = Usable(tower, description);
        logic.Ball = ball;
        logic.Enemies = 1 << Foes;
        logic.SecondsPerShot = secondsPerShot;
        logic.Spawnpoints = new[] { Make("Spawn1", 0.2f, 1.4f, 0f, tower).transform, Make("Spawn2", -0.2f, 1.4f, 0f, tower).transform };
        // True only for the plain Tower, the one built with an upgrade.
        logic.normalTower = upgraded != null;
        logic.Upprice = 4;
        logic.UpgradedPrefab = upgraded;
        return tower.transform;
    }

    void Shop(string name, float x, TDShop.Towertype type, string description)
    {
        var shop = Make(name, x, 1f, -4f, layer: Interactables);
        Usable(shop, description);
        shop.AddComponent<AudioSource>().clip = new AudioClip("till");
        shop.AddComponent<TDShop>().towertype = type;
    }

    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, GameObject parent = null,
        int layer = 0, bool prefab = false)
    {
        // Prefabs are marked, so SceneObjects, and with it Find and show, leave them out.
        var made = new GameObject(name) { layer = layer, isPrefab = prefab };
        made.transform.SetParent(parent?.transform);
        // Set after SetParent, so the numbers are relative to the parent, or world coordinates
        // when there is none.
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        var hidden = Make(name, parent: parent);
        hidden.SetActive(false);
        return hidden;
    }

    static BoxCollider Box(GameObject on, float x, float y, float z, float centreY = 0f, bool trigger = false)
    {
        var box = on.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.center = new Vector3(0f, centreY, 0f);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>An interactable with a box around it, where it has none yet.</summary>
    static Interactable Usable(GameObject on, string description)
    {
        if (on.GetComponent<BoxCollider>() == null)
        {
            Box(on, 1f, 1f, 1f);
        }
        var usable = on.AddComponent<Interactable>();
        usable.description = description;
        return usable;
    }

    TextMeshProUGUI Text(string name) => Make(name, parent: hud).AddComponent<TextMeshProUGUI>();

    Slider Slider(string name, float value, Action changed, GameObject panel)
    {
        var slider = Make(name, parent: panel).AddComponent<Slider>();
        slider.value = value;
        // The slider's value is set before changed runs, and changed takes no argument, so it can
        // find the new value only on the slider.
        controls[name] = (slider.gameObject, newValue =>
        {
            slider.value = newValue;
            changed();
        });
        return slider;
    }

    InventoryItem Item(string name)
    {
        var item = ScriptableObject.CreateInstance<InventoryItem>();
        item.name = item.ItemName = name;
        assets[name] = item;
        return item;
    }

    static SinWave Wave(string name, GameObject antenna)
    {
        var wave = Make(name, 0f, 0.2f, 0f, antenna);
        wave.AddComponent<LineRenderer>().sharedMaterial = new Material("Wave");
        return wave.AddComponent<SinWave>();
    }

    /// <summary>
    /// Prefabs are left out; when several objects share a name, the first in the engine's object
    /// list wins.
    /// </summary>
    public GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(found => found.name == name);

    /// <summary>Runs one typed command; false for quit.</summary>
    public bool Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // A number that does not parse (FormatException) or a missing word
        // (IndexOutOfRangeException from words[n]) prints a hint instead of ending the loop; other
        // exceptions still propagate.
        try
        {
            return Run(words);
        }
        catch (Exception error) when (error is FormatException || error is IndexOutOfRangeException)
        {
            Console.WriteLine($"Cannot read '{line}': see the README for the commands");
            return true;
        }
    }

    bool Run(string[] words)
    {
        GameObject named = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                // wait 1 runs RoundToInt(1 / 0.02) = 50 frames.
                Engine.Run(Number(words[1]));
                return true;
            case "walk":
                // walk 0 1 2 holds Vertical at 1 for 100 frames; at speed 2 the player goes about
                // 4 units forward.
                Hold("Horizontal", "Vertical", Number(words[1]), Number(words[2]), Number(words[3]));
                return true;
            case "show" when words.Length == 1:
                foreach (GameObject found in Engine.SceneObjects())
                {
                    Console.WriteLine($"{found.name}{(found.activeInHierarchy ? "" : " (inactive)")}{(found.layer != 0 ? " layer " + found.layer : "")}");
                }
                return true;
            case "show":
                Show(words[1], named);
                return true;
            // A word that is not a KeyCode fails the guard and falls to the shared case below. The
            // frame after the switch moves the key into down in BeginFrame, so GetKeyDown is true
            // for that one frame only.
            case "key" when Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
                Input.PressKey(key);
                break;
            case "mouse":
                // Held for Time.deltaTime, one frame: mouse 1 0 turns the body 1 × 2 = 2 degrees
                // at the default sensitivity.
                Hold("Mouse X", "Mouse Y", Number(words[1]), Number(words[2]), Time.deltaTime);
                return true;
            case "face" when named != null:
                Face(named);
                break;
            case "drag" when named != null:
                // OnMouseDrag is sent at once with Mouse X set only around the call, so the knob
                // changes before the frame that follows the switch.
                Input.SetAxis("Mouse X", Number(words[2]));
                named.SendMessage("OnMouseDrag");
                Input.SetAxis("Mouse X", 0f);
                break;
            // A control on an inactive panel fails the guard and is reported as not found.
            case "slide" when controls.TryGetValue(words[1], out var slider) && slider.control.activeInHierarchy:
                slider.use(Number(words[2]));
                break;
            case "click" when controls.TryGetValue(words[1], out var button) && button.control.activeInHierarchy:
                button.use(0f);
                break;
            case "flag" when Enum.TryParse(words[1], out PublicEnums.DialogFlag flag) && Enum.IsDefined(flag):
                PublicEnums.SetDialogFlag(flag, true);
                break;
            case "give" when assets.TryGetValue(words[1], out object item) && item is InventoryItem:
                InventoryLogic.instance.AddItem((InventoryItem)item);
                break;
            // Reached when a guard above fails: no such key, flag, item or control, or nothing in
            // the scene by that name.
            case "key": case "face": case "drag": case "slide": case "click": case "flag": case "give":
                Console.WriteLine($"Nothing named {words[1]} to {words[0]} here");
                return true;
            default:
                Console.WriteLine($"Unknown command {words[0]}: see the README for the commands");
                return true;
        }
        Engine.Frame();
        return true;
    }

    static void Hold(string axisX, string axisY, float x, float y, float seconds)
    {
        // The axes go back to 0 afterwards, since the Input stub keeps an axis until it is set
        // again.
        Input.SetAxis(axisX, x);
        Input.SetAxis(axisY, y);
        Engine.Run(seconds);
        Input.SetAxis(axisX, 0f);
        Input.SetAxis(axisY, 0f);
    }

    /// <summary>
    /// InvariantCulture, so 0.5 reads the same under any system locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Stands the player in front of the object, 0.4 off the side of its box that faces the camera,
    /// turned towards it: near enough for the shortest reach, that of stickers.
    /// </summary>
    void Face(GameObject target)
    {
        var box = target.GetComponent<BoxCollider>();
        Vector3 centre = target.transform.position + (box != null ? box.center : Vector3.zero);
        // Without a BoxCollider the object counts as a point, and the player stands 0.4 from its
        // position.
        Vector3 half = box != null ? box.size * 0.5f : Vector3.zero;
        Transform camera = Camera.main.transform;
        // A camera exactly at the centre falls back to (0, 0, -1).
        Vector3 back = (camera.position - centre).normalized;
        if (back == Vector3.zero)
        {
            back = -Vector3.forward;
        }
        // Distance along back from the centre to the box surface: the smallest half size over
        // |back| on each axis back moves along. A 1 by 1 by 1 box seen straight along z gives 0.5
        // / 1 = 0.5, so the camera ends 0.9 from the centre. Axes near 0 are skipped, and a
        // normalized back always has one large axis, so Min never gets an empty set.
        float toSide = Enumerable.Range(0, 3).Where(axis => MathF.Abs(back[axis]) > 1e-4f)
            .Min(axis => half[axis] / MathF.Abs(back[axis]));
        // The body's forward becomes -back on the ground plane: back (0, 0, -1) gives atan2(0, 1)
        // = 0, facing +z; the pitch Asin(back.y) looks down when the camera is above the centre.
        player.transform.rotation = Quaternion.Euler(0f, MathF.Atan2(-back.x, -back.z) * 180f / MathF.PI, 0f);
        player.Camanchor.localRotation = Quaternion.Euler(MathF.Asin(back.y) * 180f / MathF.PI, 0f, 0f);
        // Runs after the rotations and moves the whole player by the gap between the wanted camera
        // spot and where the camera now is, so the camera, not the body, lands there.
        player.transform.position += centre + back * (toSide + 0.4f) - camera.position;
    }

    void Show(string name, GameObject found)
    {
        if (found != null)
        {
            Console.WriteLine($"{found.name}: {(found.activeInHierarchy ? "active" : "inactive")}, layer {found.layer}, at {found.transform.position}");
            foreach (Component component in found.GetComponents<Component>())
            {
                Console.WriteLine($"  {component.GetType().Name}: {Fields(component)}");
            }
        }
        else if (assets.TryGetValue(name, out object asset))
        {
            Console.WriteLine($"{name}: {Fields(asset)}");
        }
        else if (Enum.TryParse(name, out PublicEnums.DialogFlag flag) && Enum.IsDefined(flag))
        {
            Console.WriteLine($"{name}: {PublicEnums.GetDialogFlag(flag)}");
        }
        else
        {
            Console.WriteLine($"No object, item or flag named {name}");
        }
    }

    static string Fields(object target)
    {
        // enabled is a property on Behaviour, not a field, so it is added by hand.
        var values = target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(field => (field.Name, field.GetValue(target)));
        if (target is Behaviour behaviour)
        {
            values = values.Append(("enabled", behaviour.enabled));
        }
        return string.Join(", ", values.Select(value => value.Name + "=" + Describe(value.Item2)));
    }

    /// <summary>
    /// string comes before IEnumerable because a string is itself enumerable and would print as a
    /// list of chars; Unity objects print by name, so references do not recurse. Sticker's
    /// validColors prints [RGBA(1, 0.9, 0.2, 1), ...].
    /// </summary>
    static string Describe(object value) => value switch
    {
        null => "none",
        UnityEngine.Object named => named.name,
        string text => text,
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]",
        _ => value.ToString()
    };
}
