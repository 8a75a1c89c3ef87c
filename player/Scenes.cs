/*
 * Builds the menu and level scenes in code, as the builders that Host registers. Each builder
 * creates GameObjects, adds the game's components, and sets their fields to the labels, buttons,
 * windows and Resources prefabs it makes. Small helpers stack on one another: Ui makes a sized
 * RectTransform at an offset, Label and Btn add a Text or a Button to it, and Window and Panel
 * make full-screen windows. Some button lambdas read objects when they are clicked, so they can
 * reach objects created later in the same builder.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The menu and level scenes, built in code with the objects their scripts ask for. The screen is
/// 1280x720; UI positions are from the canvas centre; objects wake in creation order.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// worldPositionStays is false, so the position is local to the parent, or world when parent is
    /// null.
    /// </summary>
    static GameObject Go(string name, Transform parent, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// The prefab must exist at that path under a Resources folder.
    /// </summary>
    static GameObject Spawn(string prefab, Vector3 position)
    {
        return Object.Instantiate(Resources.Load<GameObject>(prefab), position, Quaternion.identity);
    }

    /// <summary>
    /// Default RectTransform anchors sit at the parent's centre, so x and y are offsets from it.
    /// For example, (-560, 320) on the canvas is pixel (80, 680), near the top left. The default
    /// size is 160x40.
    /// </summary>
    static RectTransform Ui(string name, Transform parent, float x, float y, float w = 160, float h = 40)
    {
        var rt = new GameObject(name).AddComponent<RectTransform>();
        rt.SetParent(parent, false);
        rt.sizeDelta = new Vector2(w, h);
        rt.anchoredPosition = new Vector2(x, y);
        return rt;
    }

    static Text Label(string name, Transform parent, float x, float y)
    {
        return Ui(name, parent, x, y).gameObject.AddComponent<Text>();
    }

    /// <summary>
    /// With a null onClick no listener is added. Callers that first need a component on the button
    /// then add their own listener, as the level Select buttons and HealSpell do.
    /// </summary>
    static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        Button button = Ui(name, parent, x, y).gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A full-screen window, inactive unless asked.</summary>
    static GameObject Window(string name, Transform parent, bool active = false)
    {
        // At 1280x720 and offset zero, the window covers the whole canvas.
        GameObject go = Ui(name, parent, 0, 0, 1280, 720).gameObject;
        go.SetActive(active);
        return go;
    }

    /// <summary>A menu panel whose Animator reaches the state GenericMenuClose when Open turns false.</summary>
    static Animator Panel(string name, Transform parent, bool active)
    {
        Animator animator = Window(name, parent, active).AddComponent<Animator>();
        animator.States["Open"] = ("GenericMenuOpen", "GenericMenuClose");
        return animator;
    }

    static Transform Canvas()
    {
        // The parentless canvas is centred at pixel (640, 360), so a child at offset (0, 0) sits
        // at the screen centre and its offsets count in pixels.
        RectTransform canvas = Ui("Canvas", null, 640, 360, 1280, 720);
        canvas.gameObject.AddComponent<Canvas>();
        return canvas;
    }

    /// <summary>LoadingUI with its two curtain halves, covering the screen until it opens.</summary>
    static LoadingUI Curtain(Transform canvas)
    {
        // The root has zero size at the centre. The left half's pivot at x = 1 puts its right edge
        // on the centre, and the right half's pivot at x = 0 puts its left edge there, so the two
        // 640-wide halves together cover the 1280x720 screen.
        RectTransform root = Ui("LoadingUI", canvas, 0, 0, 0, 0);
        root.gameObject.AddComponent<Animator>();
        LoadingUI loading = root.gameObject.AddComponent<LoadingUI>();
        loading.leftPanel = Ui("LeftPanel", root, 0, 0, 640, 720).gameObject;
        loading.rightPanel = Ui("RightPanel", root, 0, 0, 640, 720).gameObject;
        loading.leftPanel.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
        loading.rightPanel.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
        loading.leftPanel.AddComponent<UIMoveTweener>();
        loading.rightPanel.AddComponent<UIMoveTweener>();
        return loading;
    }

    public static void Menu()
    {
        // The command component below shares this object with the controller.
        MainMenuController main = new GameObject("MainMenuController").AddComponent<MainMenuController>();
        main.debug = false;
        CommonGUICommands commands = main.gameObject.AddComponent<CommonGUICommands>();
        TanksContainer tanks = new GameObject("TanksContainer").AddComponent<TanksContainer>();
        // Each PlayerTank_object under Resources/AngarTanks adds its Entity, in the order LoadAll
        // returns them.
        foreach (PlayerTank_object tank in Resources.LoadAll<PlayerTank_object>("AngarTanks"))
            tanks.tanks.Add(tank.Entity);

        var camera = new GameObject("MapCamera");
        // The MainCamera tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraDragable>().SmoothTime = 0.3f;
        AstarPath astar = new GameObject("AstarPath").AddComponent<AstarPath>();
        // 120 by 24 nodes of size 10 make 1200 by 240 units around x = 560, which spans x from -40
        // to 1160 and z from -120 to 120.
        astar.graphs = new NavGraph[] { new GridGraph { center = new Vector3(560, 0, 0), width = 120, depth = 24, nodeSize = 10, height = 10 } };
        var map = new GameObject("Map");

        Transform canvas = Canvas();
        ScreenManager screens = canvas.gameObject.AddComponent<ScreenManager>();
        RectTransform panels = Ui("Panels", canvas, 0, 0, 0, 0);

        Animator levelPanel = Panel("SelectLevelWindow", panels, true);
        SelectLevelWindow levels = levelPanel.gameObject.AddComponent<SelectLevelWindow>();
        SelectLevelCamera levelCamera = levelPanel.gameObject.AddComponent<SelectLevelCamera>();
        levels.MoneyLabel = Label("MoneyLabel", levelPanel.transform, 560, 320);
        levels.playerTankPrefab = new GameObject("MapPlayer");
        levels.levelDrawlerPrefab = Resources.Load<GameObject>("Prefabs/Map/LevelDrawler");
        levels.groundStandardPrefab = Resources.Load<GameObject>("Prefabs/Map/GroundStandard");
        levels.groundBorderPrefab = Resources.Load<GameObject>("Prefabs/Map/GroundBorder");
        levels.darkZonePrefab = Resources.Load<GameObject>("Prefabs/Map/DarkZone");
        levels.sceneContainer = map;
        levels.groundWidth = 280;
        levels.astar = astar;
        // The four materials are named Zone1Ground0 to Zone1Ground3 and form the single zone
        // entry.
        var materials = new Material[4];
        for (int i = 0; i < materials.Length; i++)
            materials[i] = new Material { name = "Zone1Ground" + i };
        levels.zonesMaterials.Add(new SelectLevelWindow.ZoneMaterials { materials = materials });
        levelCamera.camera = camera.transform;
        levelCamera.camPosOffset = new Vector3(0, 60, -60);
        levelCamera.twinLimit = new Twin.TwinObject();
        // A step's drag of over 30 pixels glides on as 10 more pixels of drag a step for 0.3 s.
        levelCamera.deltaForce = 30;
        levelCamera.addFoceValue = 10;
        levelCamera.addForceTime = 0.3f;
        Text progress = Label("Progress", levelPanel.transform, -300, 320);
        progress.gameObject.AddComponent<ZoneBinder>().Progress = progress;
        // Makes one Select button per level of the first zone, 130 px apart from x = -585: level 0
        // sits at -585, level 4 at -65 and level 9 at 585.
        for (int i = 0; i < LevelsContainer.I.Zones[0].Levels.Count; i++)
        {
            // null is passed because the drawer the listener calls does not exist yet; it is added
            // on the next lines.
            Button select = Btn("Select", levelPanel.transform, -585 + 130 * i, -240, null);
            LevelDrawer drawer = select.gameObject.AddComponent<LevelDrawer>();
            select.onClick.AddListener(drawer.Select);
            drawer.Zone = 0;
            drawer.LevelId = i;
            // The level name sits 10 px above the button's centre and its type 10 px below.
            drawer.LevelName = Label("LevelName", select.transform, 0, 10);
            drawer.LevelType = Label("LevelType", select.transform, 0, -10);
            drawer.LevelImage = select.gameObject.AddComponent<Image>();
            drawer.Done = Go("Done", select.transform, Vector3.zero);
        }
        // These four buttons call CommonGUICommands methods on the controller's object.
        Btn("SaveData", levelPanel.transform, -250, -320, commands.SaveData);
        Btn("LoadData", levelPanel.transform, -50, -320, commands.LoadData);
        Btn("DeffaulData", levelPanel.transform, 150, -320, commands.DeffaulData);
        Btn("SelectTankToMultiplayer", levelPanel.transform, 400, -320, commands.SelectTankToMultiplayer);

        // Of the three panels, only the level panel starts active.
        Animator tankPanel = Panel("SelectTankWindow", panels, false);
        SelectTankWindow tankWindow = tankPanel.gameObject.AddComponent<SelectTankWindow>();
        // The scroll is 1000x200, 150 px above the centre; its panel starts 400 px left of the
        // scroll's centre.
        tankWindow.TankSelectionScroll = Ui("TankSelectionScroll", tankPanel.transform, 0, 150, 1000, 200).gameObject.AddComponent<ScrollRectSnap>();
        tankWindow.TankSelectionScroll.panel = Ui("TankPanel", tankWindow.TankSelectionScroll.transform, -400, 0, 0, 0);
        tankWindow.TankSelectionElementPrefab = Resources.Load<GameObject>("Prefabs/UI/TankSelectionElement");
        tankWindow.SelectedTankInfoPanel = TankInfo(tankPanel.transform);
        tankWindow.PlayButton = Btn("PlayButton", tankPanel.transform, 500, -320, null);
        tankWindow.LevelText = Label("LevelText", tankPanel.transform, 0, 320);
        tankWindow.LevelTypeText = Label("LevelTypeText", tankPanel.transform, 0, 280);
        tankWindow.MoneyText = Label("MoneyText", tankPanel.transform, 560, 320);
        // The skills scroll is a ScrollRect on the AbilitySelectUI's own object, with its
        // container 200 px to the left.
        AbilitySelectUI skills = Ui("AbilitySelectUI", tankPanel.transform, 250, -120, 600, 150).gameObject.AddComponent<AbilitySelectUI>();
        skills.skillsScroll = skills.gameObject.AddComponent<ScrollRect>();
        skills.skillsScrollContainer = Ui("SkillsContainer", skills.transform, -200, 0, 0, 0);
        skills.skillDrawlerPrefab = Resources.Load<GameObject>("Prefabs/UI/SkillDrawler");
        skills.skillDrawlerOffset = 10;
        skills.currSkillText = Label("currSkillText", skills.transform, 0, 100);

        Animator shopPanel = Panel("ShopWindow", panels, false);
        ShopWindow shop = Shop(shopPanel.transform, main);
        // LoadingUI.instance is read when the button is clicked, not when the button is made.
        Btn("OpenMenu", levelPanel.transform, -500, -320, () => LoadingUI.instance.OpenMenu(shopPanel));

        // Declared before the lambda captures it and set by Curtain further down, so a click reads
        // the curtain made there.
        LoadingUI loading = null;
        Btn("OpenLastMenu", canvas, -560, 320, () => loading.OpenLastMenu());
        // The language window starts inactive, because Window defaults to false.
        GameObject lang = Window("LangSelectWindow", canvas);
        Btn("SetLanguage en", lang.transform, -300, 0, () => commands.SetLanguage("en"));
        Btn("SetLanguage ru", lang.transform, -100, 0, () => commands.SetLanguage("ru"));
        Btn("ChangeLang", lang.transform, 100, 0, commands.ChangeLang);
        Btn("SelectLang", lang.transform, 300, 0, commands.SelectLang);
        // As the canvas's last child, the curtain draws over every panel and window made before
        // it.
        loading = Curtain(canvas);
        loading.screenManager = screens;

        // The controller and InitializeLists receive the finished panels, so they are set up only
        // after everything above exists.
        screens.initiallyOpen = levelPanel;
        main.SelectTankWindow = tankPanel;
        main.loadingPanel = loading.gameObject;
        main.LangSelectWindow = lang;
        main.ScreenManager = screens;
        main.ShoppingWindow = shop;

        // Created last of the menu objects, so it wakes after all of them.
        InitializeLists init = new GameObject("InitializeLists").AddComponent<InitializeLists>();
        init.MainMenu = levels;
        init.MainMenuCamera = levelCamera;
        init.MainScreenManager = screens;
        init.ShopAnimator = shopPanel;
        init.SelectTankAnimator = tankPanel;
        init.SelectLevelAnimator = levelPanel;
    }

    static SelectedTankItemInfo TankInfo(Transform parent)
    {
        // The info labels are stacked 40 px apart, from y = 100 down to y = -140, with the two
        // marks side by side at y = 60.
        SelectedTankItemInfo info = Ui("SelectedTankItemInfo", parent, -400, -120, 400, 250).gameObject.AddComponent<SelectedTankItemInfo>();
        info.GunTypeText = Label("GunTypeText", info.transform, 0, 100);
        info.RicochetMark = Ui("RicochetMark", info.transform, -100, 60).gameObject;
        info.ShardsMark = Ui("ShardsMark", info.transform, 100, 60).gameObject;
        info.LivesText = Label("LivesText", info.transform, 0, 20);
        info.DamageText = Label("DamageText", info.transform, 0, -20);
        info.SpeedText = Label("SpeedText", info.transform, 0, -60);
        info.AmmoText = Label("AmmoText", info.transform, 0, -100);
        info.ProjectileSpeedText = Label("ProjectileSpeedText", info.transform, 0, -140);
        return info;
    }

    static ShopWindow Shop(Transform panel, MainMenuController main)
    {
        ShopWindow shop = panel.gameObject.AddComponent<ShopWindow>();
        shop.MoneyText = Label("MoneyText", panel, 560, 320);
        SelectedTankDrawer drawer = Ui("SelectedTankDrawer", panel, 0, 100, 400, 200).gameObject.AddComponent<SelectedTankDrawer>();
        drawer.TankName = Label("TankName", drawer.transform, 0, 60);
        drawer.TankImage = drawer.gameObject.AddComponent<Image>();
        drawer.TankLevel = Label("TankLevel", drawer.transform, 0, -60);
        // The upgrade button calls the controller, and its ButtonUpgrade shows the price in a
        // label at the button's centre.
        Button upgrade = Btn("OnUpgradePressed", panel, 0, -200, main.OnUpgradePressed);
        ButtonUpgrade price = upgrade.gameObject.AddComponent<ButtonUpgrade>();
        price.priceLabel = Label("priceLabel", upgrade.transform, 0, 0);
        shop.TankDrawer = drawer;
        shop.UpgradeButton = price;
        return shop;
    }

    /// <summary>
    /// Builds the battle field, spawn points and optional objects, then the pathfinding grid, the
    /// in-game managers, the camera rig, the UI with its windows, and the game modes with their
    /// spawners.
    /// </summary>
    public static void Level()
    {
        // A field 60 wide and 90 deep (the square grid holds it): the player starts at the near end,
        // the enemies at the far one, a row of crates between; enemy tanks see 25, the boss 30.
        var ground = new GameObject("Ground");
        ground.tag = "GroundObject";
        BoxCollider groundBox = ground.AddComponent<BoxCollider>();
        // The collider is 1 thick and centred at y = -0.5, so its top face lies at y = 0 over x
        // from -30 to 30 and z from -45 to 45.
        groundBox.center = new Vector3(0, -0.5f, 0);
        groundBox.size = new Vector3(60, 1, 90);
        for (int i = 0; i < 4; i++)
            Spawn("Prefabs/Crate", new Vector3(-15 + 10 * i, 0, 0)).GetComponent<DestructableBox>().needDestroy = i % 2 == 0;
        Spawn("Prefabs/FrictionZone", new Vector3(-18, 0, -20));

        var red = Go("RedSpawnPoint", null, new Vector3(0, 0, -35));
        var blue = new Transform[3];
        for (int i = 0; i < blue.Length; i++)
            blue[i] = Go("BlueSpawnPoint", null, new Vector3(-20 + 20 * i, 0, i == 1 ? 30 : 25)).transform;
        var bossPoint = Go("SpawnBossPoint", null, new Vector3(0, 0, 25));
        var basePoint = Go("SpawnBasePoint", null, new Vector3(0, 0, 28));
        // Each OptionalObject carries one LevelType: base point, crate, and two turrets for Boss
        // and Arena.
        basePoint.AddComponent<OptionalObject>().Type = LevelType.DestroyBase;
        Spawn("Prefabs/Crate", new Vector3(-20, 0, 10)).AddComponent<OptionalObject>().Type = LevelType.DestroyAll;
        Spawn("Prefabs/EnemyTurret", new Vector3(20, 0, 15)).AddComponent<OptionalObject>().Type = LevelType.Boss;
        Spawn("Prefabs/EnemyTurret", new Vector3(-20, 0, 15)).AddComponent<OptionalObject>().Type = LevelType.Arena;
        AstarPath astar = new GameObject("AstarPath").AddComponent<AstarPath>();
        // 45 by 45 nodes of size 2 make 90 by 90 units around the origin, x and z from -45 to 45.
        astar.graphs = new NavGraph[] { new GridGraph { width = 45, depth = 45, nodeSize = 2 } };

        var managers = new GameObject("InGameManagers");
        ExplosionSpawner explosions = managers.AddComponent<ExplosionSpawner>();
        explosions.StandartExplosion = Resources.Load<GameObject>("Prefabs/Explosion");
        explosions.StardartSpelledExplosion = Resources.Load<GameObject>("Prefabs/ExplosionSpelled");
        explosions.StandartNotPenetratedExplosion = Resources.Load<GameObject>("Prefabs/ExplosionNotPenetrated");
        managers.AddComponent<TimedPooledDestroy>();
        managers.AddComponent<SkillsManager>();
        managers.AddComponent<Ads.AdmobManager>();

        var rig = new GameObject("CameraRig");
        rig.AddComponent<CameraFollow>();
        // The camera sits 45 up and 20 behind the rig, pitched 60 degrees down.
        GameObject camera = Go("Camera", rig.transform, new Vector3(0, 45, -20));
        camera.transform.localRotation = Quaternion.Euler(60, 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Transform canvas = Canvas();
        canvas.gameObject.AddComponent<GameCameraInit>();
        CommonGUICommands commands = canvas.gameObject.AddComponent<CommonGUICommands>();
        InputManager input = canvas.gameObject.AddComponent<InputManager>();
        input.InputCanvas = canvas.gameObject;
        // The full-screen catcher is made before the sticks and buttons, so they draw over it as
        // later siblings.
        Ui("ClickCatcher", canvas, 0, 0, 1280, 720).gameObject.AddComponent<ClickCatcher>();
        // The two corners of the dead zone are pixel (0, 0) and pixel (400, 300), the bottom left
        // of the screen.
        input.StartDeadZone = Ui("StartDeadZone", canvas, -640, -360, 0, 0);
        input.EndDeadZone = Ui("EndDeadZone", canvas, -240, -60, 0, 0);
        // Each stick is 300x300 at y = -200. The left one is centred on pixel (200, 160); both
        // right sticks share pixel (1080, 160).
        input.LeftJoystickGO = Stick("LeftJoystick", canvas, -440, JoystickModes.Left);
        input.RightJoystickGO = Stick("RightJoystick", canvas, 440, JoystickModes.Right);
        input.RightDragJoystickGO = Stick("RightDragJoystick", canvas, 440, JoystickModes.Draggable);
        input.hpView = View("hpView", canvas, -560);
        input.ammoView = View("ammoView", canvas, -360);
        // The pause button sits in the top right, with the skill button at the right edge and the
        // heal button 100 px above it.
        Btn("OpenPauseMenu", canvas, 560, 320, input.OpenPauseMenu);
        Button skill = Btn("UseSkill", canvas, 560, 0, commands.UseSkill);
        input.SkillIco = skill.gameObject.AddComponent<Image>();
        Button heal = Btn("HealSpell", canvas, 560, 100, null);
        HealSpell spell = heal.gameObject.AddComponent<HealSpell>();
        spell.Img = heal.gameObject.AddComponent<Image>();
        heal.onClick.AddListener(spell.Activate);
        // The guns of the second-grade Scout: 0 the straight gun, 1 the multi gun.
        Btn("SelectGun 0", canvas, 440, 200, () => input.SelectGun(0));
        Btn("SelectGun 1", canvas, 560, 200, () => input.SelectGun(1));
        // Top left, clear of the far enemies that a tap aims at (every UI rect takes the pointer).
        Label("FpsText", canvas, -560, 280).gameObject.AddComponent<FPSCounter>();
        Label("Logger", canvas, -360, 280).gameObject.AddComponent<Logger>();

        // The end-of-battle windows start inactive, as Window makes them; the win labels are 50 px
        // apart.
        input.winView = Window("WinMenu", canvas).AddComponent<WinMenu>();
        input.winView.EnemiesKilledText = Label("EnemiesKilledText", input.winView.transform, 0, 150);
        input.winView.TimeText = Label("TimeText", input.winView.transform, 0, 100);
        input.winView.ShootsText = Label("ShootsText", input.winView.transform, 0, 50);
        input.winView.HitsText = Label("HitsText", input.winView.transform, 0, 0);
        // Each win and death button first calls SaveLastLevel, with true only where play goes on
        // past the level, and then runs its action.
        Btn("OnWinPanelOkClick", input.winView.transform, -300, -250, () => { input.SaveLastLevel(true); input.OnWinPanelOkClick(); });
        Btn("OnWinPanelRetryClick", input.winView.transform, 0, -250, () => { input.SaveLastLevel(false); input.OnWinPanelRetryClick(); });
        input.winView.NextLevelBtn = Btn("NextLevel", input.winView.transform, 300, -250, () => { input.SaveLastLevel(true); input.NextLevel(); }).gameObject;
        input.dmView = Window("DeathMenu", canvas).AddComponent<MenuWindow>();
        Btn("OnDeathPanelMenuClick", input.dmView.transform, -150, -250, () => { input.SaveLastLevel(false); input.OnDeathPanelMenuClick(); });
        Btn("OnDeathPanelRetryClick", input.dmView.transform, 150, -250, () => { input.SaveLastLevel(false); input.OnDeathPanelRetryClick(); });
        EndMenu end = Window("EndMenu", canvas).AddComponent<EndMenu>();
        input.endMenu = end;
        // The EndMenu's NextLevel calls the action directly, without SaveLastLevel.
        end.NextLevelBtn = Btn("NextLevel", end.transform, 300, -250, input.NextLevel).gameObject;
        Btn("LoadShopMenu", end.transform, -300, -250, input.LoadShopMenu);
        input.pauseMenu = Window("PauseMenu", canvas).AddComponent<PauseMenu>();
        Btn("ClosePauseMenu", input.pauseMenu.transform, 0, 100, input.ClosePauseMenu);
        Btn("Restart", input.pauseMenu.transform, 0, 0, input.Restart);
        Btn("LoadMenu", input.pauseMenu.transform, 0, -100, input.LoadMenu);
        Btn("OpenEndMenu", input.pauseMenu.transform, 0, -200, input.OpenEndMenu);
        // The three pause buttons switch the control mode that PlayerController reads.
        Btn("SetSingle", input.pauseMenu.transform, -300, 200, input.SetSingle);
        Btn("SetDouble", input.pauseMenu.transform, 0, 200, input.SetDouble);
        Btn("SetDraggable", input.pauseMenu.transform, 300, 200, input.SetDraggable);
        // The curtain is made after every window, so it draws over all of them.
        input.loadingPanel = Curtain(canvas).gameObject;
        // A new Log is made only when FindObjectOfType finds none.
        if (Object.FindObjectOfType<Log>() == null)
            new GameObject("Log").AddComponent<Log>();

        GamemodeManager modes = new GameObject("GamemodeManager").AddComponent<GamemodeManager>();
        EnemySpawnerDestroyAll waves = modes.gameObject.AddComponent<EnemySpawnerDestroyAll>();
        var wave = new WaveEntity();
        // The tank count comes from GameManager.SelectedLevel, so a level must be selected before
        // this builder runs.
        wave.Enemys.Add(new Enemy { EnemyObject = Resources.Load<GameObject>("Prefabs/EnemyTank"), count = GameManager.SelectedLevel.countTank });
        waves.Waves.Add(wave);
        EnemySpawnerContinuous stream = modes.gameObject.AddComponent<EnemySpawnerContinuous>();
        // The continuous spawner keeps one wave entry with a spawn chance of 1.
        stream.Waves.Add(new ContinuousWaveEntity { Object = Resources.Load<GameObject>("Prefabs/EnemyTank"), SpawnChance = 1 });
        // DestroyAll uses the wave spawner, Boss and DestroyBase share the continuous one, and
        // Arena gets no spawner here.
        modes.gameObject.AddComponent<GamemodeDestroyAll>().Spawner = waves;
        modes.gameObject.AddComponent<GamemodeBoss>().Spawner = stream;
        modes.gameObject.AddComponent<GamemodeDestroyBase>().Spawner = stream;
        modes.gameObject.AddComponent<GamemodeArena>();
        modes.astar = astar;
        modes.RedSpawnPoint = red.transform;
        modes.BlueSpawnPoints = blue;
        modes.SpawnBossPoint = bossPoint;
        modes.SpawnBasePoint = basePoint;
    }

    static GameObject Stick(string name, Transform canvas, float x, JoystickModes mode)
    {
        // A 300x300 stick with radius 60 and an 80x80 handle at its centre.
        Joystick stick = Ui(name, canvas, x, -200, 300, 300).gameObject.AddComponent<Joystick>();
        stick.jm = mode;
        stick.radius = 60;
        stick.handle = Ui("Handle", stick.transform, 0, 0, 80, 80);
        return stick.gameObject;
    }

    static ViewObject View(string name, Transform canvas, float x)
    {
        // Every view is a label on the top row, at y = 320.
        Text label = Label(name, canvas, x, 320);
        ViewObject view = label.gameObject.AddComponent<ViewObject>();
        view.label = label;
        return view;
    }
}
