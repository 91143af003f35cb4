/*
 * Builds the main scene's menus and wires their buttons and settings controls to the components
 * that handle them. BuildMenus sets up the map and north icon, the pause menu's progress display
 * and buttons, the notebook keyboard, the social links and the store button, then calls
 * WireSettings. Several objects it reads must already exist, such as Canvas, PauseMenu, Rig,
 * Player and Computer. The progress display copies ShopVehicles and Races into arrays, so this
 * must run after the vehicles and races are added to those lists.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

// The map, the settings controls' events, the progress display, the notebook's keyboard, the
// social links and the store button.
public partial class MainScene
{
    public Map Map;
    public MapIcon NorthIcon;
    public ProgressDisplay ProgressDisplay;
    public RGBKeyboard Keyboard;
    public SocialLinks SocialLinks;

    /// <summary>
    /// Each Btn call here attaches a lambda, so a button works on whatever object the field holds
    /// when it is clicked, not when it was wired.
    /// </summary>
    void BuildMenus()
    {
        Map = Obj("MapManager").AddComponent<Map>();
        Map.MapUI = Obj("Map", Canvas);
        // The map camera is a separate top-level object 300 units above the origin, and it gets a
        // Camera component of its own.
        Map.MapCamera = Obj("MapCamera", null, 0, 300, 0);
        Map.MapCamera.AddComponent<Camera>();
        Map.PlayerIcon = Obj("PlayerIcon");
        Map.CameraCenter = CameraCenter.transform;
        Map.Player = Player.transform;
        // The north icon lives on the PC game UI and is given both the rig's minimap camera and
        // the map's UI object.
        NorthIcon = Obj("NorthIcon", PCGameUI).AddComponent<MapIcon>();
        NorthIcon.MiniMapCamera = Rig.MiniMapCamera;
        NorthIcon.Map = Map.MapUI;

        ProgressDisplay = Obj("ProgressDisplay", PauseMenu).AddComponent<ProgressDisplay>();
        // ToArray takes a copy, so vehicles or races added to the lists after this line are not
        // counted by the progress display.
        ProgressDisplay.Vehicles = ShopVehicles.ToArray();
        ProgressDisplay.Races = Races.ToArray();
        ProgressDisplay.VehiclesText = Label("VehiclesProgress", ProgressDisplay.gameObject);
        ProgressDisplay.RacesText = Label("RacesProgress", ProgressDisplay.gameObject);
        Btn("Settings", PauseMenu, () => UserInterface.OpenMenu(SettingsScreen));
        Btn("BackToGarage", PauseMenu, () => Rig.BackToGarage());
        Btn("BackToMainMenu", PauseMenu, () => UserInterface.LoadScene("LoadingScreen"));
        Btn("Quit", PauseMenu, () => UserInterface.ExitGame());
        Btn("ResetProgress", SettingsScreen, () => UserInterface.ResetProgress());
        // AddListener adds to the resume button's existing listeners, so resuming also hides the
        // cursor.
        UserInterface.ResumeButton.GetComponent<Button>().onClick.AddListener(UserInterface.HideCursor);

        // The keyboard component sits on the PC UI object, and its Image is on a child named
        // Keyboard, which the RGB button recolours.
        Keyboard = PCUI.gameObject.AddComponent<RGBKeyboard>();
        Keyboard.Keyboard = Obj("Keyboard", PCUI.gameObject).AddComponent<Image>();
        Btn("RGB", Computer.HomePage, () => Keyboard.RandomColor());

        SocialLinks = Obj("SocialLinks", MainMenu).AddComponent<SocialLinks>();
        SocialLinks.animator = SocialLinks.gameObject.AddComponent<Animator>();
        SocialLinks.socialLinksMenu = Obj("SocialLinksMenu", SocialLinks.gameObject);
        // The social links menu starts at zero scale, so it is invisible until something scales it
        // up; the Social button calls SwitchMenu for that.
        SocialLinks.socialLinksMenu.transform.localScale = Vector3.zero;
        Btn("Social", MainMenu, () => SocialLinks.SwitchMenu());
        Btn("Website", SocialLinks.socialLinksMenu, () => SocialLinks.OpenURL("https://www.example.com"));

        // This indexes the first of the computer's pages to close, so that list must hold at least
        // one page or this line throws.
        Btn("BuyAllVehicles", Computer.PagesToCloseOnActivate[0], () => PCUI.BuyProductIAP("AllVehicles"));
        Btn("Cheats", PauseMenu, () => UserInterface.OpenMenu(CheatsScreen));
        WireSettings();
    }

    // The settings controls call the menu as their events are wired in the scene.
    void WireSettings()
    {
        // Every listener below calls a method on this one SettingsMenu, so each control changes
        // the same settings object.
        SettingsMenu s = Settings;
        s.GraphicsDropdown.onValueChanged.AddListener(s.SetQuality);
        s.ResolutionsDropdown.onValueChanged.AddListener(s.SetResolution);
        s.FullScreenToggle.onValueChanged.AddListener(s.ToggleFullScreen);
        s.VsyncToggle.onValueChanged.AddListener(s.ToggleVsync);
        s.AntialiasingSlider.onValueChanged.AddListener(s.UpdateAntiAlising);
        s.AmbientOcclusionSlider.onValueChanged.AddListener(s.UpdateAmbientOcclusion);
        s.BloomSlider.onValueChanged.AddListener(s.UpdateBloom);
        s.MotionBlurSlider.onValueChanged.AddListener(s.UpdateMotionBlur);
        s.ReflectionsSlider.onValueChanged.AddListener(s.UpdateScreenSpaceReflection);
        s.ShadowQualitySlider.onValueChanged.AddListener(s.UpdateShadowQuality);
        s.DetailDensitySlider.onValueChanged.AddListener(s.UpdateDetailDensity);
        s.DetailDistanceSlider.onValueChanged.AddListener(s.UpdateDetailDistance);
        s.TreeDistanceSlider.onValueChanged.AddListener(s.UpdateTreeDistance);
        s.TextureQualitySlider.onValueChanged.AddListener(s.UpdateTextureQuality);
        s.WaterQualitySlider.onValueChanged.AddListener(s.UpdateWater);
        s.VolumeSlider.onValueChanged.AddListener(s.UpdateVolume);
        s.LookSensivitySlider.onValueChanged.AddListener(s.UpdateLookSensivity);
        // The auto-adjust toggle is made as a sibling of the graphics dropdown, under the same
        // parent. isOn is set before its listener is added, so setting it to true cannot reach
        // ToggleAutoAdjustCamera.
        Toggle autoAdjust = Obj("AutoAdjustToggle", s.GraphicsDropdown.transform.parent.gameObject).AddComponent<Toggle>();
        autoAdjust.isOn = true;
        autoAdjust.onValueChanged.AddListener(s.ToggleAutoAdjustCamera);
        // The hint toggle's component is added to the existing HintToggle object, and like the
        // toggle above it is switched on before its handler is attached.
        Toggle hints = Hints.HintToggle.AddComponent<Toggle>();
        hints.isOn = true;
        hints.onValueChanged.AddListener(Hints.ToggleHints);
        UserInterface.UIToggle.onValueChanged.AddListener(UserInterface.ToggleUI);
    }
}
