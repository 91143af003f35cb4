/*
 * Builds the vehicles and props of the main scene. BuildVehicles adds body boxes to the existing
 * car and pickup, places the game area, the gas station and a breakable crate, builds the
 * helicopter, plane and boat and adds them to ShopVehicles in that order, then sets up traffic.
 * VehicleRoot, BodyBox, Wheel, BuildBot, Driver and Dress are shared helpers, and the races and
 * world code also use BuildBot and Driver. The extern alias part2 picks types from a second
 * assembly, which is how part2::AirShip and the global AirShip can both exist.
 */
extern alias part2;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Vehicles for sale, the gas station and game area, a breakable crate, street traffic and the sea.
public partial class MainScene
{
    public Vehicle Pickup, Helicopter, Plane, Boat;
    public GameObject GasStation, Crate, BotArea, Barrier;
    public Bot TrafficBot;
    public part2::AICar AICar;

    void BuildVehicles()
    {
        // Car and Pickup are read here, not created, so both must already be assigned before
        // BuildVehicles runs.
        BodyBox(Car.gameObject);
        BodyBox(Pickup.gameObject);

        GameObject area = Obj("GameArea");
        // The game area box is 1000 by 400 by 1000.
        Box<BoxCollider>(area, 1000, 400, 1000, true);
        // The gas station is a 10 by 4 by 10 box centred at (40, 6, 40), and its tag lets other
        // code recognise it by tag.
        GasStation = Obj("GasStation", null, 40, 6, 40);
        Box<BoxCollider>(GasStation, 10, 4, 10, true);
        GasStation.tag = "GasStation";
        // The crate is a one-unit cube at (0, 5.6, 25), tagged Breakable and given a
        // BreakableObject.
        Crate = Obj("Crate", null, 0, 5.6f, 25);
        Box<BoxCollider>(Crate, 1, 1, 1);
        Crate.tag = "Breakable";
        Crate.AddComponent<BreakableObject>();

        Helicopter = BuildHelicopter();
        Plane = BuildPlane();
        Boat = BuildBoat();
        // These three are appended after whatever ShopVehicles already holds, and the progress
        // display counts the list as it stands when the menus are built.
        ShopVehicles.Add(Helicopter);
        ShopVehicles.Add(Plane);
        ShopVehicles.Add(Boat);
        BuildTraffic();
    }

    // The car's solid body sits above its wheels, clear of the road.
    static void BodyBox(GameObject vehicle)
    {
        // The body is a 2 by 0.8 by 4 box raised 0.2 above the vehicle's origin.
        GameObject body = Obj("Body", vehicle, 0, 0.2f, 0);
        Box<BoxCollider>(body, 2, 0.8f, 4);
    }

    /// <summary>
    /// Gives a vehicle a Rigidbody of the given mass, a capsule of radius 1, an AudioSource and a
    /// body box. The helicopter later uses this root AudioSource as its engine sound.
    /// </summary>
    GameObject VehicleRoot(string name, float x, float y, float z, float mass)
    {
        GameObject root = Obj(name, null, x, y, z);
        root.AddComponent<Rigidbody>().mass = mass;
        root.AddComponent<CapsuleCollider>().radius = 1;
        root.AddComponent<AudioSource>();
        BodyBox(root);
        return root;
    }

    Vehicle BuildHelicopter()
    {
        GameObject root = VehicleRoot("Helicopter", -30, 5.6f, 8, 1000);
        Vehicle vehicle = AddVehicle(root, 8000);
        vehicle.IsAHelicopter = true;
        vehicle.CanUseHat = false;
        vehicle.NormalDrag = 1;
        Helicopter heli = root.AddComponent<Helicopter>();
        heli.Speed = 200000;
        heli.TurnForce = 20000;
        heli.UpForce = 50000;
        heli.SideTilt = 20;
        heli.FrontTilt = 20;
        heli.TiltSpeed = 2;
        // The desired-rotation object is a top-level object, not a child of the helicopter, so the
        // helicopter's own rotation does not carry it along.
        heli.DesiredRotation = Obj("HelicopterDesiredRotation").transform;
        heli.DesiredHeightAdjustmentSpeed = 3;
        heli.Helix = new[] { Obj("Rotor", root, 0, 1.5f, 0) };
        heli.HelixSpeed = 720;
        // The helicopter lights start hidden.
        heli.Lights = new[] { Hidden(Obj("HelicopterLights", root)) };
        // The light-switch sound sits on its own child object, so GetComponent on the root at the
        // engine-sound line returns the AudioSource from VehicleRoot.
        heli.LightSwitchSound = new[] { Obj("HelicopterLightSwitch", root).AddComponent<AudioSource>() };
        heli.FuelUsage = 0.5f;
        heli.EngineSound = root.GetComponent<AudioSource>();
        heli.EngineSoundVolume = 0.9f;
        return vehicle;
    }

    Vehicle BuildPlane()
    {
        GameObject root = VehicleRoot("Plane", -60, 5.6f, 8, 1200);
        Vehicle vehicle = AddVehicle(root, 15000);
        vehicle.IsAPlane = true;
        Plane plane = root.AddComponent<Plane>();
        plane.WheelTorque = 300;
        plane.WheelSteerAngle = 20;
        plane.ForwardForce = 6000;
        plane.BrakeForce = 500;
        plane.FrontTiltForce = 2000;
        plane.TurnForce = 2000;
        plane.SideTiltForce = 2000;
        plane.WheelColliders = new WheelCollider[3];
        plane.WheelMeshes = new Transform[3];
        // Each row is an (x, z) pair. The nose wheel is at (0, 2) and the two rear wheels are at
        // (-1.5, -1) and (1.5, -1).
        float[,] spots = { { 0, 2 }, { -1.5f, -1 }, { 1.5f, -1 } };
        for (int i = 0; i < 3; i++)
        {
            plane.WheelColliders[i] = Wheel("PlaneWheel" + i, root, spots[i, 0], spots[i, 1]);
            plane.WheelMeshes[i] = Obj("PlaneWheelMesh" + i, root).transform;
        }
        // Only the nose wheel is in the turning list.
        plane.TurningColliders = new[] { plane.WheelColliders[0] };
        plane.Helix = new[] { Obj("Propeller", root, 0, 0.5f, 3) };
        plane.HelixSpeed = 1440;
        plane.Fuel = 100;
        plane.FuelUsage = 1;
        // The height readout and the low-altitude warning are on the PC game UI, and the warning
        // starts hidden.
        plane.HeightText = Label("HeightText", PCGameUI);
        plane.HeightWarning = Hidden(Obj("HeightWarning", PCGameUI));
        Label("HeightWarningText", plane.HeightWarning, "Low Altitude!");
        return vehicle;
    }

    // The sea lies east of the island (whose shore is at x = 200), its surface at height 1.5. The
    // boat is moored at the shore, and its capsule reaches up to it so a player there can board.
    Vehicle BuildBoat()
    {
        GameObject root = VehicleRoot("Boat", 202, 1.5f, 0, 500);
        root.GetComponent<CapsuleCollider>().height = 8;
        Vehicle vehicle = AddVehicle(root, 5000);
        vehicle.IsABoat = true;
        // AddComponent adds the only FloatingPhysics on the root, so the GetComponent on the next
        // line returns that same instance.
        root.AddComponent<FloatingPhysics>();
        FloatingPhysics floating = root.GetComponent<FloatingPhysics>();
        floating.OverWaterDrag = 1;
        floating.MinWaveTime = 2;
        floating.MaxWaveTime = 6;
        floating.MinWaveForce = 500;
        floating.MaxWaveForce = 1500;
        Boat boat = root.AddComponent<Boat>();
        boat.Speed = 60000;
        boat.ReverseSpeed = 30000;
        boat.TurnForce = 10000;
        boat.TiltForce = 2000;
        boat.FuelUsage = 1;
        return vehicle;
    }

    // A traffic bot in its area with a barrier by the road, and a car of the other part on its loop.
    void BuildTraffic()
    {
        // The bot area spans x from 70 to 130 and z from -100 to 100. The traffic bot at (100,
        // -50) and the barrier at (96, -36) both lie inside it.
        BotArea = Obj("BotArea", null, 100, 6, 0);
        Box<BoxCollider>(BotArea, 60, 10, 200, true);
        Barrier = Obj("Barrier", null, 96, 6, -36);
        Box<BoxCollider>(Barrier, 2, 2, 2);

        TrafficBot = BuildBot("TrafficBot", 100, -50);
        // An empty race array gives the traffic bot no race to follow.
        TrafficBot.RaceToFollow = new Race[0];

        // The border box spans x and z from -130 to -70. Both turn markers at z = -80 and the AI
        // car's start at (-100, -120) lie inside it.
        GameObject border = Obj("BotBorderLimit", null, -100, 6, -100);
        Box<BoxCollider>(border, 60, 20, 60, true);
        Box<BoxCollider>(Obj("TurnRight1", null, -100, 6, -80), 6, 4, 6, true);
        Box<BoxCollider>(Obj("TurnLeft1", null, -85, 6, -80), 6, 4, 6, true);
        GameObject ai = Obj("AICar", null, -100, 5.6f, -120);
        ai.AddComponent<Rigidbody>();
        Box<BoxCollider>(ai, 2, 1.5f, 4);
        AICar = ai.AddComponent<part2::AICar>();
        AICar.Speed = 3;
        // Four corner objects sit at x = ±0.8 and z = ±1.3, 0.3 below the car, and each gets a
        // WheelCollider. The four mesh objects after them stay at the car's origin.
        AICar.BLC = Obj("BLC", ai, -0.8f, -0.3f, -1.3f);
        AICar.BRC = Obj("BRC", ai, 0.8f, -0.3f, -1.3f);
        AICar.FLC = Obj("FLC", ai, -0.8f, -0.3f, 1.3f);
        AICar.FRC = Obj("FRC", ai, 0.8f, -0.3f, 1.3f);
        foreach (GameObject wheel in new[] { AICar.BLC, AICar.BRC, AICar.FLC, AICar.FRC }) wheel.AddComponent<WheelCollider>();
        AICar.BLM = Obj("BLM", ai);
        AICar.BRM = Obj("BRM", ai);
        AICar.FLM = Obj("FLM", ai);
        AICar.FRM = Obj("FRM", ai);
    }

    // A bot car: body, wheels with meshes, side sensors and a seated driver.
    Bot BuildBot(string name, float x, float z)
    {
        // Every bot starts at height 5.6 with a Rigidbody of mass 500 and the shared body box.
        GameObject root = Obj(name, null, x, 5.6f, z);
        root.AddComponent<Rigidbody>().mass = 500;
        BodyBox(root);
        Bot bot = root.AddComponent<Bot>();
        // Motor torque: slower than the player's car at full throttle, faster than one that waits.
        bot.MinSpeed = 40;
        bot.MaxSpeed = 50;
        bot.SteerAngle = 30;
        // The side sensors sit 0.8 to each side and are turned 30 degrees outward, the front
        // sensor sits at the nose, and all three share a range of 15.
        bot.LeftSensor = Obj("LeftSensor", root, -0.8f, 0.3f, 1.5f).transform;
        bot.LeftSensor.localEulerAngles = new Vector3(0, -30, 0);
        bot.FrontSensor = Obj("FrontSensor", root, 0, 0.3f, 1.9f).transform;
        bot.RightSensor = Obj("RightSensor", root, 0.8f, 0.3f, 1.5f).transform;
        bot.RightSensor.localEulerAngles = new Vector3(0, 30, 0);
        bot.SensorMaxDistance = 15;
        bot.WheelColliders = new WheelCollider[4];
        bot.WheelMeshes = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Even indexes go on the left (x = -0.8) and indexes 0 and 1 go at the front (z =
            // 1.3). So wheel 0 is front left, wheel 1 front right, wheel 2 rear left and wheel 3
            // rear right.
            bot.WheelColliders[i] = Wheel(name + "Wheel" + i, root, i % 2 == 0 ? -0.8f : 0.8f, i < 2 ? 1.3f : -1.3f);
            bot.WheelMeshes[i] = Obj(name + "WheelMesh" + i, root).transform;
        }
        // The steering wheel is at x = -0.4, and the two hand targets sit 0.2 to either side of
        // it.
        bot.SteeringWheel = new[] { Obj(name + "SteeringWheel", root, -0.4f, 0.8f, 0.5f) };
        bot.Hand0Position = Obj(name + "Hand0Position", root, -0.6f, 0.8f, 0.5f).transform;
        bot.Hand1Position = Obj(name + "Hand1Position", root, -0.2f, 0.8f, 0.5f).transform;
        GameObject driver = Driver(name + "Driver", root);
        bot.Hand0 = Obj(name + "Hand0", driver).transform;
        bot.Hand1 = Obj(name + "Hand1", driver).transform;
        // The animator comes from Driver, which adds one to the driver object.
        bot.CharacterAnimator = driver.GetComponent<Animator>();
        return bot;
    }

    // A seated character: outfit items, Animator and CharacterManager, as drivers and people have.
    static GameObject Driver(string name, GameObject parent)
    {
        // With a null parent the character is a top-level object; World uses this to create its
        // walking people.
        GameObject driver = Obj(name, parent);
        driver.AddComponent<Animator>();
        CharacterManager outfit = driver.AddComponent<CharacterManager>();
        outfit.RandomStyle = true;
        Dress(outfit);
        return driver;
    }

    // Two items of each kind of clothing, as children of the character.
    static void Dress(CharacterManager outfit)
    {
        GameObject body = outfit.gameObject;
        // Each list holds two items, created as children of the character by Items.
        outfit.Faces = Items("Face", body, 2);
        outfit.Glasses = Items("Glasses", body, 2);
        outfit.Sweaters = Items("Sweater", body, 2);
        outfit.Pants = Items("Pants", body, 2);
        outfit.Shoes = Items("Shoes", body, 2);
        outfit.Hats = Items("Hat", body, 2);
        outfit.Skins = Items("Skin", body, 2);
    }

    static WheelCollider Wheel(string name, GameObject root, float x, float z)
    {
        // Each wheel sits 0.3 below the root, with radius 0.35 and suspension distance 0.2.
        WheelCollider wheel = Obj(name, root, x, -0.3f, z).AddComponent<WheelCollider>();
        wheel.radius = 0.35f;
        wheel.suspensionDistance = 0.2f;
        return wheel;
    }
}
