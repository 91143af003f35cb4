/*
 * Places the town's interactive objects in world space and fills each script's fields with values
 * and with objects that other MainScene builders made first: CameraCenter, Canvas, UserInterface,
 * Rig, Player, Character and PCUI. BuildInteractions therefore has to run after the camera rig,
 * player, interface and notebook builders, which BuildAll does. Many objects are trigger cubes
 * from Spot, menus hang under Canvas, and UI buttons call the scripts' methods through lambdas.
 * BuildFerry runs last and adds the far shore, the ferry, its docks and the callers on both sides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// The town's interactive objects: door, elevator, closet, custom shop, minigame, soda machine,
// gears, garage door and the ferry with its docks and callers.
public partial class MainScene
{
    public Door Door;
    public Elevator Elevator;
    public Closet Closet;
    public CustomShop CustomShop;
    public Minigame Minigame;
    public MinigameBall Ball;
    public SodaMachine SodaMachine;
    public Gear[] Gears;
    public GarageDoor GarageDoor;
    public Ferry Ferry;
    public FerryCaller[] FerryCallers;

    /// <summary>
    /// Spot objects have no parent, so x, y, z are world coordinates; the trigger cube's edge is
    /// size units, 2 by default.
    /// </summary>
    static GameObject Spot(string name, float x, float y, float z, float size = 2)
    {
        GameObject o = Obj(name, null, x, y, z);
        Box<BoxCollider>(o, size, size, size, true);
        return o;
    }

    void BuildInteractions()
    {
        GameObject door = Spot("Door", 20, 6, 60);
        door.AddComponent<Animator>();
        Door = door.AddComponent<Door>();

        Elevator = Spot("Elevator", 30, 5, 60, 3).AddComponent<Elevator>();
        // The values step by 4 from 5, the ground's top height.
        Elevator.Positions = new[] { 5f, 9, 13 };
        Elevator.CurrentDirection = "up";
        Elevator.CameraCenter = CameraCenter.transform;
        Elevator.MinimumDistance = 1.1f;
        Elevator.Speed = 2;

        BuildCloset();
        BuildCustomShop();
        BuildMinigame();

        SodaMachine = Spot("SodaMachine", 70, 6, 60).AddComponent<SodaMachine>();
        SodaMachine.gameObject.AddComponent<Rigidbody>().mass = 200;
        SodaMachine.gameObject.AddComponent<AudioSource>();
        // At y = -1000 the template sits far below the terrain box, which spans heights -5 to 5.
        SodaMachine.SodaPrefab = Obj("SodaCan", null, 0, -1000, 0);
        SodaMachine.SodaPrefab.AddComponent<Rigidbody>().mass = 0.3f;
        // The machine is scaled 2, so local z 1.2 lands 2.4 units out in world space, beyond the
        // cube's face at 1 unit.
        SodaMachine.SodaSpawnPoint = Obj("SodaSpawnPoint", SodaMachine.gameObject, 0, -0.5f, 1.2f).transform;
        SodaMachine.Force = 50;
        SodaMachine.KnockbackForce = 100;

        Gears = new Gear[3];
        for (int i = 0; i < Gears.Length; i++)
        {
            // Gears stand at x = 80, 85 and 90.
            GameObject gear = Obj("Gear" + i, null, 80 + 5 * i, 6, 60);
            Box<SphereCollider>(gear, 1, 1, 1, true);
            gear.AddComponent<SimpleRotation>().Rotation = new Vector3(0, 90, 0);
            gear.AddComponent<AudioSource>();
            Gears[i] = gear.AddComponent<Gear>();
            // Their garage spots are at x = -10, -9 and -8, at z = -25.
            Gears[i].GaragePosition = Obj("GearSpot" + i, null, -10 + i, 6, -25).transform;
            Gears[i].PCUI = PCUI;
        }
        // Taken from the array's length (3 here), so the total follows any change to the number of
        // gears.
        PCUI.TotalGears = Gears.Length;

        // Across the course of the race against the bots. Its trigger reaches down to the road and
        // along it, so the door stays open while a car or the player is under it.
        GameObject garageDoor = Obj("GarageDoor", null, -60, 7, 90);
        Box<BoxCollider>(garageDoor, 20, 10, 30, true);
        GarageDoor = garageDoor.AddComponent<GarageDoor>();
        // Closed is the door's start, (-60, 7, 90); opened is 3 units higher, (-60, 10, 90).
        GarageDoor.ClosedPosition = GarageDoor.transform.position;
        GarageDoor.OpenedPosition = GarageDoor.transform.position + new Vector3(0, 3, 0);
        BuildFerry();
    }

    void BuildCloset()
    {
        Closet = Spot("Closet", 40, 6, 60).AddComponent<Closet>();
        Closet.CameraCenter = CameraCenter;
        Closet.CameraPosition = Obj("ClosetCamera", Closet.gameObject, 0, 1, 3).transform;
        Closet.CameraPosition.localEulerAngles = new Vector3(0, 180, 0);
        Closet.CameraSpeed = 2;
        Closet.PlayerRotationSpeed = 2;
        Closet.UI = Hidden(Obj("ClosetMenu", Canvas));
        Closet.Player = Player.transform;
        Closet.PlayerPosition = Obj("ClosetPlayerPosition", null, 40, 5, 61).transform;
        Closet.UserInterface = UserInterface;
        Closet.RotationSlider = Sld("ClosetRotation", Closet.UI);
        Btn("Done", Closet.UI, () => Closet.Deactivate());
        Btn("Randomize", Closet.UI, () => Character.Randomize());
        string[] items = { "Face", "Glasses", "Hat", "Sweater", "Pants", "Shoes", "Skin" };
        // The change methods must be listed in the same order as items, since index i pairs them.
        Action<string>[] changes = { Character.ChangeFace, Character.ChangeGlasses, Character.ChangeHat, Character.ChangeSweater, Character.ChangePants, Character.ChangeShoes, Character.ChangeSkin };
        for (int i = 0; i < items.Length; i++)
        {
            // Copied into a local so that each lambda holds its own method; capturing changes[i]
            // would read i after the loop ends, one past the array.
            Action<string> change = changes[i];
            Btn("Next" + items[i], Closet.UI, () => change("Next"));
            Btn("Previous" + items[i], Closet.UI, () => change("Previous"));
        }
    }

    void BuildCustomShop()
    {
        // The chained assignment sets the field and a local that the lambdas below capture.
        CustomShop shop = CustomShop = Spot("CustomShop", 50, 6, 60, 3).AddComponent<CustomShop>();
        shop.CameraCenter = CameraCenter;
        shop.CameraPositionCenter = Obj("ShopCameraCenter", null, 50, 6, 60).transform;
        shop.CameraPosition = Obj("ShopCamera", shop.CameraPositionCenter.gameObject, 0, 2, -6).transform;
        shop.VehiclePosition = Obj("ShopVehiclePosition", null, 50, 5.6f, 60).transform;
        shop.Elevator = Obj("ShopLift", null, 50, 4.5f, 60).transform;
        // DownPosition matches the lift's starting position; UpPosition is 1 unit higher.
        shop.DownPosition = new Vector3(50, 4.5f, 60);
        shop.UpPosition = new Vector3(50, 5.5f, 60);
        shop.Speed = 1;
        shop.CameraSpeed = 2;
        shop.VehicleColors = new[] { new Color(0.1f, 0.3f, 0.9f, 1), new Color(0.1f, 0.8f, 0.2f, 1), new Color(0.9f, 0.9f, 0.1f, 1) };
        // One price for each of the three colours, paired by index; the loop below and PriceTags
        // assume three entries.
        shop.ColorPrices = new[] { 100, 250, 500 };
        shop.CustomInterface = Hidden(Obj("CustomShopMenu", Canvas));
        shop.PriceTags = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // Per-iteration copy, so each colour button passes its own index rather than the
            // loop's final value of 3.
            int index = i;
            Btn("Color (" + i + ")", shop.CustomInterface, () => shop.ChangeColor(index));
            shop.PriceTags[i] = Label("ColorPrice" + i, shop.CustomInterface);
        }
        Btn("DefaultColor", shop.CustomInterface, () => shop.DefaultColor());
        Btn("ExitShop", shop.CustomInterface, () => shop.Deactivate());
        shop.CameraRotationSlider = Sld("ShopCameraRotation", shop.CustomInterface);
        // The range runs from -1 to 1, and each change passes the slider's new value to
        // ChangeSuspension.
        Slider suspension = Sld("SuspensionSlider", shop.CustomInterface, -1, 1);
        suspension.onValueChanged.AddListener(shop.ChangeSuspension);
        shop.SuspensionSlider = suspension.gameObject;
        shop.Lights = Obj("ShopLights", shop.gameObject);
    }

    void BuildMinigame()
    {
        Minigame game = Minigame = Spot("Minigame", 60, 6, 60).AddComponent<Minigame>();
        // Turned a quarter, so the launcher's run along world z is its local -x: the machine's
        // checks turn it at local x -1 (LauncherMaxPos) and 1 (LauncherMinPos).
        game.transform.eulerAngles = new Vector3(0, 90, 0);
        game.CameraPosition = Obj("MinigameCamera", game.gameObject, 0, 1, -1.5f).transform;
        game.CameraSpeed = 2;
        game.CameraManagement = Rig;
        game.Launcher = Obj("Launcher", game.gameObject, 0, 0.5f, 0.5f).transform;
        game.Launcher.gameObject.AddComponent<Rigidbody>();
        game.LauncherSpeed = 0.4f;
        game.LauncherMinPos = 1;
        game.LauncherMaxPos = -1;
        game.UserInterface = UserInterface;
        // Starts at (60, 7, 64), the same spot as the BallStart marker made below.
        GameObject ball = Obj("MinigameBall", null, 60, 7, 64);
        // This collider is solid, not a trigger; the scale of 0.2 gives a sphere radius of 0.1.
        Box<SphereCollider>(ball, 0.2f, 0.2f, 0.2f);
        ball.AddComponent<Rigidbody>().mass = 0.1f;
        Ball = ball.AddComponent<MinigameBall>();
        Ball.Machine = game;
        Ball.UserInterface = UserInterface;
        Ball.JumperForce = 20;
        game.Ball = ball.transform;
        game.BallStartPosition = Obj("BallStart", null, 60, 7, 64).transform;
        // Five prize values. The loop below makes five triggers, MachineTrigger0 to
        // MachineTrigger4, at x = 58 to 62 along z = 66.
        game.TriggerPrizes = new[] { 0, 50, 100, 200, 500 };
        for (int i = 0; i < 5; i++) Spot("MachineTrigger" + i, 58 + i, 6, 66, 0.5f);
        // A solid slab, 1 by 0.2 by 1, at z = 68.
        Box<BoxCollider>(Obj("MinigameJumper", null, 60, 6, 68), 1, 0.2f, 1);
        game.UI = Obj("MinigameUI", Canvas);
        // The Go button is kept on the machine so it can be reached later, not only clicked.
        game.GoButton = Btn("Go!", game.UI, () => game.Go());
        Btn("LeaveMinigame", game.UI, () => game.Deactivate());
        GameObject wheel = Obj("MinigameWheel", game.gameObject);
        wheel.AddComponent<SimpleRotation>().Rotation = new Vector3(0, 0, 90);
        game.RotatingObjects = new[] { wheel };
    }

    // Docks on the island's east shore (x = 200) and on the far shore across the sea; dock 0 is
    // where the ferry waits at first. The ferry's deck is level with the shores.
    void BuildFerry()
    {
        // The shore box spans x = 310 to 410, and its top is at height 5, as is the island's,
        // which ends at x = 200.
        Box<BoxCollider>(Obj("FarShore", null, 360, 0, 100), 100, 10, 100);
        GameObject ferry = Obj("Ferry", null, 204, 2.5f, 100);
        ferry.transform.eulerAngles = new Vector3(0, 90, 0);
        Box<BoxCollider>(ferry, 6, 5, 6);
        Rigidbody body = ferry.AddComponent<Rigidbody>();
        body.mass = 10000;
        body.drag = 1;
        Ferry = ferry.AddComponent<Ferry>();
        Ferry.Price = 500;
        // Each dock lies 6 units off its own shore: 200 + 6 = 206 and 310 - 6 = 304.
        Ferry.Point0 = Spot("Dock0", 206, 2.5f, 100, 4).transform;
        Ferry.Point1 = Spot("Dock1", 304, 2.5f, 100, 4).transform;
        Ferry.Point0Pointer = Obj("Dock0Pointer").transform;
        Ferry.Point0PointerChild = Obj("Dock0PointerChild", Ferry.Point0Pointer.gameObject).transform;
        // The child is turned 180 degrees about y relative to its pointer, which sits at the world
        // origin.
        Ferry.Point0PointerChild.localEulerAngles = new Vector3(0, 180, 0);
        Ferry.Point1Pointer = Obj("Dock1Pointer").transform;
        Ferry.ForwardForce = 50000;
        Ferry.RotationSpeed = 1;
        Ferry.Ramp0 = Obj("Ramp0", ferry, 0, 0, -3);
        Ferry.Ramp1 = Obj("Ramp1", ferry, 0, 0, 3);
        Ferry.Ramp0.AddComponent<Animator>();
        Ferry.Ramp1.AddComponent<Animator>();
        Ferry.UserInterface = UserInterface;
        FerryCallers = new FerryCaller[2];
        for (int i = 0; i < 2; i++)
        {
            // Caller 0 stands at x = 197, 3 units inside the island's edge near Dock0; caller 1
            // stands at x = 313, 3 units inside the far shore near Dock1. TargetID equals that
            // index.
            FerryCallers[i] = Spot("FerryCaller" + i, i == 0 ? 197 : 313, 5.5f, 106).AddComponent<FerryCaller>();
            FerryCallers[i].Ferry = Ferry;
            FerryCallers[i].TargetID = i;
        }
    }
}
