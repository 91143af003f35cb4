/*
 * Drives the game scene frame by frame through in-world interactions and checks what each one
 * visibly does. The areas covered are the camera rig following the player or a vehicle, entering
 * and leaving vehicles, proximity prompts and the E key, and the town's props: closet, custom
 * shop, doors, elevator, ferry, gears, garage door, minigame, soda machine and the crate reset.
 * Each test opens the scene with Started() or Main() and moves the player or objects by setting
 * positions directly. It then advances time with Engine.Frame or Engine.RunSeconds so that updates
 * and trigger checks run before it asserts. Cash, achievements and saved flags are read back
 * through UserInterface and PlayerPrefs, and every cash check assumes the 4000 starting balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraRigTests : GameTest
{
    [Fact]
    public void FollowsCyclesModesShowsFuelAndAirTimeWidensWithSpeedAndLooks()
    {
        MainScene main = Started();
        CameraManagement rig = main.Rig;
        // One frame lets the rig move; on foot it sits exactly 0.3 above the player's position.
        Engine.Frame();
        Assert.Equal(main.Player.transform.position + new Vector3(0, 0.3f, 0), rig.transform.position);
        // Two presses of V reach the first-person mode, and a third press wraps back to mode 0, so
        // the modes cycle.
        Press(KeyCode.V);
        Press(KeyCode.V);
        Assert.Equal(rig.FPVCameraModeID, rig.CurrentCameraMode);
        // In first-person the character's first face object is hidden and the field of view sits
        // at MaximumFOV.
        Assert.False(main.Character.Faces[0].activeSelf);
        Assert.Equal(rig.MaximumFOV, main.MainCamera.GetComponent<Camera>().fieldOfView);
        Press(KeyCode.V);
        Assert.Equal(0, rig.CurrentCameraMode);
        Assert.True(main.Character.Faces[0].activeSelf);
        Enter(main, main.Car);
        // Fuel is set to 50 so the gauge shows a known value after three seconds at full throttle.
        main.Car.SetFuel(50);
        Input.SetAxis("Accelerate", 1);
        Engine.RunSeconds(3);
        Assert.Equal(main.Car.transform.position, rig.transform.position);
        // The needle shows the fuel read before this frame's burn.
        float fuel = (main.Car.GetComponent<Car>().Fuel + 1) / 100;
        Assert.Equal(180 * (1 - fuel), rig.fuelPointer.localEulerAngles.z, 1);
        Assert.Equal(Color.Lerp(rig.fuelEmptyColor, rig.fuelFullColor, fuel), rig.fuelPointer.GetComponent<Image>().color);
        float speed = main.Car.GetComponent<Rigidbody>().velocity.magnitude;
        // Mathf.Lerp clamps speed * FOVSensivity to 0..1, so a standstill gives MinimumFOV and any
        // speed whose product reaches 1 gives MaximumFOV.
        Assert.Equal(Mathf.Lerp(rig.MinimumFOV, rig.MaximumFOV, speed * rig.FOVSensivity), main.MainCamera.GetComponent<Camera>().fieldOfView, 1);
        Input.SetAxis("Accelerate", 0);
        // Lifting the car 20 units with the throttle released gives two seconds of fall, enough
        // for the air-time label to appear.
        main.Car.transform.position += new Vector3(0, 20, 0);
        Engine.RunSeconds(2);
        Assert.StartsWith("Air Time! ", rig.AirTimeText.text);
        float yaw = rig.transform.eulerAngles.y;
        // A Mouse X value of 0.5 held for one frame is expected to turn the rig by 50 degrees.
        Input.SetAxis("Mouse X", 0.5f);
        Engine.Frame();
        Assert.Equal(yaw + 50, rig.transform.eulerAngles.y, 1);
        Input.SetAxis("Mouse X", 0);
        // After four seconds with no mouse input the rig is expected to swing back to the car's
        // heading.
        Engine.RunSeconds(4);
        Assert.Equal(main.Car.transform.eulerAngles.y, rig.transform.eulerAngles.y, 1);
        // Escape opens the pause menu, whose BackToGarage button takes the player out of the car,
        // clears the rig's vehicle list and puts the player back at StartPosition.
        Press(KeyCode.Escape);
        Click("BackToGarage");
        Assert.False(main.Car.Active);
        Assert.Empty(rig.ActualVehicle);
        Assert.Equal(main.Player.StartPosition, main.Player.transform.position);
    }

    [Fact]
    public void EntersOnlyAwayFromAComputerAndLeavesOnlyWithNoMenuOpen()
    {
        MainScene main = Started();
        // A computer three units toward negative z from the car blocks entering, so the car stays
        // inactive.
        main.Computer.transform.position = main.Car.transform.position + new Vector3(0, 0, -3);
        Enter(main, main.Car);
        Assert.False(main.Car.Active);
        // After the computer moves away, two frames pass before F, and this time F enters the car.
        main.Computer.transform.position = new Vector3(5, 5.5f, 5);
        Engine.Frame();
        Engine.Frame();
        Press(KeyCode.F);
        Assert.True(main.Car.Active);
        // While the settings menu is open F does nothing; once it is closed F leaves the car,
        // places the player at EnterPosition and re-enables the capsule collider.
        main.UserInterface.OpenMenu(main.SettingsScreen);
        Press(KeyCode.F);
        Assert.True(main.Car.Active);
        main.UserInterface.CloseMenu(main.SettingsScreen);
        Press(KeyCode.F);
        Assert.False(main.Car.Active);
        Assert.Equal(main.Car.EnterPosition.position, main.Player.transform.position);
        Assert.True(main.Player.GetComponent<CapsuleCollider>().enabled);
    }

    [Fact]
    public void BelowTheDrownLevelThePlayerLeavesAndTheViewTurnsUnderwater()
    {
        MainScene main = Started();
        Enter(main, main.Car);
        // At y 0.3 the car is below the drown level, and within one frame the player is taken out
        // and the rig's vehicle list is emptied.
        main.Car.transform.position = new Vector3(0, 0.3f, 8);
        Engine.Frame();
        Assert.False(main.Car.Active);
        Assert.Empty(main.Rig.ActualVehicle);
        // With the player at y -3, two frames later the underwater overlay is active and the
        // post-processing profile uses the rig's DepthOfFieldON settings.
        main.Player.transform.position = new Vector3(0, -3, 0);
        Engine.Frame();
        Engine.Frame();
        Assert.True(main.Rig.UnderWaterColor.activeSelf);
        Assert.Same(main.Rig.DepthOfFieldON, main.Settings.PostProcessingBehaviour.profile.depthOfField);
    }

    /// <summary>
    /// Puts the player one unit below and 1.5 units toward negative z from the target and runs two
    /// frames; these tests use it before checking a proximity prompt or a touch effect.
    /// </summary>
    static void Near(GameObject target)
    {
        Scenes.Main.Player.transform.position = target.transform.position + new Vector3(0, -1, -1.5f);
        Engine.Frame();
        Engine.Frame();
    }

    [Fact]
    public void PromptsAndETheElevatorDoorComputerFerryMinigameClosetAndSoda()
    {
        MainScene main = Started();
        Text prompt = main.Rig.OnScreenInteraction;
        Engine.RunSeconds(8);
        Near(main.Elevator.gameObject);
        Assert.Equal("(E) Use Elevator", prompt.text);
        // E at the elevator moves it to CurrentPosition 1, and E at the door sets Opened.
        Press(KeyCode.E);
        Assert.Equal(1, main.Elevator.CurrentPosition);
        Near(main.Door.gameObject);
        Assert.Equal("(E) Use Door", prompt.text);
        Press(KeyCode.E);
        Assert.True(main.Door.Opened);
        Near(main.Computer.gameObject);
        // The computer's prompt appears in InteractionText as just "(E)", not in
        // OnScreenInteraction.
        Assert.Equal("(E)", main.Rig.InteractionText.text);
        Near(main.Closet.gameObject);
        // At the closet the Interaction object shows and E activates the closet, which is then
        // deactivated directly before the player moves on.
        Assert.True(main.Interaction.activeSelf);
        Press(KeyCode.E);
        Assert.True(main.Closet.Active);
        main.Closet.Deactivate();
        Near(main.Minigame.gameObject);
        Assert.Equal("(E) Play Minigame", prompt.text);
        // The minigame prompt's text is set while its object stays hidden.
        Assert.False(prompt.gameObject.activeSelf);
        Near(main.SodaMachine.gameObject);
        // No soda is thrown before PurchasedFirstVehicle is set; once it is set, the next frame
        // shows the $1 prompt.
        Assert.Empty(main.SodaMachine.SODAS);
        PlayerPrefs.SetInt("PurchasedFirstVehicle", 1);
        Engine.Frame();
        Assert.Equal("(E) Buy Soda ($1)", prompt.text);
        // Holding E for three frames buys one soda per frame: 4000 - 3 * 1 = 3997 cash and three
        // cans.
        Input.Hold(KeyCode.E);
        Engine.Run(3);
        Input.Release(KeyCode.E);
        Assert.Equal(3997, main.UserInterface.Cash);
        Assert.Equal(3, main.SodaMachine.SODAS.Count);
    }

    [Fact]
    public void TouchCollectsGearsAndCallsTheFerryThenListsClear()
    {
        MainScene main = Started();
        Near(main.Gears[0].gameObject);
        // Touching a gear saves a collected flag under a key built from the gear's name and plays
        // its sound.
        Assert.Equal(1, PlayerPrefs.GetInt("Gear Gear0 Collected"));
        Assert.True(main.Gears[0].GetComponent<AudioSource>().isPlaying);
        // Walking into the ferry caller at (320, 5, 106), facing 270, until the ferry moves sends
        // it toward target 1, and cash stays at 4000, so this call costs nothing.
        Walk(main, new Vector3(320, 5, 106), 270, () => main.Ferry.Moving);
        Assert.Equal(1, main.Ferry.CurrentTarget);
        Assert.Equal(4000, main.UserInterface.Cash);
        Near(main.Door.gameObject);
        // NearbyDoor holds the door while the player is beside it; two frames after the player
        // moves to the origin it is empty and the prompt is hidden.
        Assert.Single(main.Rig.NearbyDoor);
        main.Player.transform.position = Vector3.zero;
        Engine.Frame();
        Engine.Frame();
        Assert.Empty(main.Rig.NearbyDoor);
        Assert.False(main.Rig.OnScreenInteraction.gameObject.activeSelf);
    }
}

public class TownTests : GameTest
{
    [Fact]
    public void ClosetTurnsThePlayerAndLeavingSavesTheOutfit()
    {
        MainScene main = Started();
        // Activating the closet shows its UI and freezes the player.
        main.Closet.Activate();
        Assert.True(main.Closet.UI.activeSelf);
        Assert.False(main.Player.CanMove);
        // A rotation slider at 0.5 turns PlayerPosition, and over three seconds the player eases
        // to its yaw, here past 90 degrees.
        main.Closet.RotationSlider.value = 0.5f;
        Engine.RunSeconds(3);
        Assert.Equal(main.Closet.PlayerPosition.eulerAngles.y, main.Player.transform.eulerAngles.y, 1);
        Assert.True(main.Player.transform.eulerAngles.y > 90);
        // Clicking Done after the hat change stores hat index 1, frees the player and completes
        // 'Looking Good!'.
        main.Character.ChangeHat("Next");
        GameObject.Find("Done").GetComponent<Button>().onClick.Invoke();
        Assert.True(main.Player.CanMove);
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterHat"));
        Assert.True(Completed("Looking Good!"));
    }

    [Fact]
    public void CustomShopLiftsPaintsSavesSuspensionAndRefusesWithoutAVehicle()
    {
        MainScene main = Started();
        CustomShop shop = main.CustomShop;
        // Without a vehicle, Activate leaves the shop inactive.
        shop.Activate();
        Assert.False(shop.Active);
        Enter(main, main.Car);
        // The car is placed 0.4 below and 2 units toward negative z from the shop, then E opens
        // the shop, and the camera is locked while it is open.
        main.Car.transform.position = shop.transform.position + new Vector3(0, -0.4f, -2);
        Engine.Frame();
        Press(KeyCode.E);
        Assert.True(shop.Active);
        Assert.False(main.Rig.CanMoveCamera);
        Assert.Equal("$250", shop.PriceTags[1].text);
        Assert.True(shop.SuspensionSlider.activeSelf);
        Assert.False(shop.Lights.activeSelf);
        // The lights come on and the lift rises above 5 only after some time; four seconds are
        // enough.
        Engine.RunSeconds(4);
        Assert.True(shop.Lights.activeSelf);
        Assert.True(shop.Elevator.localPosition.y > 5);
        // Colour 1 costs 250, so cash goes from 4000 to 3750, and its channels are saved under
        // CarColor keys.
        shop.ChangeColor(1);
        Assert.Equal(3750, main.UserInterface.Cash);
        Assert.Equal(shop.VehicleColors[1], main.Car.Chassis.GetComponent<MeshRenderer>().materials[0].color);
        Assert.Equal(shop.VehicleColors[1].g, PlayerPrefs.GetFloat("CarColor(G)"));
        // Dropping cash to 3750 - 3700 = 50 makes ChangeColor(2) leave the balance at 50.
        main.UserInterface.RemoveCash(3700);
        shop.ChangeColor(2);
        Assert.Equal(50, main.UserInterface.Cash);
        // DefaultColor restores the car's own default colour.
        shop.DefaultColor();
        Assert.Equal(main.Car.DefaultColor, main.Car.Chassis.GetComponent<MeshRenderer>().materials[0].color);
        // A suspension slider of 0.5 yields a wheel suspension distance of 0.35.
        shop.SuspensionSlider.GetComponent<Slider>().value = 0.5f;
        Assert.Equal(0.35f, main.Car.GetComponent<Car>().Colliders[0].suspensionDistance, 3);
        // Deactivate hides the custom interface and lets the car accelerate again.
        shop.Deactivate();
        Assert.False(shop.CustomInterface.activeSelf);
        Assert.True(main.Car.GetComponent<Car>().CanAccelerate);
    }

    [Fact]
    public void DoorToggles()
    {
        MainScene main = Started();
        // Each SwitchState flips the Animator's Opened bool.
        main.Door.SwitchState();
        Assert.True(main.Door.GetComponent<Animator>().GetBool("Opened"));
        main.Door.SwitchState();
        Assert.False(main.Door.GetComponent<Animator>().GetBool("Opened"));
    }

    [Fact]
    public void ElevatorMovesToItsFloorFollowsTheCameraAndTurnsAtTheEnds()
    {
        MainScene main = Started();
        Elevator elevator = main.Elevator;
        // After ten seconds the elevator rests at height 5.
        Engine.RunSeconds(10);
        Assert.Equal(5, elevator.transform.position.y);
        // Floors are stepped one at a time: two switches reach index 2, the next goes down to 1,
        // and two more hit index 0 and turn back up to 1, so the direction flips at each end.
        elevator.SwitchPosition();
        elevator.SwitchPosition();
        Assert.Equal(2, elevator.CurrentPosition);
        elevator.SwitchPosition();
        Assert.Equal(1, elevator.CurrentPosition);
        Assert.Equal("down", elevator.CurrentDirection);
        elevator.SwitchPosition();
        elevator.SwitchPosition();
        Assert.Equal(1, elevator.CurrentPosition);
        Assert.Equal("up", elevator.CurrentDirection);
        // With the player placed at height 13, eight seconds later the elevator also stands at 13.
        main.Player.transform.position = new Vector3(30, 13, 58);
        Engine.RunSeconds(8);
        Assert.Equal(13, elevator.transform.position.y);
        // With only two floors and the elevator at index 1, switching goes to 0 and then back to
        // 1.
        elevator.Positions = new[] { 5f, 9 };
        elevator.CurrentPosition = 1;
        elevator.SwitchPosition();
        Assert.Equal(0, elevator.CurrentPosition);
        elevator.SwitchPosition();
        Assert.Equal(1, elevator.CurrentPosition);
    }

    [Fact]
    public void FerryTakesTheFareOpensRampsAtTheDockAndStopsThere()
    {
        MainScene main = Started();
        Ferry ferry = main.Ferry;
        // At start the ferry's first ramp is open.
        Engine.Frame();
        Assert.True(ferry.Ramp0.GetComponent<Animator>().GetBool("Opened"));
        // 4000 - 3600 = 400 is below the 500 fare, so E at the prompt does not start the ferry.
        main.UserInterface.RemoveCash(3600);
        Walk(main, new Vector3(190, 5, 100), 90, () => main.Rig.InteractionText.text == "(E) Use Ferry ($500)");
        Press(KeyCode.E);
        Assert.False(ferry.Moving);
        // Adding 600 gives 1000; one frame of forward input moves the player past x 201 onto the
        // ferry, and E now pays the fare: 1000 - 500 = 500.
        main.UserInterface.AddCash(600);
        Input.SetAxis("Vertical", 1);
        Engine.Frame();
        Input.SetAxis("Vertical", 0);
        Assert.True(main.Player.transform.position.x > 201);
        Press(KeyCode.E);
        Assert.True(ferry.Moving);
        Assert.Equal(500, main.UserInterface.Cash);
        // The player records the ferry it stands on, and the trip completes 'Traveller'.
        Assert.Same(ferry.gameObject, Assert.Single(main.Player.Ferry));
        Assert.True(Completed("Traveller"));
        // One frame after departure ramp 0 closes; forty seconds later the ferry has stopped past
        // x 290 with ramp 1 open.
        Engine.Frame();
        Assert.False(ferry.Ramp0.GetComponent<Animator>().GetBool("Opened"));
        Engine.RunSeconds(40);
        Assert.False(ferry.Moving);
        Assert.True(ferry.transform.position.x > 290);
        Assert.True(ferry.Ramp1.GetComponent<Animator>().GetBool("Opened"));
        // Calling from caller 1 leaves the ferry still while it is docked on that side; walking
        // into the caller at (190, 5, 106) sends it back to target 0.
        main.FerryCallers[1].Call();
        Assert.False(ferry.Moving);
        Walk(main, new Vector3(190, 5, 106), 90, () => ferry.Moving);
        Assert.Equal(0, ferry.CurrentTarget);
        Engine.RunSeconds(40);
        Assert.True(ferry.transform.position.x < 220);
    }

    [Fact]
    public void GearsAreCollectedCountedAndStayCollectedOnLoad()
    {
        MainScene main = Started();
        // Collecting all three gears sets the count to 3, completes 'Gears!', moves each gear to
        // its GaragePosition and turns off its sphere trigger.
        foreach (Gear gear in main.Gears) gear.Collect();
        Assert.Equal(3, PlayerPrefs.GetInt("GearsCollected"));
        Assert.True(Completed("Gears!"));
        Assert.Equal(main.Gears[1].GaragePosition.position, main.Gears[1].transform.position);
        Assert.False(main.Gears[1].GetComponent<SphereCollider>().enabled);
        // After a reset and a PlayerPrefs reload, the saved flags put each gear in the garage with
        // rotation off, and PCUI counts 3.
        Engine.Reset();
        PlayerPrefs.Reload();
        main = Main();
        Assert.Equal(main.Gears[2].GaragePosition.position, main.Gears[2].transform.position);
        Assert.False(main.Gears[2].GetComponent<SimpleRotation>().enabled);
        Assert.Equal(3, main.PCUI.GearsCollected);
    }

    [Fact]
    public void GarageDoorOpensForThePlayerStaysOpenWhileThereAndClosesAfter()
    {
        MainScene main = Started();
        // The player walks toward (-60, 5, 60), facing 0, until the door opens; four more seconds
        // confirm it stays open at OpenedPosition while the player is there.
        Walk(main, new Vector3(-60, 5, 60), 0, () => main.GarageDoor.Opened);
        Engine.RunSeconds(4);
        Assert.True(main.GarageDoor.Opened);
        Assert.Equal(main.GarageDoor.OpenedPosition, main.GarageDoor.transform.localPosition);
        // After the player turns to 180 and walks until the door closes, five seconds later it is
        // back at ClosedPosition.
        Walk(main, main.Player.transform.position, 180, () => !main.GarageDoor.Opened);
        Engine.RunSeconds(5);
        Assert.Equal(main.GarageDoor.ClosedPosition, main.GarageDoor.transform.localPosition);
    }

    [Fact]
    public void MinigameAfterTheFirstPurchaseCostsAHundredPaysPrizesAndEscapeLeaves()
    {
        MainScene main = Started();
        Minigame game = main.Minigame;
        // Before PurchasedFirstVehicle is set, Activate leaves the minigame off; afterwards it
        // disables the Player component and completes 'Retro Gamer'.
        game.Activate();
        Assert.False(game.Active);
        PlayerPrefs.SetInt("PurchasedFirstVehicle", 1);
        game.Activate();
        Assert.True(game.Active);
        Assert.True(Completed("Retro Gamer"));
        Assert.False(main.Player.enabled);
        // least and most start at 0, so over the ten sampled frames the launcher must swing past
        // -1 and past 1 while staying within 1.4 of the centre.
        float least = 0, most = 0;
        for (int i = 0; i < 10; i++)
        {
            Engine.Frame();
            least = System.Math.Min(least, game.Launcher.localPosition.x);
            most = System.Math.Max(most, game.Launcher.localPosition.x);
        }
        Assert.InRange(least, -1.4f, -1);
        Assert.InRange(most, 1, 1.4f);
        // Go costs 100 (4000 - 100 = 3900), disables the button and hides the launcher.
        game.Go();
        Assert.Equal(3900, main.UserInterface.Cash);
        Assert.False(game.GoButton.interactable);
        Assert.False(game.Launcher.gameObject.activeSelf);
        // Dropping the ball on MachineTrigger2 pays 100, back to 4000, and re-enables Go;
        // MinigameJumper gives the ball velocity.
        main.Ball.transform.position = GameObject.Find("MachineTrigger2").transform.position;
        Engine.Frame();
        Assert.Equal(4000, main.UserInterface.Cash);
        Assert.True(game.GoButton.interactable);
        main.Ball.transform.position = GameObject.Find("MinigameJumper").transform.position;
        Engine.Frame();
        Assert.True(main.Ball.GetComponent<Rigidbody>().velocity.magnitude > 0);
        // Escape ends the minigame and re-enables the Player component.
        Press(KeyCode.Escape);
        Assert.False(game.Active);
        Assert.True(main.Player.enabled);
    }

    [Fact]
    public void SodaMachineThrowsCansKeepsAtMostMaxAndClearsThemAMinuteLater()
    {
        MainScene main = Started();
        SodaMachine machine = main.SodaMachine;
        // Twelve shots cap the live cans at MaxSodas, while TotalSodas counts all twelve and
        // 'Refreshing!' completes.
        for (int i = 0; i < 12; i++) machine.Shoot();
        Assert.Equal(machine.MaxSodas, machine.SODAS.Count);
        Assert.True(Completed("Refreshing!"));
        Assert.Equal(12, PlayerPrefs.GetInt("TotalSodas"));
        // One frame after shooting, the machine itself has upward velocity and the first can in
        // the list is moving.
        Engine.Frame();
        Assert.True(machine.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.True(machine.SODAS[0].GetComponent<Rigidbody>().velocity.magnitude > 0);
        // With the total set to 500, the next shot completes 'Soda King'.
        PlayerPrefs.SetInt("TotalSodas", 500);
        machine.Shoot();
        Assert.True(Completed("Soda King"));
        // Cans remain after 59 seconds and are gone by 61, so they are cleared about a minute
        // after being shot.
        Engine.RunSeconds(59);
        Assert.Equal(machine.MaxSodas, machine.SODAS.Count);
        Engine.RunSeconds(2);
        Assert.Empty(machine.SODAS);
    }

    [Fact]
    public void BreakableLeavingTheReseterIsPutBackWithoutItsRigidbody()
    {
        MainScene main = Started();
        Vector3 start = main.Crate.transform.position;
        // The crate gets a Rigidbody pushed at 30 units per second along z; three seconds later it
        // is back at its start and the Rigidbody has been removed.
        main.Crate.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 30);
        Engine.RunSeconds(3);
        Assert.Equal(start, main.Crate.transform.position);
        Assert.Null(main.Crate.GetComponent<Rigidbody>());
    }
}
