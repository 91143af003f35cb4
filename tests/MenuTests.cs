/*
 * Checks the menus and screens over the game: the main menu and pause flow, cash bookkeeping, and
 * the in-game computer with its shop, achievements, progress and vehicle manager. It also covers
 * in-app purchase, cheats, timed hints, graphics and audio settings, the map and small extras.
 * Tests open the main menu with Main() or gameplay with Started(), act through key presses, button
 * clicks or direct calls, and read results from UI text, PlayerPrefs and engine settings such as
 * Time.timeScale and QualitySettings. Persistence is checked by calling Engine.Reset and
 * PlayerPrefs.Reload, then Main() again, and PlayerPrefs writes made before Started() set up the
 * save the scene loads.
 */
using System;
using System.IO;
using CI.WSANative.IAPStore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UserInterfaceTests : GameTest
{
    [Fact]
    public void FreshSaveGetsFirstCashOnceSavedCashIsShownAndTheMenuOrbits()
    {
        MainScene main = Main();
        // A fresh save starts with 4000; after 1500 is spent and the save reloaded, 2500 is shown
        // instead, so the starting cash is not granted a second time.
        Assert.Equal(4000, main.UserInterface.Cash);
        Vector3 menu = main.UserInterface.CameraPositionMainMenu.position;
        Assert.Equal(menu, main.CameraCenter.transform.position);
        // The menu camera turns every frame but stays at CameraPositionMainMenu.
        float yaw = main.CameraCenter.transform.eulerAngles.y;
        Engine.Frame();
        Assert.NotEqual(yaw, main.CameraCenter.transform.eulerAngles.y);
        Assert.Equal(menu, main.CameraCenter.transform.position);
        Assert.Equal(1, Application.targetFrameRate);
        main.UserInterface.RemoveCash(1500);
        Engine.Reset();
        PlayerPrefs.Reload();
        main = Main();
        Assert.Equal(2500, main.UserInterface.Cash);
        foreach (Text text in main.UserInterface.CashText) Assert.Equal("$2500", text.text);
    }

    [Fact]
    public void StartGameHandsControlToTheRigAndToggleUIHidesTheOverlay()
    {
        MainScene main = Main();
        Assert.False(main.Rig.enabled);
        Assert.False(main.Hints.enabled);
        // Return starts the game: the rig and hints take over, the menu orbit stops, the game UI
        // shows and the cursor locks.
        Press(KeyCode.Return);
        Assert.True(main.Rig.enabled);
        Assert.False(main.CameraCenter.GetComponent<SimpleRotation>().enabled);
        Assert.True(main.Hints.enabled);
        Assert.True(main.PCGameUI.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Turning UIToggle off hides the in-game overlay.
        main.UserInterface.UIToggle.isOn = false;
        Assert.False(main.PCGameUI.activeSelf);
    }

    [Fact]
    public void AddAndRemoveCashAreSavedWithFeedbackAndNeverGoBelowZero()
    {
        MainScene main = Started();
        UserInterface ui = main.UserInterface;
        // AddCash saves the new total at once and plays CashPlus with "+$500".
        ui.AddCash(500);
        Assert.Equal(4500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("+$500", ui.CashFeedBack.text);
        Assert.Equal("CashPlus", ui.CashFeedBack.GetComponent<Animator>().State);
        // Removing more than the balance leaves 4500 unchanged, though the feedback still reads
        // "-$10000".
        ui.RemoveCash(10000);
        Assert.Equal(4500, ui.Cash);
        Assert.Equal("-$10000", ui.CashFeedBack.text);
        // Removing exactly the balance reaches 0, which is saved and shown as "$0".
        ui.RemoveCash(4500);
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("$0", ui.CashText[1].text);
        Assert.Equal("CashMinus", ui.CashFeedBack.GetComponent<Animator>().State);
    }

    [Fact]
    public void EscapePausesAndResumesUnlessABlockingMenuIsOpen()
    {
        MainScene main = Started();
        // Escape pauses at timeScale 0 with Resume selected; Return activates Resume and restores
        // a timeScale of 1 with a fixed step of 0.02.
        Press(KeyCode.Escape);
        Assert.True(main.PauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(main.UserInterface.ResumeButton, main.EventSystem.currentSelectedGameObject);
        Press(KeyCode.Return);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        // With the time slider shown, pausing and resuming restores a timeScale of 0.5 and scales
        // the fixed step to 0.02 * 0.5 = 0.01.
        main.TimeSlider.gameObject.SetActive(true);
        Press(KeyCode.Escape);
        Press(KeyCode.Escape);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.01f, Time.fixedDeltaTime);
        // While the settings screen is open, Escape does not open the pause menu.
        main.UserInterface.OpenMenu(main.SettingsScreen);
        Press(KeyCode.Escape);
        Assert.False(main.PauseMenu.activeSelf);
        main.UserInterface.CloseMenu(main.SettingsScreen);
        Assert.False(main.SettingsScreen.activeSelf);
    }

    [Fact]
    public void SelectAndThePauseAndSettingsButtonsHideTheCursorQuitResetAndLoadTheMainMenu()
    {
        MainScene main = Main();
        // Selecting "Resume" from the main menu leaves nothing selected.
        main.UserInterface.SelectButtonByName("Social");
        Assert.Equal("Social", main.EventSystem.currentSelectedGameObject.name);
        main.UserInterface.SelectButtonByName("Resume");
        Assert.Null(main.EventSystem.currentSelectedGameObject);
        Click("StartGame");
        // Pausing shows the cursor and Resume hides it again.
        Press(KeyCode.Escape);
        Assert.True(Cursor.visible);
        Click("Resume");
        Assert.False(Cursor.visible);
        Press(KeyCode.Escape);
        // Quit requests exit, ResetProgress clears the saved cash, and BackToMainMenu removes
        // UserInterface and shows LoadingCanvas.
        Click("Quit");
        Assert.True(Application.QuitRequested);
        Click("Settings");
        Click("ResetProgress");
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Click("CloseSettings");
        Click("BackToMainMenu");
        Assert.Null(GameObject.Find("UserInterface"));
        Assert.NotNull(GameObject.Find("LoadingCanvas"));
    }
}

public class NotebookTests : GameTest
{
    /// <summary>
    /// Places the player half a unit below and one unit toward negative z from the computer, runs
    /// one frame and presses E to open it.
    /// </summary>
    static MainScene AtTheNotebook()
    {
        MainScene main = Started();
        main.Player.transform.position = main.Computer.transform.position + new Vector3(0, -0.5f, -1);
        Engine.Frame();
        Press(KeyCode.E);
        return main;
    }

    [Fact]
    public void ComputerOpensFreezesThePlayerRefreshesAndEscapeCloses()
    {
        MainScene main = AtTheNotebook();
        Assert.True(main.Computer.Active);
        // An open computer freezes and disables the player, shows the first price as $3500 and
        // selects Shop.
        Assert.True(main.Computer.PCUI.activeSelf);
        Assert.False(main.Player.CanMove);
        Assert.False(main.Player.enabled);
        Assert.Equal("$3500", main.PCUI.PriceTags[0].text);
        Assert.Equal("Shop", main.EventSystem.currentSelectedGameObject.name);
        // Escape closes only the computer, not the pause menu.
        Press(KeyCode.Escape);
        Assert.False(main.Computer.Active);
        Assert.True(main.Player.enabled);
        Assert.False(main.PauseMenu.activeSelf);
        // With time stopped, Activate does not open the computer.
        Time.timeScale = 0;
        main.Computer.Activate();
        Assert.False(main.Computer.Active);
    }

    [Fact]
    public void ShopBuysWhenCashAllowsAndPagesChangeNameAndAddress()
    {
        MainScene main = AtTheNotebook();
        // Return presses the selected Shop button, which sets the page name and address text.
        Press(KeyCode.Return);
        Assert.Equal("Shop", main.PCUI.PageName.text);
        Assert.Equal("www.shop.com", main.PCUI.URL.text);
        // The first buy button buys the pickup for 4000 - 3500 = 500, places it in the garage and
        // completes 'First Purchase' with its pop-up.
        main.PCUI.Buttons[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Success!", main.PCUI.FeedBackText.text);
        Assert.Equal(500, main.UserInterface.Cash);
        Assert.True(main.Pickup.gameObject.activeSelf);
        Assert.Equal(main.Pickup.GaragePosition.position, main.Pickup.transform.position);
        Assert.True(Completed("First Purchase"));
        Assert.Equal("First Purchase", main.PCUI.AchievementPopUpText.text);
        // Vehicle 1 costs more than the 500 left, so it is refused and stays hidden.
        main.PCUI.Buy(1);
        Assert.Equal("Insufficient Cash!", main.PCUI.FeedBackText.text);
        Assert.False(main.Helicopter.gameObject.activeSelf);
        // With 100000 added, buying every other shop vehicle completes 'Collector'.
        main.UserInterface.AddCash(100000);
        for (int i = 1; i < main.ShopVehicles.Count; i++) main.PCUI.Buy(i);
        Assert.True(Completed("Collector"));
    }

    [Fact]
    public void AchievementsShowInColourAndProgressFillsItsLabelsAndSliders()
    {
        // The save marks the pickup as owned and one gear as collected before the scene starts.
        Own("Pickup");
        PlayerPrefs.SetInt("GearsCollected", 1);
        MainScene main = Started();
        PCUI pcui = main.PCUI;
        // CompleteAchievement shows the pop-up with the achievement's name.
        pcui.CompleteAchievement("Cheater");
        Assert.Equal("Cheater", pcui.AchievementPopUpText.text);
        Assert.Equal("PopUp", pcui.AchievementPopUp.GetComponent<Animator>().State);
        // After UpdateAchievements, entry 4 shows its own colour and entry 0 shows the uncompleted
        // colour.
        pcui.UpdateAchievements();
        Assert.Equal(pcui.AchievementsColors[4], pcui.Achievements[4].color);
        Assert.Equal(pcui.UncompletedColor, pcui.Achievements[0].color);
        // Setting the count to TotalGears makes VerifyGearsProgress complete 'Gears!'.
        pcui.GearsCollected = pcui.TotalGears;
        pcui.VerifyGearsProgress();
        Assert.True(Completed("Gears!"));
        main.Computer.Activate();
        // The labels read done/total: one vehicle, 2 of 13 achievements ('Cheater' and 'Gears!'
        // completed here) and no races.
        GameObject.Find("Progress").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("1/" + main.ShopVehicles.Count, pcui.VehiclesLabel.text);
        Assert.Equal("2/13", pcui.AchievementsLabel.text);
        Assert.Equal("0/" + main.Races.Count, pcui.RacesLabel.text);
        // Sliders fill over time; after five seconds the vehicle slider is at 1/count and its fill
        // colour has moved off MinimumColor.
        Engine.RunSeconds(5);
        Assert.Equal(1f / main.ShopVehicles.Count, pcui.VehiclesSlider.value, 2);
        Assert.EndsWith("%", pcui.TotalProgressLabel.text);
        Assert.NotEqual(pcui.MinimumColor, pcui.VehiclesSlider.fillRect.GetComponent<Image>().color);
    }

    [Fact]
    public void VehicleManagerBringsRefusesTheOnlyVehicleAndSellsForHalf()
    {
        Own("Pickup");
        MainScene main = Started();
        main.Pickup.transform.position = new Vector3(50, 5.6f, 50);
        // BringVehicleToGarage returns a moved vehicle to its GaragePosition.
        main.PCUI.BringVehicleToGarage(0);
        Assert.Equal(main.Pickup.GaragePosition.position, main.Pickup.transform.position);
        // Selling the only owned vehicle is refused with a message, and no sell menu opens.
        main.PCUI.OpenSellMenu(0);
        Assert.Equal("You can not sell the only vehicle you own.", main.PCUI.FeedBackText.text);
        Assert.False(main.PCUI.SellMenu.activeSelf);
        // With a second vehicle owned and a colour saved, the helicopter's sell price shows $4000.
        Own("Helicopter");
        PlayerPrefs.SetFloat("HelicopterColor(A)", 0.5f);
        main.PCUI.OpenSellMenu(1);
        Assert.Equal("$4000", main.PCUI.SellMenuPriceText.text);
        main.Computer.Activate();
        main.PCUI.OpenSellMenu(1);
        // Confirming the sale adds 4000 for 4000 + 4000 = 8000, clears the bought flag, resets the
        // saved colour to the default and hides the helicopter.
        GameObject.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(8000, main.UserInterface.Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("HelicopterBought"));
        Assert.Equal(main.Helicopter.DefaultColor.a, PlayerPrefs.GetFloat("HelicopterColor(A)"));
        Assert.False(main.Helicopter.gameObject.activeSelf);
    }

    [Fact]
    public void InAppPurchaseIsAnsweredUnpaidSoNothingIsBought()
    {
        MainScene main = Started();
        // Console output is captured during the purchase to read the store's answer, then restored
        // right after the call so later output goes to the real console.
        StringWriter console = new StringWriter();
        TextWriter before = Console.Out;
        Console.SetOut(console);
        main.PCUI.BuyProductIAP("AllVehicles");
        Console.SetOut(before);
        // An unpaid answer changes neither cash nor ownership.
        Assert.Contains("Not Purchased", console.ToString());
        Assert.Equal(4000, main.UserInterface.Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("PickupBought"));
        // With the answer set to Succeeded, every shop vehicle is marked bought and cash grows by
        // the sum of their prices.
        WSANativeStore.PurchaseAnswer = WSAPurchaseResultStatus.Succeeded;
        main.PCUI.BuyProductIAP("AllVehicles");
        int prices = 0;
        foreach (Vehicle vehicle in main.ShopVehicles)
        {
            prices += vehicle.Price;
            Assert.Equal(1, PlayerPrefs.GetInt(vehicle.name + "Bought"));
        }
        Assert.Equal(4000 + prices, main.UserInterface.Cash);
    }
}

public class CheatsAndHintsTests : GameTest
{
    /// <summary>
    /// Types a code into the cheat field and submits it.
    /// </summary>
    static void Cheat(MainScene main, string code)
    {
        main.Cheats.InputField.text = code;
        main.Cheats.EnterCheat();
    }

    [Fact]
    public void CheatsGiveCashToggleObjectsAndFailOtherwise()
    {
        MainScene main = Started();
        // The spaced code is accepted as 'dinero' and adds 10000, so 4000 becomes 14000, and
        // 'Cheater' completes.
        Cheat(main, "d i n e r o");
        Assert.Equal(14000, main.UserInterface.Cash);
        Assert.Equal("'dinero' Activated", main.Cheats.FeedBackText.text);
        Assert.True(Completed("Cheater"));
        // A toggle cheat shows its object and empties the field; entering it again reports it
        // deactivated.
        Cheat(main, "boost");
        Assert.True(main.BoostSlider.gameObject.activeSelf);
        Assert.Equal("'boost' Activated", main.Cheats.FeedBackText.text);
        Assert.Equal("", main.Cheats.InputField.text);
        Cheat(main, "boost");
        Assert.Equal("boost Deactivated", main.Cheats.FeedBackText.text);
        // An unknown code fails, and the feedback screen is gone three seconds later.
        Cheat(main, "money please");
        Assert.Equal("Cheat Code Failed :/", main.Cheats.FeedBackText.text);
        Engine.RunSeconds(3);
        Assert.False(main.Cheats.FeedBackScreen.activeSelf);
    }

    [Fact]
    public void TimedHintsCloseSixSecondsLaterAndJoysticksGetTheirText()
    {
        MainScene main = Started();
        // Four seconds in, the first keyboard hint shows; six seconds later the menu closes.
        Engine.RunSeconds(4);
        Assert.True(main.Hints.HintMenu.activeSelf);
        Assert.Equal(main.Hints.KeyboardTexts[0], main.Hints.HintText.text);
        Engine.RunSeconds(6);
        Assert.False(main.Hints.HintMenu.activeSelf);
        // Once a joystick is connected, the next hint comes from JoystickTexts at index 1.
        Input.Joysticks.Add("Pad");
        Engine.RunSeconds(4);
        Assert.Equal(main.Hints.JoystickTexts[1], main.Hints.HintText.text);
        // ToggleHints(false) keeps the hint menu hidden.
        main.Hints.ToggleHints(false);
        Engine.Frame();
        Assert.False(main.Hints.HintMenu.activeSelf);
    }

    [Fact]
    public void ControlHintsForThirtySecondsInAVehicleAndBuyPointersUntilTheFirstPurchase()
    {
        MainScene main = Started();
        // Buy pointers show until the first purchase; the car hint shows on entering and is gone
        // after 31 seconds in the car.
        Assert.True(main.Hints.FirstBuyPointers[0].activeSelf);
        Enter(main, main.Car);
        Engine.Frame();
        Assert.True(main.Hints.PCCarHint.activeSelf);
        Engine.RunSeconds(31);
        Assert.False(main.Hints.PCCarHint.activeSelf);
        // Leaving the car with F resets CarTime to 0.
        Press(KeyCode.F);
        Assert.Equal(0, main.Hints.CarTime);
        main.PCUI.Buy(0);
        Engine.Frame();
        Assert.False(main.Hints.FirstBuyPointers[0].activeSelf);
    }
}

public class SettingsTests : GameTest
{
    [Fact]
    public void QualityResolutionScreenAndVsync()
    {
        MainScene main = Started();
        SettingsMenu s = main.Settings;
        // Three resolutions are offered, with the last one, index 2, chosen.
        Assert.Equal(3, s.ResolutionsDropdown.options.Count);
        Assert.Equal(2, s.ResolutionsDropdown.value);
        // Graphics level 5 sets the quality level and anti-aliasing preset 5, and puts a tree
        // distance of 2000 on both the slider and the terrain.
        s.GraphicsDropdown.value = 5;
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(5, s.AntialiasingSlider.value);
        Assert.Same(s.AntiAliasing5, s.PostProcessingBehaviour.profile.antialiasing);
        Assert.Equal(2000, s.TreeDistanceSlider.value);
        Assert.Equal(2000, s.Terrains[0].treeDistance);
        // Resolution 0 is 1280 wide, and the fullscreen and vsync toggles apply at once.
        s.ResolutionsDropdown.value = 0;
        Assert.Equal(1280, Screen.currentResolution.width);
        s.FullScreenToggle.isOn = false;
        Assert.False(Screen.fullScreen);
        s.VsyncToggle.isOn = false;
        Assert.Equal(0, QualitySettings.vSyncCount);
        // UpdateSettingsMenu reads the current state back into the controls.
        s.UpdateSettingsMenu();
        Assert.Equal(0, s.ResolutionsDropdown.value);
        Assert.False(s.VsyncToggle.isOn);
    }

    [Fact]
    public void VolumeAndSensitivityAreSavedAcrossARestart()
    {
        MainScene main = Started();
        // A fresh save has look sensitivity 1 in both PlayerPrefs and the rig.
        Assert.Equal(1, PlayerPrefs.GetFloat("LookSensivity"));
        Assert.Equal(1, main.Rig.LookSensivity);
        main.Settings.VolumeSlider.value = 0.3f;
        main.Settings.LookSensivitySlider.value = 2;
        // Volume applies to AudioListener at once, and both volume and sensitivity survive a reset
        // and reload.
        Assert.Equal(0.3f, AudioListener.volume);
        Engine.Reset();
        PlayerPrefs.Reload();
        main = Main();
        Assert.Equal(0.3f, main.Settings.VolumeSlider.value);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(2, main.Settings.LookSensivitySlider.value);
        Press(KeyCode.Return);
        // The yaw change is axis * MouseSensivity.x * saved sensitivity * frame time, here 0.3 *
        // MouseSensivity.x * 2 * deltaTime.
        float yaw = main.Rig.transform.eulerAngles.y;
        Input.SetAxis("Mouse X", 0.3f);
        Engine.Frame();
        Input.SetAxis("Mouse X", 0);
        Assert.Equal(yaw + 0.3f * main.Rig.MouseSensivity.x * 2 * Time.deltaTime, main.Rig.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void TerrainCameraPostProcessingShadowsTexturesAndWater()
    {
        MainScene main = Started();
        SettingsMenu s = main.Settings;
        // Detail density and distance set the terrain's detail fields, and tree distance sets its
        // billboard distance.
        s.UpdateDetailDensity(0.5f);
        s.UpdateDetailDistance(100);
        s.UpdateTreeDistance(900);
        Assert.Equal(0.5f, s.Terrains[0].detailObjectDensity);
        Assert.Equal(100, s.Terrains[0].detailObjectDistance);
        Assert.Equal(900, s.Terrains[0].treeBillboardDistance);
        // Turning auto-adjust off clears the rig's flag.
        s.ToggleAutoAdjustCamera(false);
        Assert.False(main.Rig.AutoAdjustCamera);
        // Each post-processing setting swaps in the preset model for its level.
        s.UpdateAntiAlising(4);
        s.UpdateAmbientOcclusion(2);
        s.UpdateBloom(1);
        s.UpdateMotionBlur(0);
        s.UpdateScreenSpaceReflection(2);
        UnityEngine.PostProcessing.PostProcessingProfile profile = s.PostProcessingBehaviour.profile;
        Assert.Same(s.AntiAliasing4, profile.antialiasing);
        Assert.Same(s.AmbientOcclusion2, profile.ambientOcclusion);
        Assert.Same(s.Bloom1, profile.bloom);
        Assert.Same(s.MotionBlur0, profile.motionBlur);
        Assert.Same(s.ScreenSpaceReflection2, profile.screenSpaceReflection);
        // Level 9 has no preset, so anti-aliasing stays at preset 4.
        s.UpdateAntiAlising(9);
        Assert.Same(s.AntiAliasing4, profile.antialiasing);
        // Shadow level 0 disables shadows; level 3 gives very high resolution and a distance of
        // 150.
        s.UpdateShadowQuality(0);
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        s.UpdateShadowQuality(3);
        Assert.Equal(ShadowResolution.VeryHigh, QualitySettings.shadowResolution);
        Assert.Equal(150, QualitySettings.shadowDistance);
        // Texture quality 0 sets masterTextureLimit to 3, and higher limits drop more mip levels.
        s.UpdateTextureQuality(0);
        Assert.Equal(3, QualitySettings.masterTextureLimit);
        // Water 1 shows the ocean base and hides quality level 0; water 0.5 shows quality level 1.
        s.UpdateWater(1);
        Assert.True(s.OceanBase.activeSelf);
        Assert.False(s.WaterQuality0.activeSelf);
        s.UpdateWater(0.5f);
        Assert.True(s.WaterQuality1.activeSelf);
    }
}

public class MapAndExtrasTests : GameTest
{
    [Fact]
    public void MOpensAndClosesTheMapUnlessAMenuIsOpenAndTheIconsFollow()
    {
        MainScene main = Started();
        Assert.False(main.Map.MapUI.activeSelf);
        // M shows the map and its camera; the player icon sits 100 units above CameraCenter and
        // the north icon keeps its default rotation.
        Press(KeyCode.M);
        Assert.True(main.Map.MapUI.activeSelf);
        Assert.True(main.Map.MapCamera.activeSelf);
        Assert.Equal(main.CameraCenter.transform.position + new Vector3(0, 100, 0), main.Map.PlayerIcon.transform.position);
        Assert.Equal(main.NorthIcon.DefaultRotation, main.NorthIcon.transform.eulerAngles);
        Press(KeyCode.M);
        Assert.False(main.Map.MapUI.activeSelf);
        // With the map closed, the north icon follows the minimap camera's yaw each frame.
        main.Rig.MiniMapCamera.eulerAngles = new Vector3(0, 40, 0);
        Engine.Frame();
        Assert.Equal(main.Rig.MiniMapCamera.eulerAngles.y, main.NorthIcon.transform.eulerAngles.y, 2);
        // While the game is paused, M does not open the map.
        Press(KeyCode.Escape);
        Press(KeyCode.M);
        Assert.False(main.Map.MapUI.activeSelf);
    }

    [Fact]
    public void ProgressDisplayKeyboardAndSocialLinks()
    {
        // One finished race is saved, so the pause screen's progress line counts it (or 0 when
        // there are no races).
        PlayerPrefs.SetInt("Race 0 Finished", 1);
        MainScene main = Started();
        Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("Completed Races: " + (main.Races.Count > 0 ? 1 : 0) + "/" + main.Races.Count, main.ProgressDisplay.RacesText.text);
        // RandomColor gives an opaque colour other than white.
        main.Keyboard.RandomColor();
        Assert.Equal(1, main.Keyboard.Keyboard.color.a);
        Assert.NotEqual(Color.white, main.Keyboard.Keyboard.color);
        // SwitchMenu opens the social menu; once the menu is at full scale, the next call closes
        // it.
        main.SocialLinks.SwitchMenu();
        Assert.True(main.SocialLinks.animator.GetBool("Open"));
        main.SocialLinks.socialLinksMenu.transform.localScale = Vector3.one;
        main.SocialLinks.SwitchMenu();
        Assert.True(main.SocialLinks.animator.GetBool("Close"));
    }
}
