// The game's scenes, built in code as their scene files would hold them. Art and panels are blank
// placeholder objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UltimateSurvival;
using UltimateSurvival.Debugging;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// Builds an empty object under parent, or as a root when parent is null; with active false it
    /// starts hidden.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The object is made, and hidden if asked, before the component is added, so the component's
    /// Awake always runs but its OnEnable only when the object is active in the hierarchy.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    // Gives each field still unassigned a blank placeholder under the owner's object, as a scene file
    // fills them: objects start hidden, components and assets are blank.
    static void Fill(object target, GameObject parent = null)
    {
        // A target that is not a Component, such as the mobile control panel, must be given a
        // parent, or this cast throws.
        parent = parent ?? ((Component)target).gameObject;
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // Only public instance fields are filled; a field already set keeps its value, so
            // scenes assign their own objects before calling Fill, and MonoBehaviour and Transform
            // fields are never filled.
            if (f.GetValue(target) != null || typeof(MonoBehaviour).IsAssignableFrom(t) || t == typeof(Transform)) continue;
            // A GameObject field becomes a hidden child named after the field, and a component
            // field an active child carrying that component.
            if (t == typeof(GameObject)) f.SetValue(target, Obj(f.Name, parent, false));
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(target, Obj(f.Name, parent).AddComponent(t));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                // Other engine assets come from their parameterless constructor; fields of any
                // other type, such as strings or arrays, are left as they are.
                var asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = f.Name;
                f.SetValue(target, asset);
            }
        }
    }

    /// <summary>
    /// Every scene starts with a SoundManager whose open fields are filled.
    /// </summary>
    static void Sound() => Fill(Add<SoundManager>("SoundManager"));

    static void Splash()
    {
        Sound();
        var splash = Add<SplashScreenManager>("SplashScreenManager");
        splash.sceneName = "CustomMainMenu";
        splash.splashName = "Splash.mp4";
    }

    static void MainMenuScene()
    {
        Sound();
        var menu = Add<MainMenu>("MainMenu");
        // Assigned before Fill, so this button stays active, while GameObject fields made by Fill
        // start hidden.
        menu.removeads_Button = Obj("Remove Ads", menu.gameObject);
        Fill(menu);
    }

    static void LevelSelection()
    {
        Sound();
        var selection = Add<UILevelSelection>("UILevelSelection");
        // Five levels, each with child 0 Lock, active on levels 2 to 5 only, and child 1 Selected,
        // hidden on all.
        selection.totalLevels = 5;
        selection.levelsSelection = Obj("Levels", selection.gameObject);
        for (int i = 1; i <= 5; i++)
        {
            GameObject level = Obj("Level " + i, selection.levelsSelection);
            Obj("Lock", level, i > 1);
            Obj("Selected", level, false);
        }
        // The bar sits inside the hidden loading screen, so Find does not reach it until the
        // screen is shown.
        selection.loadingScreen = Obj("Loading", selection.gameObject, false);
        selection.LoadingBar = Add<Image>("Loading Bar", selection.loadingScreen);
    }

    // A tutorial control: an image, the tutorial's button state, an icon and (child 1) its hint.
    static GameObject Control(string name, GameObject parent, bool active = true)
    {
        GameObject control = Obj(name, parent, active);
        control.AddComponent<Image>();
        // The Image is added before ToturialBoolState, so it is already on the object when that
        // behaviour's Awake runs; the icon is child 0, and the hint starts hidden.
        control.AddComponent<ToturialBoolState>();
        Obj(name + " Icon", control);
        Obj(name + " Hint", control, false);
        return control;
    }

    // All five levels: whichever level is stored plays.
    static void Forest()
    {
        Sound();
        var level = Add<LevelManager>("LevelManager");
        var ui = Add<UIManager>("UIManager");
        var cameras = Add<CameraHandler>("CameraHandler");
        var stats = Add<StatsManager>("StatsManager");
        var menu = Add<UINController>("UINController");
        var objectives = Add<ObjectivePanelHandler>("ObjectivePanelHandler");

        // A root tagged Player with a box collider, so a Collider value of Player passes this
        // collider.
        GameObject player = level.Player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        GameObject[] levels = level.SingleFileLevels = Enumerable.Range(1, 5).Select(i => Obj("Level " + i, null, false)).ToArray();
        level.PlayerPosition = Enumerable.Range(1, 5).Select(i => Obj("Spawn " + i, level.gameObject)).ToArray();
        // Index 0 is level 1, and all five levels start hidden; spawns sit at x = 100, 200, up to
        // 500, which are also world positions as LevelManager is a root at the origin.
        for (int i = 0; i < 5; i++) level.PlayerPosition[i].transform.position = new Vector3(100 * (i + 1), 0, 0);

        // Level 1: the marker, the ship and the beacon.
        Add<ToturialBoolState>("MoveToturial", levels[0]).gameObject.AddComponent<BoxCollider>();
        Add<CutSceneShipSpin>("Ship", levels[0]).gameObject.AddComponent<AudioSource>();
        // The beacon starts hidden, and Fill puts BeaconActivationScript's placeholders under it.
        level.Beacon = Obj("Beacon", levels[0], false);
        level.Beacon.AddComponent<BoxCollider>();
        Fill(level.Beacon.AddComponent<BeaconActivationScript>());
        level.Planet = Obj("Planet", level.gameObject);
        level.OmegaShipCarshed = Add<Animator>("Omega Ship", level.gameObject).gameObject;

        // Level 2: the hatchet that the player's beeping looks for.
        BeepEffect beep = level.PlayerBeepingDistance = player.AddComponent<BeepEffect>();
        beep.enabled = false;
        beep.Target = Obj("Hatchet", levels[1]);
        // Hatchet at x = 230 in the hidden level 2 root at the origin: 30 units from spawn 2 at x
        // = 200, inside MaxDistance 50.
        beep.Target.transform.position = new Vector3(230, 0, 0);
        beep.MaxDistance = 50;

        // Level 3: a fire, the boars and the time of day; level 5: the cannibals.
        var fire = Add<FireLogCollider>("Campfire", levels[2]);
        fire.gameObject.AddComponent<BoxCollider>();
        level.AIBoars = Enumerable.Range(1, 3).Select(i => Obj("Boar Spawn " + i, levels[2])).ToArray();
        // The boar template sits under a hidden Prefabs root, so Find never returns it and Screen
        // leaves it out, while Instantiate makes each copy an active root object.
        level.AIBoarReference = Obj("Boar_AI", Obj("Prefabs", null, false));
        level.TimeDayScript = Add<TimeOfDay>("TimeOfDay");
        level.ref_CannibalSpawn = Obj("Cannibals", levels[4], false);

        // The mobile controls.
        var controls = ui.MobileControlsBasic = new UIManager.BasicMobileControlPanel();
        GameObject panel = controls.MobileControlPanel = Obj("Mobile Controls");
        // Move, look, jump and attack sit in the panel; interact and both inventory buttons are
        // roots, and Close Inventory starts hidden.
        controls.PlayerMovementArea = Control("Move Area", panel);
        controls.CameraMovementArea = Control("Look Area", panel);
        controls.JumpButton = Control("Jump", panel);
        controls.ShootButton = Control("Attack", panel);
        controls.InteractButton = Control("Interact", null);
        controls.InventoryOpenButton = Control("Open Inventory", null);
        controls.InventoryCloseButton = Control("Close Inventory", null, false);
        controls.InventoryOpenButton.GetComponent<ToturialBoolState>().CloseInventory = controls.InventoryCloseButton;
        controls.SimpleCrossHair = Add<Image>("Cross Hair").gameObject;
        controls.BeepingUIElement = Obj("Beeping", null, false);
        controls.BeepingUIElement.AddComponent<Animator>();
        BeepSynAnimation uiBeep = level.UIBeep = controls.BeepingUIElement.AddComponent<BeepSynAnimation>();
        uiBeep.BeepSource = controls.BeepingUIElement.AddComponent<AudioSource>();
        uiBeep.enabled = false;
        controls.HeatBar = Obj("Heat Bar", null, false);
        // One HeatBar is shared by the fire, the level manager and the panel, with its Image on
        // the same object.
        HeatBar heat = fire.HB = level.HeatBarScript = controls.HeatBar.AddComponent<HeatBar>();
        heat.HeatFrostImage = controls.HeatBar.AddComponent<Image>();
        // Fill runs after every assignment above, so only what is still unset gets a placeholder;
        // ui and level follow the same order.
        Fill(controls, ui.gameObject);
        ui.InteractActiveTrigger = Obj("Interact Trigger", ui.gameObject);
        ui.FadingPanel = Add<Animator>("Fading Panel", ui.gameObject).gameObject;
        ui.OPH = objectives;
        Fill(ui);
        Fill(level);

        objectives.ObjectivePanel = Obj("ObjectivePanel", objectives.gameObject, false);
        objectives.ObjectiveText = Add<Text>("Objective", objectives.ObjectivePanel);
        objectives.Objectives = new[] { "Reach the beacon", "Find the hatchet and chop three trees", "Hunt three boars before the cold gets you", "Chop three trees", "Defeat three cannibals" };

        // The cutscenes: level 1's shots, level 2's rain and fire, level 4's boat.
        cameras.PlayerCamera = Add<Camera>("Player Camera", player);
        cameras.WorldCamera = Add<Camera>("World Camera");
        // Five hidden cutscene roots; only the first gets shots, props and a cluster entry.
        cameras.LevelBasedTotalCluster = Enumerable.Range(1, 5).Select(i => Obj("Cutscene " + i, cameras.gameObject, false)).ToArray();
        GameObject cluster = cameras.LevelBasedTotalCluster[0];
        GameObject rig = Add<Animator>("Camera Rig", cluster).gameObject;
        // Shots 1 to 3 and 5 sit in the cluster, shot 4 on the animated rig; all start disabled,
        // and shot 3 also shakes.
        Camera[] shots = Enumerable.Range(1, 5).Select(i => Add<Camera>("Shot " + i, i == 4 ? rig : cluster)).ToArray();
        foreach (Camera shot in shots) shot.enabled = false;
        shots[2].gameObject.AddComponent<StaticCameraShake>();
        GameObject alien = Obj("Falling Alien", cluster, false);
        alien.AddComponent<Animator>().enabled = false;
        // One entry, for the first cluster: the crashing ship and the alien as closing entities,
        // and Island, a separate active root, as non-closing.
        cameras.CutSceneClustersObjects = new[]
        {
            new CameraHandler.CutSceneClusters { FullCluster = cluster, SeperateClosingEntities = new[] { Obj("Crashing Ship", cluster, false), alien }, SeperateNonClosingEntities = new[] { Obj("Island") } }
        };
        cameras.CutSceneClusterCameras = new[] { new CameraHandler.CutSceneCameraCluster { CameraCluster = shots } };
        cameras.Windzone = Add<WindZone>("Wind Zone").gameObject;
        cameras.Fire = Obj("Fire", cameras.gameObject);
        Add<ParticleSystem>("Fire Particles", cameras.Fire);
        Obj("Fire Light", cameras.Fire, false);
        // Camera FPS, Alien With Gun and BoatMan start hidden, and the Camera FPS Animator is also
        // off.
        cameras.CameraFPS = Add<Animator>("Camera FPS", cameras.gameObject, false).gameObject;
        cameras.CameraFPS.GetComponent<Animator>().enabled = false;
        cameras.AlienWithGun = Add<Animator>("Alien With Gun", cameras.gameObject, false).gameObject;
        var boatMan = Add<BoatManController>("BoatMan", cameras.gameObject, false);
        boatMan.anim = boatMan.gameObject.AddComponent<Animator>();
        cameras.BoatMan = boatMan.gameObject;
        Fill(cameras);

        stats.ref_StartUpItems = stats.gameObject.AddComponent<StartupItems>();

        // The in-game menu: pause with its settings, the level-end panels and the loading bar.
        menu.LiveLoadingPanel = Obj("Loading", menu.gameObject, false);
        menu.LoadingBar = Add<Image>("Loading Bar", menu.LiveLoadingPanel);
        // Index 0 is the music-on image and index 1 the music-off one.
        menu.musicImages = new[] { new Sprite { name = "Music On" }, new Sprite { name = "Music Off" } };
        // Fill must come first: were gamePaused and levelCompleted still unset, the buttons and
        // scripts below would become root objects.
        Fill(menu);
        foreach (string name in new[] { "Buttons", "Steering", "Accelerometer", "On" })
            Add<Button>(name, menu.gamePaused).gameObject.AddComponent<Image>();
        Add<OpenRewardScene>("OpenRewardScene", menu.levelCompleted);
        Add<MainMneu>("MainMneu", menu.levelCompleted);
    }

    static void Rewards()
    {
        Sound();
        var morpher = Add<CanvasMorpher>("CanvasMorpher");
        var daily = morpher.S_DailyRewardManager = Add<DailyReward>("DailyReward");
        var reward = morpher.S_RewardManager = Add<Reward>("Reward");
        var consumption = morpher.S_ConsumptionManager = Add<ConsumptionManager>("ConsumptionManager");
        // Canvas 0 holds the daily cards, 1 the unlock slots and 2 the consume tabs; all start
        // hidden.
        GameObject[] canvases = morpher.CanvasScreens = new[] { "Daily Canvas", "Reward Canvas", "Claiming Canvas" }.Select(n => Obj(n, null, false)).ToArray();
        morpher.LiveLoadingPanel = Obj("Loading", morpher.gameObject, false);
        morpher.LoadingBar = Add<Image>("Loading Bar", morpher.LiveLoadingPanel);

        // The items by rarity, each texture named as its item.
        List<RewardItems> Items(params string[] names) => names.Select(n => new RewardItems { name = n, tex = new Texture { name = n } }).ToList();
        // CASH counts as a common item but gets no consume tab below.
        reward.CommonItem = Items("CASH", "Apple", "Bandage");
        reward.UnCommonItem = Items("Canteen", "Cooked Meat");
        reward.RareItems = Items("Bow");
        reward.EpicItems = Items("Assault Rifle");

        // Daily cards: 0 the reward, 1 its cover, 2 locked, 3 collected.
        daily.Cards = Enumerable.Range(1, 5).Select(i =>
        {
            // Each card starts covered and locked, with its reward and collected mark hidden.
            GameObject card = Obj("Card " + i, canvases[0]);
            Add<RawImage>("Card " + i + " Reward", card, false);
            Obj("Card " + i + " Cover", card);
            Obj("Card " + i + " Locked", card);
            Obj("Card " + i + " Collected", card, false);
            return card;
        }).ToArray();
        daily.ref_reward = reward;
        daily.MainMenuButton = Obj("Main Menu Button", canvases[0], false);
        Fill(daily);

        reward.RewardEggs = Enumerable.Range(1, 5).Select(i =>
        {
            // Eggs are hidden roots with the Animator off, a sphere collider and a RewardClick
            // that holds the Reward.
            GameObject egg = Obj("Egg " + i, null, false);
            egg.AddComponent<Animator>().enabled = false;
            egg.AddComponent<SphereCollider>();
            egg.AddComponent<RewardClick>().MasterReward = reward;
            for (int k = 0; k < 7; k++)
            {
                GameObject part = Obj("Egg " + i + " Part " + k, egg);
                // Seven parts per egg in order; only parts 0 and 6 get a Renderer.
                if (k == 0 || k == 6) part.AddComponent<Renderer>();
            }
            return egg;
        }).ToArray();
        reward.LockedScreens = Enumerable.Range(1, 5).Select(i =>
        {
            // Five unlock slots on the reward canvas, each filled under its own object.
            var slot = Add<UnlockReward>("Slot " + i, canvases[1]);
            Fill(slot);
            return slot.gameObject;
        }).ToArray();
        reward.CM = consumption;
        Fill(reward);

        // A consume tab for each stocked item: its image, name, button and (child 3) count.
        foreach (RewardItems item in reward.CommonItem.Concat(reward.UnCommonItem).Concat(reward.RareItems).Concat(reward.EpicItems).Where(i => i.name != "CASH"))
        {
            GameObject tab = Obj(item.name + " Tab", canvases[2]);
            RawImage image = Add<RawImage>(item.name + " Image", tab);
            image.texture = item.tex;
            Text label = Add<Text>(item.name + " Name", tab);
            label.text = item.name;
            // The consume script gets the tab's image and name text; the count text starts empty.
            var consume = Add<ConsumeScript>("Consume " + item.name, tab);
            consume.TabImage = image;
            consume.TabText = label;
            Add<Text>(item.name + " Count", tab);
        }
        consumption.maxcosumeUi = Add<Text>("Consumed", canvases[2]);
        Fill(consumption);

        var cash = Add<CashShower>("Cash");
        cash.CashUI = cash.gameObject.AddComponent<Text>();
        Add<Camera>("Main Camera").gameObject.AddComponent<RewardStaticCameraShake>();
        var cover = Add<CoverFireBoxOpen>("CoverFireBox");
        cover.box = Obj("Box", cover.gameObject);
    }
}
