/*
 * Builds the ambient world of the main scene. It makes a ring of walk points with two people on
 * it, two airships that follow waypoint lists, the rocket, a semaphore, the lighthouse, a
 * billboard, the ocean sound, the sea surface, two part2 face objects and a second minimap camera.
 * Each setting is written straight into its component's fields. The billboard, the ocean sound,
 * CaraBonito and the minimap read MainCamera or CameraCenter, so those must exist before
 * BuildWorld runs.
 */
extern alias part2;
using UnityEngine;
using static Build;

// People on their walk points, airships of both parts, the rocket, a semaphore, the lighthouse,
// signs, the noisy sea and the second part's minimap camera.
public partial class MainScene
{
    public NPC[] People;
    public GameObject[] WalkPoints;
    public AirShip AirShip;
    public part2::AirShip AirShip2;
    public Rocket Rocket;
    public Semaphore Semaphore;
    public part2::LightHouse LightHouse;
    public LookAt Billboard;
    public OceanSoundCenter OceanSound;
    public MakeSomeNoise Sea;
    public part2::CaraBonito CaraBonito;
    public part2::CaraLindo CaraLindo;
    public part2::MiniMap MiniMap;

    void BuildWorld()
    {
        // Twenty-nine walk points on a ring in the park, each leading on to its two neighbours.
        WalkPoints = new GameObject[29];
        for (int i = 0; i < WalkPoints.Length; i++)
        {
            // Each step is 2π/29, about 12.4 degrees, on a circle of radius 40 around (-100, 60).
            // Index 0 lands at (-60, 5.5, 60) and is named "NPCWalkPoint (1)", since names count
            // from 1.
            double angle = i * 2 * System.Math.PI / WalkPoints.Length;
            WalkPoints[i] = Spot("NPCWalkPoint (" + (i + 1) + ")", -100 + 40 * (float)System.Math.Cos(angle), 5.5f, 60 + 40 * (float)System.Math.Sin(angle), 3);
            WalkPoints[i].AddComponent<NPCWalkPoint>();
        }
        // Neighbours are linked in a second loop because every point must exist before any can be
        // referenced. For example, point 0 leads to points 1 and 28.
        for (int i = 0; i < WalkPoints.Length; i++)
        {
            WalkPoints[i].GetComponent<NPCWalkPoint>().NextOptions = new[] { WalkPoints[(i + 1) % 29], WalkPoints[(i + 28) % 29] };
        }
        People = new NPC[2];
        for (int i = 0; i < People.Length; i++)
        {
            // The people are built as top-level characters by Driver. Person 0 stands at the
            // ring's centre (-100, 5, 60) and person 1 stands 5 units east of it.
            GameObject person = Driver("Person" + i, null);
            person.transform.position = new Vector3(-100 + 5 * i, 5, 60);
            Rigidbody body = person.AddComponent<Rigidbody>();
            body.mass = 70;
            body.drag = 2;
            person.AddComponent<CapsuleCollider>().radius = 0.3f;
            People[i] = person.AddComponent<NPC>();
            People[i].TurningSpeed = 2;
            People[i].TargetPointer = Obj("Person" + i + "Pointer", person).transform;
        }

        // The airship starts at (0, 80, 0), and its three points at the same height are (0, 100),
        // (100, 100) and (100, 0) in x and z.
        AirShip = Obj("AirShip", null, 0, 80, 0).AddComponent<AirShip>();
        Rigidbody airship = AirShip.gameObject.AddComponent<Rigidbody>();
        airship.mass = 5000;
        airship.drag = 0.5f;
        Box<SphereCollider>(AirShip.gameObject, 4, 4, 4);
        AirShip.Speed = 250000;
        AirShip.RotationSpeed = 0.5f;
        AirShip.PointPointer = Obj("AirShipPointer", AirShip.gameObject).transform;
        AirShip.Points = new[] { Spot("AirShipPoint0", 0, 80, 100, 12), Spot("AirShipPoint1", 100, 80, 100, 12), Spot("AirShipPoint2", 100, 80, 0, 12) };

        // The part2 airship starts at (-150, 90, -150). Its points work out to (-150, 90, -90),
        // (-90, 90, -90) and (-150, 90, -150), and each point is also tagged AirShipPoint.
        AirShip2 = Obj("AirShip2", null, -150, 90, -150).AddComponent<part2::AirShip>();
        Box<SphereCollider>(AirShip2.gameObject, 4, 4, 4);
        AirShip2.Speed = 5;
        AirShip2.Points = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            AirShip2.Points[i] = Spot("AirShip2Point" + i, -150 + (i == 1 ? 60 : 0), 90, -150 + (i == 0 ? 60 : i == 1 ? 60 : 0), 12);
            AirShip2.Points[i].tag = "AirShipPoint";
        }

        Rocket = Obj("Rocket", null, -150, 50, 150).AddComponent<Rocket>();
        Rocket.gameObject.AddComponent<MeshRenderer>();
        // The start position is read after the rocket is placed, so it holds (-150, 50, 150).
        Rocket.StartPosition = Rocket.transform.position;
        Rocket.LimitPosition = 150;
        Rocket.TimeInterval = 30;
        Rocket.Speed = 20;
        Rocket.RotationSpeed = 90;

        Semaphore = Obj("Semaphore", null, 10, 8, 20).AddComponent<Semaphore>();
        // The lights array holds red, yellow and green at indexes 0, 1 and 2.
        Semaphore.Lights = new[] { Obj("RedLight", Semaphore.gameObject), Obj("YellowLight", Semaphore.gameObject), Obj("GreenLight", Semaphore.gameObject) };
        Semaphore.Interval = 5;

        LightHouse = Obj("LightHouse", null, 190, 20, -150).AddComponent<part2::LightHouse>();
        LightHouse.Speed = 45;
        Billboard = Obj("Billboard", null, 20, 10, 20).AddComponent<LookAt>();
        Billboard.Target = MainCamera.transform;
        OceanSound = Obj("OceanSound", null, 220, 2, 0).AddComponent<OceanSoundCenter>();
        OceanSound.CameraCenter = CameraCenter.transform;

        // The sea surface sits at height 1.5, the same height as the boat, and is centred 60 units
        // east of the shore.
        GameObject sea = Obj("Sea", null, 260, 1.5f, 0);
        sea.AddComponent<MeshFilter>();
        sea.AddComponent<WaterPlaneGen>().size = 100;
        Sea = sea.AddComponent<MakeSomeNoise>();
        Sea.scale = 0.1f;
        Sea.power = 0.5f;
        Sea.timeScale = 0.5f;

        CaraBonito = Obj("CaraBonito", null, -10, 7, 15).AddComponent<part2::CaraBonito>();
        CaraBonito.gameObject.AddComponent<SpriteRenderer>();
        CaraBonito.CameraWorks = MainCamera.transform;
        CaraLindo = Obj("CaraLindo", null, -15, 7, 15).AddComponent<part2::CaraLindo>();
        CaraLindo.Speed = 0.5f;
        CaraLindo.RotationSpeed = 45;
        // The part2 minimap camera is 160 units above the origin, below the map camera's 300, and
        // follows CameraCenter.
        MiniMap = Obj("MiniMapCamera2", null, 0, 160, 0).AddComponent<part2::MiniMap>();
        MiniMap.gameObject.AddComponent<Camera>();
        MiniMap.CameraWorks = CameraCenter.transform;
    }
}
