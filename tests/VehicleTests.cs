/*
 * Exercises every vehicle through the test engine. CarTests cover the car's wheel torque, braking,
 * reversing, boost, fuel, suspension, sound and air time. VehicleTests cover what all vehicles
 * share when loaded, entered, bought, sold or reset. AircraftAndBoatTests cover the helicopter,
 * the plane, the boat and FloatingPhysics, and TrafficTests cover the traffic Bot and the AICar
 * from the part2 alias. Tests set input axes, step frames or seconds, move bodies directly and
 * read back wheel colliders, Rigidbody state and PlayerPrefs, calling Own before the scene loads
 * for the vehicles a test needs besides the car.
 */
extern alias part2;
using UnityEngine;
using Xunit;

public class CarTests : GameTest
{
    [Fact]
    public void AccelerateSteerAndMoveThenNoTorqueOnceLeft()
    {
        MainScene main = Started();
        Car car = main.Car.GetComponent<Car>();
        Enter(main, main.Car);
        // With full throttle and full right steer, every drive collider gets ForwardTorque and
        // every turning collider gets SteerAngle in the same frame.
        Input.SetAxis("Accelerate", 1);
        Input.SetAxis("Horizontal", 1);
        Engine.Frame();
        foreach (WheelCollider wheel in car.Colliders) Assert.Equal(car.ForwardTorque, wheel.motorTorque);
        foreach (WheelCollider wheel in car.TurningColliders) Assert.Equal(car.SteerAngle, wheel.steerAngle);
        Vector3 start = car.transform.position;
        Engine.RunSeconds(2);
        Assert.True(Vector3.Distance(start, car.transform.position) > 3);
        // After leaving, one frame is enough for all torque and steer angles to drop to 0.
        Press(KeyCode.F);
        Engine.Frame();
        foreach (WheelCollider wheel in car.Colliders) Assert.Equal(0, wheel.motorTorque);
        foreach (WheelCollider wheel in car.TurningColliders) Assert.Equal(0, wheel.steerAngle);
    }

    [Fact]
    public void BrakesWhileRollingReversesOnceStoppedHandbrakeOverridesBoostAdds()
    {
        MainScene main = Started();
        Car car = main.Car.GetComponent<Car>();
        Enter(main, main.Car);
        Input.SetAxis("Accelerate", 1);
        Engine.RunSeconds(2);
        Input.SetAxis("Accelerate", 0);
        // Braking while still rolling forward gives zero motor torque, BrakeForce as brake torque
        // and lit brake lights.
        Input.SetAxis("Brake/Reverse", 1);
        Engine.Frame();
        Assert.Equal(0, car.Colliders[0].motorTorque);
        Assert.Equal(car.BrakeForce, car.Colliders[0].brakeTorque);
        Assert.True(car.BrakeLights[0].activeSelf);
        // Ten seconds of holding the brake stop the car and then reverse it, so motor torque
        // becomes -ReverseTorque and brake torque 0.
        Engine.RunSeconds(10);
        Assert.Equal(-car.ReverseTorque, car.Colliders[0].motorTorque);
        Assert.Equal(0, car.Colliders[0].brakeTorque);
        // The hand brake replaces the brake torque with HandBrakeForce even while Brake/Reverse is
        // held.
        Input.SetAxis("HandBrake", 1);
        Engine.Frame();
        Assert.Equal(car.HandBrakeForce, car.Colliders[0].brakeTorque);
        Input.SetAxis("Brake/Reverse", 0);
        Engine.RunSeconds(5);
        Input.SetAxis("HandBrake", 0);
        // With the boost slider shown, forward torque is ForwardTorque plus the slider value.
        main.BoostSlider.gameObject.SetActive(true);
        Input.SetAxis("Accelerate", 1);
        Engine.Frame();
        Assert.Equal(car.ForwardTorque + main.BoostSlider.value, car.Colliders[0].motorTorque);
        Engine.Frame();
        Input.SetAxis("Accelerate", 0);
        // Braking while moving forward zeroes the motor torque, boost included.
        Input.SetAxis("Brake/Reverse", 1);
        Engine.Frame();
        Assert.Equal(0, car.Colliders[0].motorTorque);
        Engine.RunSeconds(10);
        Input.SetAxis("Brake/Reverse", 0);
        // The opposite case: after ten seconds in reverse, Accelerate brakes first, with no motor
        // torque and the boost value added to BrakeForce.
        Input.SetAxis("Accelerate", 1);
        Engine.Frame();
        Assert.Equal(0, car.Colliders[0].motorTorque);
        Assert.Equal(car.BrakeForce + main.BoostSlider.value, car.Colliders[0].brakeTorque);
    }

    [Fact]
    public void ThrottleBurnsFuelEmptyTankStopsAndGasStationRefuels()
    {
        MainScene main = Started();
        Car car = main.Car.GetComponent<Car>();
        Enter(main, main.Car);
        // Fuel of 1.5 runs out within three seconds at full throttle, the tank stops at 0, and an
        // empty car cannot accelerate.
        car.Fuel = 1.5f;
        Input.SetAxis("Accelerate", 1);
        Engine.RunSeconds(3);
        Assert.Equal(0, car.Fuel);
        Assert.False(car.CanAccelerate);
        Assert.Equal(0, car.Colliders[0].motorTorque);
        Input.SetAxis("Accelerate", 0);
        // Velocity is cleared so the car stays at the gas station for the two seconds it needs to
        // refuel past 10.
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.transform.position = main.GasStation.transform.position;
        Engine.RunSeconds(2);
        Assert.True(car.Fuel > 10);
    }

    [Theory]
    [InlineData(0.5f, 0.35f)]
    [InlineData(-0.5f, 0.12f)]
    public void SavedSuspensionScalesTheDefaultDistance(float saved, float expected)
    {
        // The saved value adjusts the default of 0.2: 0.5 raises each wheel's distance to 0.35 and
        // -0.5 lowers it to 0.12, compared to four decimals.
        PlayerPrefs.SetFloat("Vehicle Car Suspension Distance Value", saved);
        MainScene main = Main();
        Car car = main.Car.GetComponent<Car>();
        Assert.Equal(0.2f, car.DefaultSuspensionDistance);
        foreach (WheelCollider wheel in car.Colliders) Assert.Equal(expected, wheel.suspensionDistance, 4);
    }

    [Fact]
    public void LightsSwitchEnginePitchIsCappedWheelsFollowAndSilentWhenLeft()
    {
        MainScene main = Started();
        Car car = main.Car.GetComponent<Car>();
        Enter(main, main.Car);
        // L turns the lights on and plays the switch sound.
        Press(KeyCode.L);
        Assert.True(car.Lights[0].activeSelf);
        Assert.True(car.LightSwitchSound[0].isPlaying);
        Input.SetAxis("Accelerate", 1);
        Engine.RunSeconds(2);
        // The expected pitch is EnginePitchMinimum plus the mean rpm of the four wheels times
        // EnginePitchSensivity, capped at EnginePitchMaximum and compared to two decimals.
        float rpm = (car.Colliders[0].rpm + car.Colliders[1].rpm + car.Colliders[2].rpm + car.Colliders[3].rpm) / 4;
        float expected = car.EnginePitchMinimum + rpm * car.EnginePitchSensivity;
        Assert.Equal(System.Math.Min(expected, car.EnginePitchMaximum), car.EngineSound.pitch, 2);
        Assert.Equal(car.EngineSoundVolume, car.EngineSound.volume);
        // Ten seconds of full throttle push the pitch to the cap, and each wheel mesh sits at its
        // collider's position.
        Engine.RunSeconds(8);
        Assert.Equal(car.EnginePitchMaximum, car.EngineSound.pitch);
        for (int i = 0; i < 4; i++) Assert.Equal(car.Colliders[i].transform.position, car.Meshes[i].position);
        Input.SetAxis("Accelerate", 0);
        // Leaving the car sets the engine volume to 0 after one frame.
        Press(KeyCode.F);
        Engine.Frame();
        Assert.Equal(0, car.EngineSound.volume);
    }

    [Fact]
    public void FourSecondsInTheAirCompleteFlyingAndContactResets()
    {
        MainScene main = Started();
        Car car = main.Car.GetComponent<Car>();
        Enter(main, main.Car);
        // Thirty units up the car is airborne: three seconds are not enough for Flying!, but five
        // are, with AirTime at least 4.
        car.transform.position += new Vector3(0, 30, 0);
        Engine.RunSeconds(3);
        Assert.False(Completed("Flying!"));
        Engine.RunSeconds(2);
        Assert.True(car.AirTime >= 4);
        Assert.True(Completed("Flying!"));
        // Moving the barrier onto the car gives it contact, after which AirTime equals exactly one
        // frame's deltaTime, counted again from zero.
        main.Barrier.transform.position = car.transform.position;
        Engine.Frame();
        Assert.Equal(Time.deltaTime, car.AirTime);
    }
}

public class VehicleTests : GameTest
{
    [Fact]
    public void OnLoadABoughtVehicleStandsInItsGarageWithItsColourAndAllStartDeactivated()
    {
        // Only the pickup is owned, with saved red 0.25 and alpha 1. On load it stands at
        // GaragePosition in that red, while the car is elsewhere and the unowned helicopter is
        // inactive.
        Own("Pickup");
        PlayerPrefs.SetFloat("PickupColor(R)", 0.25f);
        PlayerPrefs.SetFloat("PickupColor(A)", 1);
        MainScene main = Main();
        Assert.True(main.Pickup.gameObject.activeSelf);
        Assert.Equal(main.Pickup.GaragePosition.position, main.Pickup.transform.position);
        Assert.Equal(0.25f, main.Pickup.Chassis.GetComponent<MeshRenderer>().materials[0].color.r);
        Assert.NotEqual(main.Car.GaragePosition.position, main.Car.transform.position);
        Assert.False(main.Helicopter.gameObject.activeSelf);
        // No vehicle starts Active, and each one keeps its CapsuleCollider enabled while it is not
        // driven.
        foreach (Vehicle vehicle in new[] { main.Car, main.Pickup, main.Helicopter, main.Plane, main.Boat })
        {
            Assert.False(vehicle.Active);
            Assert.True(vehicle.GetComponent<CapsuleCollider>().enabled);
        }
    }

    [Fact]
    public void ActivateAndDeactivateEveryKind()
    {
        Own("Helicopter", "Plane", "Boat");
        MainScene main = Started();
        // For each kind in turn, entering disables the CapsuleCollider and shows the smoke, and F
        // reverses both.
        foreach (Vehicle vehicle in new[] { main.Car, main.Helicopter, main.Boat, main.Plane })
        {
            Enter(main, vehicle);
            Assert.True(vehicle.Active);
            Assert.False(vehicle.GetComponent<CapsuleCollider>().enabled);
            Assert.True(vehicle.SmokeParticles[0].activeSelf);
            Press(KeyCode.F);
            Assert.False(vehicle.Active);
            Assert.True(vehicle.GetComponent<CapsuleCollider>().enabled);
            Assert.False(vehicle.SmokeParticles[0].activeSelf);
        }
        // After leaving, each kind's own control flag is off, and the plane's height text shows
        // only while the plane is entered.
        Assert.False(main.Car.GetComponent<Car>().CanAccelerate);
        Assert.False(main.Helicopter.GetComponent<Helicopter>().CanControl);
        Assert.False(main.Boat.GetComponent<Boat>().CanControl);
        Assert.False(main.Plane.GetComponent<Plane>().HeightText.gameObject.activeSelf);
        Enter(main, main.Plane);
        Assert.True(main.Plane.GetComponent<Plane>().CanControl);
        Assert.True(main.Plane.GetComponent<Plane>().HeightText.gameObject.activeSelf);
    }

    [Fact]
    public void EachFrameFuelWarningWaterDragAndSteeringWheel()
    {
        Own("Boat");
        MainScene main = Started();
        Enter(main, main.Car);
        Assert.False(main.FuelWarning.activeSelf);
        // Fuel of 20 shows the fuel warning on the next frame.
        main.Car.SetFuel(20);
        Input.SetAxis("Horizontal", 1);
        Engine.Frame();
        Assert.True(main.FuelWarning.activeSelf);
        Assert.Equal(main.Car.NormalDrag, main.Car.GetComponent<Rigidbody>().drag);
        // Full right steer turns the steering wheel past 90 degrees about z.
        Assert.True(main.Car.SteeringWheel[0].localEulerAngles.z > 90);
        // At this low point the car takes UnderWaterDrag, and the boat at sea level takes its
        // FloatingPhysics UnderWaterDrag.
        main.Car.transform.position = new Vector3(0, 0.9f, 8);
        Engine.Frame();
        Assert.Equal(main.Car.UnderWaterDrag, main.Car.GetComponent<Rigidbody>().drag);
        main.Boat.transform.position = new Vector3(250, 0.5f, 0);
        Engine.Frame();
        Assert.Equal(main.Boat.GetComponent<FloatingPhysics>().UnderWaterDrag, main.Boat.GetComponent<Rigidbody>().drag);
    }

    [Fact]
    public void BuySellBackToGarageResetAllowMovementAndSetFuel()
    {
        MainScene main = Started();
        Vehicle car = main.Car;
        // Buy saves CarBought as 1 and puts the car in its garage; BackToGarage does the same from
        // anywhere and also clears the velocity.
        car.Buy();
        Assert.Equal(1, PlayerPrefs.GetInt("CarBought"));
        Assert.Equal(car.GaragePosition.position, car.transform.position);
        car.transform.position = new Vector3(10, 5.6f, 10);
        car.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        car.BackToGarage();
        Assert.Equal(car.GaragePosition.position, car.transform.position);
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
        car.Sell();
        Assert.Equal(0, PlayerPrefs.GetInt("CarBought"));
        // Before the reset the saved suspension is 1 and the chassis is blue. ResetCustomization
        // restores DefaultColor, saves its red as CarColor(R) and sets the suspension back to the
        // default 0.2 despite the saved value.
        PlayerPrefs.SetFloat("Vehicle Car Suspension Distance Value", 1);
        car.Chassis.GetComponent<MeshRenderer>().materials[0].color = new Color(0, 0, 1, 1);
        car.ResetCustomization();
        Assert.Equal(car.DefaultColor, car.Chassis.GetComponent<MeshRenderer>().materials[0].color);
        Assert.Equal(car.DefaultColor.r, PlayerPrefs.GetFloat("CarColor(R)"));
        Assert.Equal(0.2f, car.GetComponent<Car>().Colliders[0].suspensionDistance);
        // AllowMovement(false) clears the car's CanAccelerate, and SetFuel writes straight through
        // to Car.Fuel.
        car.AllowMovement(false);
        Assert.False(car.GetComponent<Car>().CanAccelerate);
        car.SetFuel(42);
        Assert.Equal(42, car.GetComponent<Car>().Fuel);
    }

    [Fact]
    public void HittingABreakablePushesItAndLeavingTheGameAreaDeactivates()
    {
        MainScene main = Started();
        Enter(main, main.Car);
        // Six seconds of driving reach the crate, which then has a Rigidbody and is pushed forward
        // in z.
        Input.SetAxis("Accelerate", 1);
        Engine.RunSeconds(6);
        Assert.NotNull(main.Crate.GetComponent<Rigidbody>());
        Assert.True(main.Crate.GetComponent<Rigidbody>().velocity.z > 0);
        Input.SetAxis("Accelerate", 0);
        // At z 600 the car is outside the game area and is deactivated within one frame.
        main.Car.transform.position = new Vector3(0, 5.6f, 600);
        Engine.Frame();
        Assert.False(main.Car.Active);
    }
}

public class AircraftAndBoatTests : GameTest
{
    [Fact]
    public void HelicopterHoldsHeightTiltsFliesBurnsAndRefuels()
    {
        Own("Helicopter");
        MainScene main = Started();
        Helicopter heli = main.Helicopter.GetComponent<Helicopter>();
        Enter(main, main.Helicopter);
        // The helicopter starts with DesiredHeight 6.6 and holds near it, staying above 5.8 after
        // three seconds.
        Assert.Equal(6.6f, heli.DesiredHeight, 3);
        Engine.RunSeconds(3);
        Assert.True(heli.transform.position.y > 5.8f);
        // Height Plus raises the helicopter above 7, and on release DesiredHeight stays within two
        // units of the actual height.
        Input.SetAxis("Helicopter Height Plus", 1);
        Engine.RunSeconds(3);
        Assert.True(heli.transform.position.y > 7);
        Input.SetAxis("Helicopter Height Plus", 0);
        Engine.Frame();
        Assert.InRange(heli.DesiredHeight, heli.transform.position.y - 2, heli.transform.position.y + 2);
        Vector3 start = heli.transform.position;
        // Forward and right input pitch the body between 5 and 25 degrees, move it more than a
        // unit across the ground and yaw it with positive angular velocity, all while burning
        // fuel.
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Horizontal", 1);
        Engine.RunSeconds(2);
        Assert.InRange(heli.transform.eulerAngles.x, 5, 25);
        Assert.True(Vector3.Distance(new Vector3(start.x, 0, start.z), new Vector3(heli.transform.position.x, 0, heli.transform.position.z)) > 1);
        Assert.True(heli.GetComponent<Rigidbody>().angularVelocity.y > 0);
        Assert.True(heli.Fuel < 100);
        Assert.Equal(heli.EngineSoundVolume, heli.EngineSound.volume);
        Press(KeyCode.L);
        Assert.True(heli.Lights[0].activeSelf);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 0);
        // Fuel is set to 50 in the same statement that records it, so any rise after one frame at
        // the gas station shows refuelling.
        float fuel = heli.Fuel = 50;
        heli.transform.position = main.GasStation.transform.position;
        Engine.Frame();
        Assert.True(heli.Fuel > fuel);
        Press(KeyCode.F);
        Assert.Equal(0, heli.EngineSound.volume);
    }

    [Fact]
    public void PlaneDrivesOnWheelsShowsHeightWarnsLowStopsWithoutFuelAndSoundsOnlyWhileActive()
    {
        Own("Plane");
        MainScene main = Started();
        Plane plane = main.Plane.GetComponent<Plane>();
        AudioSource engine = plane.GetComponent<AudioSource>();
        Engine.Frame();
        // The plane's AudioSource stays off until the plane is entered and goes off again after
        // leaving.
        Assert.False(engine.enabled);
        Enter(main, main.Plane);
        Engine.Frame();
        Assert.True(engine.enabled);
        Assert.False(plane.HeightWarning.activeSelf);
        Input.SetAxis("Accelerate", 1);
        Input.SetAxis("Plane Steer", 1);
        Engine.Frame();
        // On the ground the plane drives on wheels: WheelColliders[1] gets WheelTorque, positive
        // Plane Steer turns TurningColliders[0] to negative WheelSteerAngle, and the Helix
        // rotation changes.
        Assert.Equal(plane.WheelTorque, plane.WheelColliders[1].motorTorque);
        Assert.Equal(-plane.WheelSteerAngle, plane.TurningColliders[0].steerAngle);
        Vector3 start = plane.transform.position;
        Quaternion helix = plane.Helix[0].transform.localRotation;
        Engine.RunSeconds(2);
        Assert.True(Vector3.Distance(start, plane.transform.position) > 3);
        Assert.NotEqual(helix, plane.Helix[0].transform.localRotation);
        Input.SetAxis("Accelerate", 0);
        Input.SetAxis("Plane Steer", 0);
        // At 10 units up the text reads Height: 10m and the warning is shown; at 30 the warning is
        // off.
        plane.transform.position = new Vector3(-60, 10, 8);
        Engine.Frame();
        Assert.Equal("Height: 10m", plane.HeightText.text);
        Assert.True(plane.HeightWarning.activeSelf);
        plane.transform.position = new Vector3(-60, 30, 8);
        Engine.Frame();
        Assert.False(plane.HeightWarning.activeSelf);
        plane.transform.position = start;
        plane.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Half a unit of fuel runs out within two seconds of throttle, which removes control and
        // wheel torque, and standing at the gas station refills it.
        plane.Fuel = 0.5f;
        Input.SetAxis("Accelerate", 1);
        Engine.RunSeconds(2);
        Assert.Equal(0, plane.Fuel);
        Assert.False(plane.CanControl);
        Assert.Equal(0, plane.WheelColliders[1].motorTorque);
        Input.SetAxis("Accelerate", 0);
        plane.GetComponent<Rigidbody>().velocity = Vector3.zero;
        plane.transform.position = main.GasStation.transform.position;
        Engine.RunSeconds(2);
        Assert.True(plane.Fuel > 0);
        Press(KeyCode.F);
        Engine.Frame();
        Assert.False(engine.enabled);
    }

    [Fact]
    public void BoatMovesOnlyNearTheWater()
    {
        Own("Boat");
        MainScene main = Started();
        Rigidbody body = main.Boat.GetComponent<Rigidbody>();
        // The player is walked until the F prompt shows, and F then boards the boat.
        Walk(main, new Vector3(190, 5, -20), 90, () => main.Interaction.activeSelf && main.Rig.InteractionText.text == "(F)");
        Press(KeyCode.F);
        Assert.True(main.Boat.Active);
        Input.SetAxis("Accelerate", 1);
        Input.SetAxis("Horizontal", 1);
        Engine.RunSeconds(2);
        // Throttle and steer move the boat forward in z and turn it.
        Assert.True(body.velocity.z > 0.5f);
        Assert.True(body.angularVelocity.magnitude > 0);
        Input.SetAxis("Accelerate", 0);
        Input.SetAxis("Horizontal", 0);
        // Four seconds of Brake/Reverse leave the velocity pointing against the boat's forward
        // axis.
        Input.SetAxis("Brake/Reverse", 1);
        Engine.RunSeconds(4);
        Assert.True(Vector3.Dot(body.velocity, main.Boat.transform.forward) < 0);
        // Ten units above the water, with Brake/Reverse still held, the boat gains no z velocity.
        // Velocity is cleared again after one frame so only the second frame's change is measured.
        main.Boat.transform.position = new Vector3(250, 10, 0);
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
        main.Boat.GetComponent<FloatingPhysics>().WaveTime = 100;
        Engine.Frame();
        body.velocity = Vector3.zero;
        Engine.Frame();
        Assert.Equal(0, body.velocity.z);
    }

    [Fact]
    public void FloatingPhysicsLiftsByDepthLevelsKicksAndRestsWhilePaused()
    {
        Own("Boat");
        MainScene main = Started();
        FloatingPhysics floating = main.Boat.GetComponent<FloatingPhysics>();
        Rigidbody body = main.Boat.GetComponent<Rigidbody>();
        Engine.Frame();
        // WaveTime advances by itself, so fixing it at 100 and rolling the boat 20 degrees gives a
        // known start.
        Assert.True(floating.WaveTime > 0);
        floating.WaveTime = 100;
        main.Boat.transform.position = new Vector3(250, 0.5f, 0);
        main.Boat.transform.eulerAngles = new Vector3(0, 0, 20);
        body.velocity = Vector3.zero;
        // With timeScale 0 the boat's velocity stays zero over three engine steps.
        Time.timeScale = 0;
        Engine.Run(3);
        Assert.Equal(Vector3.zero, body.velocity);
        Time.timeScale = 1;
        // At normal time a submerged boat is lifted, takes UnderWaterDrag and rolls back against
        // the 20-degree tilt with negative z angular velocity; at 20 units up it takes
        // OverWaterDrag.
        Engine.Frame();
        Assert.True(body.velocity.y > 0);
        Assert.Equal(floating.UnderWaterDrag, body.drag);
        Assert.True(body.angularVelocity.z < 0);
        main.Boat.transform.position = new Vector3(250, 20, 0);
        Engine.Frame();
        Assert.Equal(floating.OverWaterDrag, body.drag);
    }
}

public class TrafficTests : GameTest
{
    [Fact]
    public void BotSteersAwayFromWhatItsSideSensorSeesAndTurnsItsWheels()
    {
        MainScene main = Main();
        Bot bot = main.TrafficBot;
        Assert.InRange(bot.Speed, bot.MinSpeed, bot.MaxSpeed);
        // A barrier scaled by 4 and placed seven units along the right sensor's ray is detected.
        // FakeHorizontalInput becomes minus RightDetection, front wheel 0 steers to a negative
        // angle, and wheel 2 gets torque equal to Speed.
        main.Barrier.transform.localScale = new Vector3(4, 4, 4);
        main.Barrier.transform.position = bot.RightSensor.position + bot.RightSensor.forward * 7;
        Engine.Frame();
        Assert.True(bot.RightDetection > 0);
        Assert.Equal(-bot.RightDetection, bot.FakeHorizontalInput);
        Assert.True(bot.WheelColliders[0].steerAngle < 0);
        Assert.Equal(bot.Speed, bot.WheelColliders[2].motorTorque);
        Assert.Equal(bot.WheelColliders[3].transform.position, bot.WheelMeshes[3].position);
        // With the barrier dropped to y -100, detection and steering input both return to 0 on the
        // next frame.
        main.Barrier.transform.position = new Vector3(0, -100, 0);
        Engine.Frame();
        Assert.Equal(0, bot.FakeHorizontalInput);
        Assert.Equal(0, bot.RightDetection);
    }

    [Fact]
    public void BotStuckFiveSecondsOrOutOfItsAreaGoesBackToStart()
    {
        MainScene main = Main();
        Bot bot = main.TrafficBot;
        Engine.RunSeconds(2);
        Assert.NotEqual(bot.StartPosition, bot.transform.position);
        // A barrier 400 units long over the bot blocks it. CollisionTime exceeds 3 after four
        // seconds, and by six seconds the bot has been moved back to a lower z.
        main.Barrier.transform.position = bot.transform.position;
        main.Barrier.transform.localScale = new Vector3(20, 2, 400);
        Engine.RunSeconds(4);
        Assert.True(bot.CollisionTime > 3);
        float z = bot.transform.position.z;
        Engine.RunSeconds(2);
        Assert.True(bot.transform.position.z < z);
        main.Barrier.transform.position = new Vector3(0, -100, 0);
        // This point is outside the bot's area, and one frame puts the bot back at a negative z.
        bot.transform.position = new Vector3(100, 5.6f, 300);
        Engine.Frame();
        Assert.True(bot.transform.position.z < 0);
    }

    [Fact]
    public void AICarDrivesTurnsAtItsMarkersAndReturnsFromTheBorder()
    {
        MainScene main = Main();
        part2::AICar car = main.AICar;
        // After five seconds the AICar is beyond z -120 with FLM on FLC. By 13 seconds it has
        // turned to yaw 90, and by 18 it is back near 0, checked as under 1 or over 359 because
        // eulerAngles wrap within 0 to 360. By 24 seconds it has come back below z -100.
        Engine.RunSeconds(5);
        Assert.True(car.transform.position.z > -120);
        Assert.Equal(car.FLC.transform.position, car.FLM.transform.position);
        Engine.RunSeconds(8);
        Assert.InRange(car.transform.eulerAngles.y, 89, 91);
        Engine.RunSeconds(5);
        Assert.True(car.transform.eulerAngles.y < 1 || car.transform.eulerAngles.y > 359);
        Engine.RunSeconds(6);
        Assert.True(car.transform.position.z < -100);
    }
}
