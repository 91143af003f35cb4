/*
 * Builds the whole main scene in code: Create makes an instance and runs BuildAll, and the fields
 * keep what was built so the other builders in this partial class can reach it. BuildAll's order
 * matters because builders read fields set by earlier ones. The camera rig makes CameraCenter, Rig
 * and RaceManagement before the player and interface hook into them. The interface makes the
 * sliders and FuelWarning that cars use. The notebook makes PCUI and Computer before the
 * interactions and shop rows need them. Shop rows and the PCUI lists are built last, from
 * ShopVehicles and Races as those lists stand after every vehicle and race builder has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using static Build;

// The main scene in code: the objects the scripts find by name and the references the inspector
// would hold, with plain data. The ground's top is at height 5.
public partial class MainScene
{
    /// <summary>
    /// Thirteen names; BuildNotebook sizes the achievement images, backgrounds and colours from
    /// this array's length.
    /// </summary>
    public static readonly string[] AchievementNames =
    {
        "First Purchase", "Collector", "Flying!", "Looking Good!", "Cheater", "Retro Gamer", "Refreshing!",
        "Soda King", "Racer", "First Race", "Gears!", "Traveller", "Just On Time!"
    };

    public GameObject Canvas, MainMenu, PCGameUI, PauseMenu, SettingsScreen, CheatsScreen, CameraCenter, MainCamera, Interaction, FuelWarning;
    public UserInterface UserInterface;
    public SettingsMenu Settings;
    public Hints Hints;
    public Cheats Cheats;
    public PCUI PCUI;
    public Computer Computer;
    public CameraManagement Rig;
    public RaceManagement RaceManagement;
    public Player Player;
    public CharacterManager Character;
    public EventSystem EventSystem;
    public Vehicle Car;
    public List<Vehicle> ShopVehicles = new List<Vehicle>();
    public List<Race> Races = new List<Race>();
    public Slider BoostSlider, TimeSlider;

    public static MainScene Create()
    {
        MainScene scene = new MainScene();
        scene.BuildAll();
        return scene;
    }

    void BuildAll()
    {
        GameObject ground = Obj("Terrain", null, 0, 0, 0);
        // A 400 by 10 by 400 box centred at the origin spans x and z from -200 to 200 and y from
        // -5 to 5.
        Box<BoxCollider>(ground, 400, 10, 400);
        // The tag must exist in the project's tag list; assigning an undefined tag throws in
        // Unity.
        ground.tag = "Streets";
        // The same Terrain goes to UserInterface and to the settings menu.
        Terrain terrain = ground.AddComponent<Terrain>();

        EventSystem = Obj("EventSystem").AddComponent<EventSystem>();
        Canvas = Obj("Canvas");
        BuildCameraRig();
        BuildPlayer();
        BuildUserInterface(terrain);
        BuildNotebook();
        // Car is built at x = 0 and kept only in the Car field here; Pickup, at x = 30, is added
        // to ShopVehicles.
        Car = BuildCar("Car", 0, 8, 3000);
        Pickup = BuildCar("Pickup", 30, 8, 3500);
        ShopVehicles.Add(Pickup);
        BuildVehicles();
        BuildRaces();
        BuildInteractions();
        BuildWorld();
        // ObjectsOf copies into new arrays, so these are snapshots of the lists at this point;
        // anything added to the lists later is not reflected.
        PCUI.Vehicles = ObjectsOf(ShopVehicles);
        PCUI.Races = ObjectsOf(Races);
        // BuildShop reads ShopVehicles.Count and the shop and garage pages from the notebook, so
        // it has to follow both.
        BuildShop();
        BuildMenus();
    }

    /// <summary>
    /// Keeps the list's order; an empty list gives an empty array.
    /// </summary>
    static GameObject[] ObjectsOf<T>(List<T> list) where T : Component
    {
        GameObject[] objects = new GameObject[list.Count];
        for (int i = 0; i < list.Count; i++) objects[i] = list[i].gameObject;
        return objects;
    }

    void BuildCameraRig()
    {
        // Sits 0.3 above the ground's top; its sphere trigger, scaled 3, has a radius of 1.5.
        CameraCenter = Obj("CameraCenter", null, 0, 5.3f, 0);
        Box<SphereCollider>(CameraCenter, 3, 3, 3, true);
        Rig = CameraCenter.AddComponent<CameraManagement>();
        // CameraManagement, RaceManagement and SimpleRotation share the CameraCenter object.
        RaceManagement = CameraCenter.AddComponent<RaceManagement>();
        CameraCenter.AddComponent<SimpleRotation>().Rotation = new Vector3(0, 5, 0);

        MainCamera = Obj("Main Camera", CameraCenter, 0, 2, -6);
        // The MainCamera tag is how Unity's Camera.main finds this camera.
        MainCamera.tag = "MainCamera";
        MainCamera.AddComponent<Camera>();
        Rig.Cameras = new[] { MainCamera };
        // Camera positions and focus points are paired by index. FPVCameraModeID = 2 picks the
        // third pair, whose camera position is Vector3.zero.
        Rig.CamerasPositions = new[] { new Vector3(0, 2, -6), new Vector3(0, 4, -10), Vector3.zero };
        Rig.FocusPoints = new[] { new Vector3(0, 1, 0), new Vector3(0, 1.5f, 0), new Vector3(0, 1, 2) };
        Rig.FPVCameraModeID = 2;
        Rig.CameraPositionChangeSpeed = 5;
        Rig.MouseSensivity = new Vector2(100, 100);
        Rig.JoystickSensivity = new Vector2(100, 100);
        // The lists start empty rather than null.
        Rig.ActualVehicle = new List<GameObject>();
        Rig.NearbyElevator = new List<Elevator>();
        Rig.NearbyFerry = new List<GameObject>();
        Rig.MiniMapCamera = Obj("MiniMapCamera").transform;
        Rig.BreakableObjectReseter = Obj("BreakableObjectReseter").transform;
        // The reseter is a 60-unit trigger cube at the world origin.
        Box<BoxCollider>(Rig.BreakableObjectReseter.gameObject, 60, 60, 60, true);
        Rig.DepthOfFieldOFF = new DepthOfFieldModel();
        Rig.DepthOfFieldON = new DepthOfFieldModel();
        // Red stands for empty fuel and green for full.
        Rig.fuelEmptyColor = new Color(1, 0, 0, 1);
        Rig.fuelFullColor = new Color(0, 1, 0, 1);

        // Rig and RaceManagement share one Interaction object and one InteractionText label.
        Interaction = Obj("Interaction");
        Rig.Interaction = Interaction;
        Rig.InteractionText = Label("InteractionText", Interaction);
        RaceManagement.Interaction = Interaction;
        RaceManagement.InteractionText = Rig.InteractionText;
        RaceManagement.CheckpointPointer = Obj("CheckpointPointer");
    }

    void BuildPlayer()
    {
        // The player stands at y = 5, the ground's top.
        GameObject player = Obj("Player", null, 0, 5, 0);
        Player = player.AddComponent<Player>();
        Character = player.AddComponent<CharacterManager>();
        player.AddComponent<Animator>();
        // Drag stands in for the ground's friction, so the player stops when no longer driven.
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.mass = 70;
        body.drag = 2;
        player.AddComponent<CapsuleCollider>();
        Player.Speed = 6;
        Player.RotationSpeed = 5;
        Player.JumpForce = 15000;
        // The first-person point sits at 1.7, just above the Head object at 1.6, and 0.2 forward.
        Player.FPVCameraPosition = Obj("PlayerFPV", player, 0, 1.7f, 0.2f).transform;
        Player.HeadBone = Obj("Head", player, 0, 1.6f, 0).transform;
        Player.Ferry = new List<GameObject>();
        Player.CameraManagement = Rig;
        Dress(Character);

        // Player and Character on the rig are both the same player object.
        Rig.Player = player;
        Rig.Character = player;
        // The hands sit 0.3 either side at height 1; BuildNotebook later passes them to Computer.
        Rig.Hand0 = Obj("Hand0", player, -0.3f, 1, 0);
        Rig.Hand1 = Obj("Hand1", player, 0.3f, 1, 0);
    }

    void BuildUserInterface(Terrain terrain)
    {
        // UserInterface, SettingsMenu, Hints and Cheats all live on this one object, which
        // Rig.UserInterface also points to.
        GameObject ui = Obj("UserInterface");
        UserInterface = ui.AddComponent<UserInterface>();
        Settings = ui.AddComponent<SettingsMenu>();
        Hints = ui.AddComponent<Hints>();
        // While disabled, Unity does not run Hints' update callbacks.
        Hints.enabled = false;
        Cheats = ui.AddComponent<Cheats>();
        Rig.UserInterface = ui;

        UserInterface.CameraCenter = CameraCenter;
        UserInterface.CameraPositionMainMenu = Obj("CameraPositionMainMenu", null, 0, 40, -60).transform;
        UserInterface.Terrain = terrain;
        UserInterface.EventSystem = EventSystem;
        UserInterface.AndroidGameUI = Obj("AndroidGameUI", Canvas);
        PCGameUI = Obj("PCGameUI", Canvas);
        UserInterface.PCGameUI = PCGameUI;
        UserInterface.UIToggle = Obj("UIToggle", Canvas).AddComponent<Toggle>();
        UserInterface.UIToggle.isOn = true;
        UserInterface.CashFeedBack = Label("CashFeedBack", PCGameUI);
        UserInterface.CashFeedBack.gameObject.AddComponent<Animator>();

        Obj("News", Canvas);
        MainMenu = Obj("MainMenu", Canvas);
        // CashText holds two labels, the main menu's and the in-game PC interface's.
        Text menuCash = Label("MenuCash", MainMenu);
        Btn("StartGame", MainMenu, () =>
        {
            // StartGame runs before the main menu is closed.
            UserInterface.StartGame();
            UserInterface.CloseMenu(MainMenu);
        });
        UserInterface.CashText = new[] { menuCash, Label("CashText", PCGameUI) };

        PauseMenu = Hidden(Obj("PauseMenu", Canvas));
        UserInterface.PauseMenu = PauseMenu;
        UserInterface.ResumeButton = Btn("Resume", PauseMenu, () => UserInterface.Pause()).gameObject;
        // RaceManagement already exists from BuildCameraRig, so the pause menu's cancel button can
        // call it.
        RaceManagement.RaceButton = Btn("CancelRace", PauseMenu, () => RaceManagement.CancelRace());
        // The range is 0.1 to 1, starting at 0.5; the slider starts hidden, and BuildCheats lists
        // it among the cheat objects.
        TimeSlider = Sld("TimeSlider", Canvas, 0.1f, 1);
        TimeSlider.value = 0.5f;
        Hidden(TimeSlider.gameObject);
        UserInterface.TimeSlider = TimeSlider;
        // The range is 0 to 500, starting at 200. It starts hidden, and BuildCar gives this one
        // slider to every car.
        BoostSlider = Sld("BoostSlider", PCGameUI, 0, 500);
        BoostSlider.value = 200;
        Hidden(BoostSlider.gameObject);

        // FuelWarning starts hidden; AddVehicle gives this one object to every vehicle.
        FuelWarning = Hidden(Obj("FuelWarning", PCGameUI));
        Label("FuelWarningText", FuelWarning, "Low Fuel!");
        Rig.FuelUI = Obj("FuelUI", PCGameUI);
        Rig.fuelPointer = Obj("FuelPointer", Rig.FuelUI).transform;
        Rig.fuelPointer.gameObject.AddComponent<Image>();
        Rig.AirTimeText = Label("AirTimeText", PCGameUI);
        Rig.OnScreenInteraction = Label("OnScreenInteraction", PCGameUI);
        Rig.UnderWaterColor = Obj("UnderWaterColor", PCGameUI);

        // These run last because BuildCheats reads TimeSlider and BoostSlider, and BuildHints uses
        // PCGameUI.
        BuildSettings(terrain);
        BuildHints();
        BuildCheats();
    }

    void BuildSettings(Terrain terrain)
    {
        GameObject menu = SettingsScreen = Hidden(Obj("SettingsMenu", Canvas));
        Btn("CloseSettings", menu, () => UserInterface.CloseMenu(menu));
        Settings.CameraCenter = Rig;
        Settings.Cameras = new[] { MainCamera };
        Settings.Terrains = new[] { terrain };
        Settings.GraphicsDropdown = Obj("GraphicsDropdown", menu).AddComponent<Dropdown>();
        Settings.ResolutionsDropdown = Obj("ResolutionsDropdown", menu).AddComponent<Dropdown>();
        Settings.FullScreenToggle = Obj("FullScreenToggle", menu).AddComponent<Toggle>();
        Settings.VsyncToggle = Obj("VsyncToggle", menu).AddComponent<Toggle>();
        // The slider ranges match the models below: 0 to 5 for the six antialiasing models, 0 to 4
        // for the five ambient occlusion models, 0 to 2 for the three reflection models, and the
        // default 0 to 1 for the two bloom and two motion blur models.
        Settings.AntialiasingSlider = Sld("AntialiasingSlider", menu, 0, 5);
        Settings.AmbientOcclusionSlider = Sld("AmbientOcclusionSlider", menu, 0, 4);
        Settings.BloomSlider = Sld("BloomSlider", menu);
        Settings.MotionBlurSlider = Sld("MotionBlurSlider", menu);
        Settings.ReflectionsSlider = Sld("ReflectionsSlider", menu, 0, 2);
        Settings.ShadowQualitySlider = Sld("ShadowQualitySlider", menu, 0, 3);
        Settings.DetailDensitySlider = Sld("DetailDensitySlider", menu);
        Settings.DetailDistanceSlider = Sld("DetailDistanceSlider", menu, 0, 250);
        Settings.TreeDistanceSlider = Sld("TreeDistanceSlider", menu, 0, 2000);
        Settings.TextureQualitySlider = Sld("TextureQualitySlider", menu, 0, 3);
        Settings.WaterQualitySlider = Sld("WaterQualitySlider", menu);
        Settings.VolumeSlider = Sld("VolumeSlider", menu);
        // Volume starts at 1, the top of the slider's default range.
        Settings.VolumeSlider.value = 1;
        Settings.LookSensivitySlider = Sld("LookSensivitySlider", menu, 0.1f, 3);
        // Six values from 0 to 1 in steps of 0.2.
        Settings.SliderValues = new[] { 0, 0.2f, 0.4f, 0.6f, 0.8f, 1 };

        // The post-processing component goes on the main camera with a fresh profile.
        PostProcessingBehaviour post = MainCamera.AddComponent<PostProcessingBehaviour>();
        post.profile = new PostProcessingProfile();
        Settings.PostProcessingBehaviour = post;
        Settings.AntiAliasing0 = new AntialiasingModel();
        Settings.AntiAliasing1 = new AntialiasingModel();
        Settings.AntiAliasing2 = new AntialiasingModel();
        Settings.AntiAliasing3 = new AntialiasingModel();
        Settings.AntiAliasing4 = new AntialiasingModel();
        Settings.AntiAliasing5 = new AntialiasingModel();
        Settings.AmbientOcclusion0 = new AmbientOcclusionModel();
        Settings.AmbientOcclusion1 = new AmbientOcclusionModel();
        Settings.AmbientOcclusion2 = new AmbientOcclusionModel();
        Settings.AmbientOcclusion3 = new AmbientOcclusionModel();
        Settings.AmbientOcclusion4 = new AmbientOcclusionModel();
        Settings.Bloom0 = new BloomModel();
        Settings.Bloom1 = new BloomModel();
        Settings.MotionBlur0 = new MotionBlurModel();
        Settings.MotionBlur1 = new MotionBlurModel();
        Settings.ScreenSpaceReflection0 = new ScreenSpaceReflectionModel();
        Settings.ScreenSpaceReflection1 = new ScreenSpaceReflectionModel();
        Settings.ScreenSpaceReflection2 = new ScreenSpaceReflectionModel();
        Settings.OceanBase = Obj("OceanBase");
        Settings.WaterQuality0 = Obj("WaterQuality0");
        Settings.WaterQuality1 = Obj("WaterQuality1");
        Settings.LakeQuality0 = Obj("LakeQuality0");
        Settings.LakeQuality1 = Obj("LakeQuality1");
    }

    void BuildHints()
    {
        Hints.HintMenu = Hidden(Obj("HintMenu", PCGameUI));
        Hints.HintText = Label("HintText", Hints.HintMenu);
        // Keyboard texts, joystick texts and Times each have three entries, paired by index: 3, 12
        // and 25.
        Hints.KeyboardTexts = new[] { "Use W A S D to walk and Left Shift to sprint.", "Press F near a vehicle to drive it.", "Press M to open the map." };
        Hints.JoystickTexts = new[] { "Use the left stick to walk.", "Press Y near a vehicle to drive it.", "Press Start to open the map." };
        Hints.Times = new[] { 3f, 12, 25 };
        Hints.HintToggle = Obj("HintToggle", Canvas);
        Hints.FirstBuyPointers = Items("FirstBuyPointer", PCGameUI, 2);
        Hints.PCCarHint = Hidden(Obj("PCCarHint", PCGameUI));
        Label("PCCarHintText", Hints.PCCarHint, "W/S drive, A/D steer, Space handbrake, L lights");
        Hints.PCHelicopterHint = Hidden(Obj("PCHelicopterHint", PCGameUI));
        Label("PCHelicopterHintText", Hints.PCHelicopterHint, "W/S tilt, A/D turn, Q/E height");
        Hints.PCPlaneHint = Hidden(Obj("PCPlaneHint", PCGameUI));
        Label("PCPlaneHintText", Hints.PCPlaneHint, "W throttle, arrows pitch and roll");
        // The joystick hints get no label, unlike the three PC hints.
        Hints.JoystickCarHint = Hidden(Obj("JoystickCarHint", PCGameUI));
        Hints.JoystickHelicopterHint = Hidden(Obj("JoystickHelicopterHint", PCGameUI));
        Hints.JoystickPlaneHint = Hidden(Obj("JoystickPlaneHint", PCGameUI));
        Hints.CameraCenter = CameraCenter;
    }

    void BuildCheats()
    {
        GameObject menu = CheatsScreen = Hidden(Obj("CheatsMenu", Canvas));
        Btn("CloseCheats", menu, () => UserInterface.CloseMenu(menu));
        Cheats.InputField = Obj("CheatInput", menu).AddComponent<InputField>();
        Btn("EnterCheat", menu, () => Cheats.EnterCheat());
        Cheats.FeedBackScreen = Hidden(Obj("CheatFeedBack", Canvas));
        Cheats.FeedBackText = Label("CheatFeedBackText", Cheats.FeedBackScreen);
        // Codes pair with Objects by index: "slowmotion" with TimeSlider and "boost" with
        // BoostSlider.
        Cheats.CheatCodes = new[] { "slowmotion", "boost" };
        Cheats.Objects = new[] { TimeSlider.gameObject, BoostSlider.gameObject };
    }

    void BuildNotebook()
    {
        // The notebook sits at (5, 5.5, 5), half a unit above the ground, inside a unit trigger
        // cube.
        GameObject notebook = Obj("Notebook", null, 5, 5.5f, 5);
        Box<BoxCollider>(notebook, 1, 1, 1, true);
        PCUI = notebook.AddComponent<PCUI>();
        Computer = notebook.AddComponent<Computer>();
        PCUI.UserInterface = UserInterface;

        // The PC screen starts hidden; inside it, the home page is shown and every other page is
        // hidden.
        GameObject screen = Hidden(Obj("PCUI", Canvas));
        GameObject home = Obj("HomePage", screen);
        GameObject shop = Hidden(Obj("ShopPage", screen));
        GameObject garage = Hidden(Obj("GaragePage", screen));
        GameObject progress = Hidden(Obj("ProgressPage", screen));
        GameObject achievements = Hidden(Obj("AchievementsPage", screen));
        PCUI.PageName = Label("PageName", screen, "Home");
        PCUI.URL = Label("URL", screen, "www.home.com");
        Btn("Shop", home, () => OpenPage(shop, "Shop"));
        Btn("Garage", home, () => OpenPage(garage, "Garage"));
        Btn("Progress", home, () =>
        {
            OpenPage(progress, "Progress");
            // Progress is recalculated after its page is open.
            PCUI.CalculateProgress();
        });
        Btn("Achievements", home, () => OpenPage(achievements, "Achievements"));
        // The Home button sits on the screen rather than on the home page, so it shows on every
        // page.
        Btn("Home", screen, () => OpenPage(home, "Home"));
        PCUI.ProgressPage = progress;

        PCUI.AchievementsNames = AchievementNames;
        int count = AchievementNames.Length;
        PCUI.Achievements = new Image[count];
        PCUI.AchievementsBackgrounds = new Image[count];
        PCUI.AchievementsColors = new Color[count];
        for (int i = 0; i < count; i++)
        {
            PCUI.Achievements[i] = Obj("Achievement" + i, achievements).AddComponent<Image>();
            PCUI.AchievementsBackgrounds[i] = Obj("AchievementBackground" + i, achievements).AddComponent<Image>();
            // Blue rises with the index: i = 0 gives 0 and i = 12 gives 12 / 13 ≈ 0.92. The float
            // cast keeps the division from being integer division, which would give 0.
            PCUI.AchievementsColors[i] = new Color(1, 0.8f, (float)i / count, 1);
        }
        PCUI.UncompletedColor = new Color(0.5f, 0.5f, 0.5f, 1);
        PCUI.AchievementPopUp = Obj("AchievementPopUp", PCGameUI);
        PCUI.AchievementPopUp.AddComponent<Image>();
        PCUI.AchievementPopUp.AddComponent<Animator>();
        PCUI.AchievementPopUpImage = Obj("AchievementPopUpImage", PCUI.AchievementPopUp).AddComponent<Image>();
        PCUI.AchievementPopUpText = Label("AchievementPopUpText", PCUI.AchievementPopUp);

        // Five rows; each out parameter fills the matching PCUI label field.
        PCUI.VehiclesSlider = ProgressRow("Vehicles", progress, out PCUI.VehiclesLabel);
        PCUI.RacesSlider = ProgressRow("Races", progress, out PCUI.RacesLabel);
        PCUI.GearsSlider = ProgressRow("Gears", progress, out PCUI.GearsLabel);
        PCUI.AchievementsSlider = ProgressRow("Achievements", progress, out PCUI.AchievementsLabel);
        PCUI.TotalProgressSlider = ProgressRow("TotalProgress", progress, out PCUI.TotalProgressLabel);
        PCUI.MinimumColor = new Color(1, 0, 0, 1);
        PCUI.MaximumColor = new Color(0, 1, 0, 1);

        PCUI.FeedBackScreen = Hidden(Obj("FeedBack", screen));
        PCUI.FeedBackText = Label("FeedBackText", PCUI.FeedBackScreen);
        Btn("OK", PCUI.FeedBackScreen, () => PCUI.FeedBackScreen.SetActive(false));
        PCUI.SellMenu = Hidden(Obj("SellMenu", screen));
        PCUI.SellMenuPriceText = Label("SellMenuPrice", PCUI.SellMenu);
        Btn("Yes", PCUI.SellMenu, () =>
        {
            // The sale runs before the menu closes.
            PCUI.Sell();
            PCUI.SellMenu.SetActive(false);
        });
        Btn("No", PCUI.SellMenu, () => PCUI.SellMenu.SetActive(false));

        Computer.PCUI = screen;
        Computer.HomePage = home;
        // The order matters: BuildShop reads index 0 as the shop page and index 1 as the garage
        // page.
        Computer.PagesToCloseOnActivate = new[] { shop, garage, progress, achievements, PCUI.FeedBackScreen, PCUI.SellMenu };
        Computer.Player = Player.transform;
        Computer.Hand0 = Rig.Hand0.transform;
        Computer.Hand1 = Rig.Hand1.transform;
        // These positions are local to the notebook.
        Computer.PlayerPosition = Obj("ComputerPlayerPosition", notebook, 0, -0.5f, -1).transform;
        Computer.Hand0Position = Obj("ComputerHand0", notebook, -0.2f, 0, -0.3f).transform;
        Computer.Hand1Position = Obj("ComputerHand1", notebook, 0.2f, 0, -0.3f).transform;
        Computer.CameraCenter = CameraCenter;
        Computer.CameraPosition = Obj("ComputerCamera", notebook, 0, 0.4f, -0.8f).transform;
        Computer.InGameUI = PCGameUI;
        Computer.CameraSpeed = 2;
    }

    /// <summary>
    /// The fill is a child of the slider with an Image; the label sits on the page beside the
    /// slider, not under it.
    /// </summary>
    static Slider ProgressRow(string name, GameObject page, out Text label)
    {
        Slider slider = Sld(name + "Slider", page);
        slider.fillRect = Obj(name + "Fill", slider.gameObject).transform;
        slider.fillRect.gameObject.AddComponent<Image>();
        label = Label(name + "Label", page);
        return slider;
    }

    void OpenPage(GameObject page, string name)
    {
        foreach (GameObject other in Computer.PagesToCloseOnActivate) other.SetActive(false);
        Computer.HomePage.SetActive(false);
        page.SetActive(true);
        PCUI.ChangePageName(name);
        PCUI.ChangeURL("www." + name.ToLower() + ".com");
    }

    // Shop buttons and the vehicle manager, one row a vehicle for sale.
    void BuildShop()
    {
        // The pages come from the notebook's list by index, so BuildNotebook must have run first.
        GameObject shopPage = Computer.PagesToCloseOnActivate[0];
        GameObject garagePage = Computer.PagesToCloseOnActivate[1];
        int count = ShopVehicles.Count;
        PCUI.Buttons = new GameObject[count];
        PCUI.ButtonCovers = new GameObject[count];
        PCUI.PriceTags = new Text[count];
        PCUI.VehicleManagerItems = new GameObject[count];
        PCUI.VehicleManagerCovers = new GameObject[count];
        // For each vehicle there is a Buy button, a cover and a price on the shop page, plus a
        // manager row with Bring and Sell buttons and a cover on the garage page; index i matches
        // ShopVehicles[i].
        for (int i = 0; i < count; i++)
        {
            // Per-iteration copy, so each button's lambda passes its own index.
            int index = i;
            PCUI.Buttons[i] = Btn("Buy" + i, shopPage, () => PCUI.Buy(index)).gameObject;
            PCUI.ButtonCovers[i] = Obj("Bought" + i, shopPage);
            PCUI.PriceTags[i] = Label("Price" + i, shopPage);
            PCUI.VehicleManagerItems[i] = Obj("ManagerItem" + i, garagePage);
            Btn("Bring" + i, PCUI.VehicleManagerItems[i], () => PCUI.BringVehicleToGarage(index));
            Btn("Sell" + i, PCUI.VehicleManagerItems[i], () => PCUI.OpenSellMenu(index));
            PCUI.VehicleManagerCovers[i] = Obj("ManagerCover" + i, garagePage);
        }
    }

    // A car as the scene holds it: Vehicle and Car, four wheels with meshes, body and engine sound.
    Vehicle BuildCar(string name, float x, float z, int price)
    {
        // The body starts 0.6 above the ground's top.
        GameObject root = Obj(name, null, x, 5.6f, z);
        Rigidbody body = root.AddComponent<Rigidbody>();
        body.mass = 800;
        CapsuleCollider capsule = root.AddComponent<CapsuleCollider>();
        capsule.radius = 1;
        AudioSource engine = root.AddComponent<AudioSource>();
        Vehicle vehicle = AddVehicle(root, price);
        vehicle.IsACar = true;
        Car car = root.AddComponent<Car>();
        car.ForwardTorque = 200;
        car.ReverseTorque = 100;
        car.BrakeForce = 400;
        car.SteerAngle = 30;
        car.EngineSound = engine;
        car.EngineSoundVolume = 0.8f;
        car.EnginePitchMinimum = 0.6f;
        car.EnginePitchMaximum = 2;
        car.EnginePitchSensivity = 0.005f;
        car.FuelUsage = 1;
        car.Colliders = new WheelCollider[4];
        car.Meshes = new Transform[4];
        string[] corners = { "FL", "FR", "RL", "RR" };
        for (int i = 0; i < 4; i++)
        {
            // Even i gives -0.8 and odd i gives 0.8; i below 2 gives 1.3 and the rest give -1.3.
            // FL therefore gets -0.8 and 1.3, and RR gets 0.8 and -1.3, matching the corner names.
            car.Colliders[i] = Wheel("Wheel" + corners[i], root, i % 2 == 0 ? -0.8f : 0.8f, i < 2 ? 1.3f : -1.3f);
            car.Meshes[i] = Obj("WheelMesh" + corners[i], root).transform;
        }
        // The two front wheels, FL and FR, are the ones that turn.
        car.TurningColliders = new[] { car.Colliders[0], car.Colliders[1] };
        // Headlights and brake lights start hidden.
        car.Lights = new[] { Hidden(Obj("Headlights", root)) };
        car.BrakeLights = new[] { Hidden(Obj("BrakeLights", root)) };
        car.LightSwitchSound = new[] { Obj("LightSwitch", root).AddComponent<AudioSource>() };
        car.BoostSlider = BoostSlider;
        return vehicle;
    }

    // The parts every vehicle has: seat, hands, camera points, chassis, garage spot and fuel warning.
    Vehicle AddVehicle(GameObject root, int price)
    {
        Vehicle vehicle = root.AddComponent<Vehicle>();
        vehicle.Price = price;
        // The garage row lies behind the player's start.
        vehicle.GaragePosition = Obj(root.name + "Garage", null, root.transform.position.x, root.transform.position.y, -20).transform;
        vehicle.SmokeParticles = new[] { Hidden(Obj("Smoke", root)) };
        vehicle.FocusPoint = Obj("Focus", root, 0, 1, 0).transform;
        vehicle.FPVCameraPosition = Obj("FPV", root, -0.4f, 1.1f, 0).transform;
        vehicle.SteeringWheel = new[] { Obj("SteeringWheel", root, -0.4f, 0.8f, 0.5f).transform };
        // The seat, first-person point and steering wheel share x = -0.4; the hands sit 0.2 either
        // side of it.
        vehicle.CharacterPosition = Obj("Seat", root, -0.4f, 0, 0).transform;
        vehicle.Hand0Position = Obj("Hand0Position", root, -0.6f, 0.8f, 0.5f).transform;
        vehicle.Hand1Position = Obj("Hand1Position", root, -0.2f, 0.8f, 0.5f).transform;
        vehicle.Chassis = Obj("Chassis", root);
        vehicle.Chassis.AddComponent<MeshRenderer>();
        vehicle.DefaultColor = new Color(0.8f, 0.1f, 0.1f, 1);
        vehicle.InteractionOffset = new Vector3(0, 2, 0);
        // 0.6 below a root at 5.6 puts the entry point at height 5, the ground's top, 2 units to
        // the car's left.
        vehicle.EnterPosition = Obj("EnterPosition", root, -2, -0.6f, 0).transform;
        vehicle.FuelWarning = FuelWarning;
        vehicle.WaterLevel = 1;
        vehicle.NormalDrag = 0.05f;
        return vehicle;
    }
}
