/*
 * Checks the player character, walking people and scenery scripts by stepping the test engine and
 * reading transforms, animator values and PlayerPrefs. CharacterTests cover outfits and saving,
 * plus walking, sprinting, jumping and ferry riding. PeopleTests cover the NPCs that walk between
 * walk points, and SkyTests cover both airship types and the rocket. WorldTests cover the
 * semaphore, objects that face a target, the generated sea mesh, CaraBonito, CaraLindo and the
 * mini map. Types from the part2 alias are used alongside the main ones.
 */
extern alias part2;
using UnityEngine;
using Xunit;

public class CharacterTests : GameTest
{
    [Fact]
    public void OutfitLoadsChangesWrapRandomizesSavesAndHidesTheHatWhereNotAllowed()
    {
        // A saved sweater of 1 loads as the shown sweater.
        PlayerPrefs.SetInt("CharacterSweater", 1);
        MainScene main = Started();
        CharacterManager outfit = main.Character;
        Assert.Equal(1, outfit.CurrentSweater);
        Assert.True(outfit.Sweaters[1].activeSelf);
        Assert.False(outfit.Sweaters[0].activeSelf);
        // Next takes sweater 1 to 0, so the index wraps; Previous gives face 1, and Sideways
        // leaves skin at 0.
        outfit.ChangeSweater("Next");
        Assert.Equal(0, outfit.CurrentSweater);
        outfit.ChangeFace("Previous");
        Assert.Equal(1, outfit.CurrentFace);
        outfit.ChangeSkin("Sideways");
        Assert.Equal(0, outfit.CurrentSkin);
        // This opponent's outfit has CanUseHat false, and ten Randomize calls leave its CurrentHat
        // at 1.
        CharacterManager noHat = main.Races[1].Oponents[1].GetComponent<Bot>().CharacterAnimator.GetComponent<CharacterManager>();
        Assert.False(noHat.CanUseHat);
        noHat.CurrentHat = 1;
        for (int i = 0; i < 10; i++) noHat.Randomize();
        Assert.Equal(1, noHat.CurrentHat);
        // Save writes the face to PlayerPrefs and completes Looking Good!. After a reset and
        // reload with the helicopter owned, entering it hides hat 1 while the saved face stays
        // shown.
        outfit.Save();
        Assert.Equal(outfit.CurrentFace, PlayerPrefs.GetInt("CharacterFace"));
        Assert.True(Completed("Looking Good!"));
        Own("Helicopter");
        Engine.Reset();
        PlayerPrefs.Reload();
        main = Started();
        Enter(main, main.Helicopter);
        Assert.False(main.Character.Hats[1].activeSelf);
        Assert.True(main.Character.Faces[main.Character.CurrentFace].activeSelf);
    }

    [Fact]
    public void PlayerWalksByTheCameraSprintsTurnsJumpsWhenGroundedAndAnimates()
    {
        MainScene main = Started();
        Player player = main.Player;
        Rigidbody body = player.GetComponent<Rigidbody>();
        Engine.Frame();
        Input.SetAxis("Vertical", 1);
        Engine.Frame();
        Vector3 camera = main.MainCamera.transform.forward;
        // Walking velocity is the camera's forward with y dropped, times Speed, and the Walk
        // animator value equals Speed.
        Assert.Equal(new Vector3(camera.x, 0, camera.z) * player.Speed, body.velocity);
        Assert.Equal(player.Speed, player.GetComponent<Animator>().GetFloat("Walk"));
        float walk = body.velocity.magnitude;
        // Shift roughly doubles the velocity, to between 1.95 and 2.05 times, while the Walk value
        // only rises to 1.5 times Speed.
        Input.Hold(KeyCode.LeftShift);
        Engine.Frame();
        Assert.InRange(body.velocity.magnitude, walk * 1.95f, walk * 2.05f);
        Assert.Equal(player.Speed * 1.5f, player.GetComponent<Animator>().GetFloat("Walk"));
        Input.Release(KeyCode.LeftShift);
        Input.SetAxis("Vertical", 0);
        // Sideways input turns the player to a yaw between 45 and 135 degrees.
        Input.SetAxis("Horizontal", 1);
        Engine.Frame();
        Assert.InRange(player.transform.eulerAngles.y, 45, 135);
        Input.SetAxis("Horizontal", 0);
        Engine.RunSeconds(2);
        Assert.True(player.Grounded());
        // A grounded Space jump lifts the player above 5.1. A second Space in the air adds
        // nothing, so the vertical velocity only falls.
        Press(KeyCode.Space);
        Engine.Frame();
        Assert.True(player.transform.position.y > 5.1f);
        Assert.False(player.Grounded());
        float rise = body.velocity.y;
        Press(KeyCode.Space);
        Assert.True(body.velocity.y < rise);
        Assert.True(player.GetComponent<Animator>().GetBool("Jump"));
        // The first-person camera position copies the head bone's 20-degree pitch, to one decimal.
        player.HeadBone.localEulerAngles = new Vector3(20, 0, 0);
        Engine.Frame();
        Assert.Equal(20, player.FPVCameraPosition.localEulerAngles.x, 1);
        player.Sit(true);
        Assert.True(player.GetComponent<Animator>().GetBool("Sit"));
    }

    [Fact]
    public void PlayerRidesAFerry()
    {
        MainScene main = Started();
        main.Player.transform.position = main.Ferry.transform.position + new Vector3(0, 0.5f, 0);
        main.Ferry.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        Engine.RunSeconds(2);
        // Standing on the moving ferry puts it once in Player.Ferry and gives the player the
        // ferry's x velocity, to three decimals.
        Assert.Single(main.Player.Ferry);
        Assert.True(main.Player.GetComponent<Rigidbody>().velocity.x > 0);
        Assert.Equal(main.Ferry.GetComponent<Rigidbody>().velocity.x, main.Player.GetComponent<Rigidbody>().velocity.x, 3);
    }
}

public class PeopleTests : GameTest
{
    [Fact]
    public void PeopleWalkToAPointAndOnJumpAndGoBackWhenStuck()
    {
        MainScene main = Main();
        NPC person = main.People[0];
        // Each person's Speed is between 0.6 and 3, and its Target is an NPCWalkPoint.
        Assert.InRange(person.Speed, 0.6f, 3);
        Assert.StartsWith("NPCWalkPoint (", person.Target.name);
        GameObject target = person.Target;
        // On reaching its target, the person picks the next one from that point's NextOptions,
        // with its jump timer near MinimumJumpTime.
        person.transform.position = target.transform.position;
        Engine.Frame();
        Assert.Contains(person.Target, target.GetComponent<NPCWalkPoint>().NextOptions);
        Assert.True(person.CurrentJumpTime >= person.MinimumJumpTime - 1);
        Vector3 start = person.transform.position;
        Engine.RunSeconds(3);
        Assert.True(Vector3.Distance(start, person.transform.position) > 1);
        Assert.Equal(person.Speed, person.GetComponent<Animator>().GetFloat("Walk"));
        // A barrier 200 units wide traps the person, who is back within 10 units of StartPosition
        // inside six seconds.
        main.Barrier.transform.localScale = new Vector3(200, 2, 200);
        main.Barrier.transform.position = person.transform.position;
        Engine.RunSeconds(6);
        Assert.True(Vector3.Distance(person.StartPosition, person.transform.position) < 10);
    }
}

public class SkyTests : GameTest
{
    [Fact]
    public void AirShipPushesTurnsTowardItsPointAndLoops()
    {
        MainScene main = Main();
        AirShip ship = main.AirShip;
        Engine.RunSeconds(3);
        // The first airship's Rigidbody moves it, and after three seconds it faces Points[0] with
        // a dot above 0.9; reaching point 2 wraps CurrentPoint to 0.
        Assert.True(ship.GetComponent<Rigidbody>().velocity.magnitude > 0.5f);
        Vector3 toPoint = (ship.Points[0].transform.position - ship.transform.position).normalized;
        Assert.True(Vector3.Dot(ship.transform.forward, toPoint) > 0.9f);
        ship.CurrentPoint = 2;
        ship.transform.position = ship.Points[2].transform.position;
        Engine.Frame();
        Assert.Equal(0, ship.CurrentPoint);
    }

    [Fact]
    public void SecondPartAirShipFliesAtItsPointAndLoopsOnItsTriggers()
    {
        MainScene main = Main();
        part2::AirShip ship = main.AirShip2;
        Vector3 start = ship.transform.position;
        Engine.RunSeconds(4);
        // The part2 airship moves at a steady Speed: in four seconds it covers Speed times 4,
        // rounded to whole units. Its ActualPoint then cycles through 1, 2 and 0.
        Assert.Equal(ship.Speed * 4, Vector3.Distance(start, ship.transform.position), 0);
        RunUntil(() => ship.ActualPoint == 1);
        RunUntil(() => ship.ActualPoint == 2);
        RunUntil(() => ship.ActualPoint == 0);
    }

    [Fact]
    public void RocketFliesHidesPastItsLimitAndReturns()
    {
        MainScene main = Main();
        Rocket rocket = main.Rocket;
        // After 16 seconds the rocket is past LimitPosition in x with its renderer off, and 15
        // seconds later it is back before the limit and shown.
        Engine.RunSeconds(16);
        Assert.True(rocket.transform.position.x >= rocket.LimitPosition);
        Assert.False(rocket.GetComponent<MeshRenderer>().enabled);
        Engine.RunSeconds(15);
        Assert.True(rocket.transform.position.x < rocket.LimitPosition);
        Assert.True(rocket.GetComponent<MeshRenderer>().enabled);
    }
}

public class WorldTests : GameTest
{
    [Fact]
    public void SemaphoreLightsOneOfThree()
    {
        MainScene main = Main();
        // Seven seconds in, exactly one light is on. The loop then waits up to 20 times, for
        // Interval plus a second each, until a different light is lit.
        Engine.RunSeconds(7);
        GameObject first = LitLight(main.Semaphore);
        GameObject next = first;
        for (int i = 0; i < 20 && next == first; i++)
        {
            Engine.RunSeconds(main.Semaphore.Interval + 1);
            next = LitLight(main.Semaphore);
        }
        Assert.NotSame(first, next);
    }

    // The one light that is on; fails when none or several are.
    static GameObject LitLight(Semaphore semaphore)
    {
        return Assert.Single(semaphore.Lights, light => light.activeSelf);
    }

    [Fact]
    public void LightHouseSpinsAndFacingObjectsFaceTheirTargets()
    {
        MainScene main = Main();
        part2::LightHouse lightHouse = main.LightHouse;
        float roll = lightHouse.transform.eulerAngles.z;
        Engine.Frame();
        // Each frame rolls the lighthouse by Speed degrees about z, to one decimal, which leaves
        // its forward at Vector3.forward.
        Assert.Equal(roll + lightHouse.Speed, lightHouse.transform.eulerAngles.z, 1);
        Assert.Equal(Vector3.forward, lightHouse.transform.forward);
        // The Billboard faces the main camera and OceanSound faces CameraCenter, each with a dot
        // above 0.99, while CameraCenter itself turns from frame to frame.
        Vector3 toCamera = (main.MainCamera.transform.position - main.Billboard.transform.position).normalized;
        Assert.True(Vector3.Dot(main.Billboard.transform.forward, toCamera) > 0.99f);
        Vector3 toCenter = (main.CameraCenter.transform.position - main.OceanSound.transform.position).normalized;
        Assert.True(Vector3.Dot(main.OceanSound.transform.forward, toCenter) > 0.99f);
        Quaternion rig = main.CameraCenter.transform.rotation;
        Engine.Frame();
        Assert.NotEqual(rig, main.CameraCenter.transform.rotation);
    }

    [Fact]
    public void WaterPlaneGenBuildsTheGridAndMakeSomeNoiseMovesItsHeights()
    {
        MainScene main = Main();
        Mesh mesh = main.Sea.GetComponent<MeshFilter>().mesh;
        // 289 is 17 times 17, and 512 is 16 times 16 times 2, so the counts match a 17 by 17
        // vertex grid whose cells hold two triangles of three indices each.
        Assert.Equal(289, mesh.vertices.Length);
        Assert.Equal(512 * 3, mesh.triangles.Length);
        Assert.Equal(289, mesh.uv.Length);
        // Vertex 100 starts between 0 and the sea's power, and its height changes on the next
        // frame.
        float before = mesh.vertices[100].y;
        Assert.InRange(before, 0, main.Sea.power);
        Engine.Frame();
        Assert.NotEqual(before, main.Sea.GetComponent<MeshFilter>().mesh.vertices[100].y);
    }

    [Fact]
    public void CaraBonitoFacesTheCameraAndFlipsEverySecond()
    {
        MainScene main = Main();
        SpriteRenderer sprite = main.CaraBonito.GetComponent<SpriteRenderer>();
        Engine.Frame();
        // flipX differs between consecutive frames, and the sprite faces the camera with a dot
        // above 0.99.
        bool flip = sprite.flipX;
        Engine.Frame();
        Assert.NotEqual(flip, sprite.flipX);
        Vector3 toCamera = (main.MainCamera.transform.position - main.CaraBonito.transform.position).normalized;
        Assert.True(Vector3.Dot(main.CaraBonito.transform.forward, toCamera) > 0.99f);
    }

    [Fact]
    public void CaraLindoBobsBetweenItsBoundsAndSpins()
    {
        MainScene main = Main();
        part2::CaraLindo cara = main.CaraLindo;
        // The lowest and highest heights start at 7, between Bottom 6 and Top 8. Over 20 frames
        // the height reaches each bound and may pass it by up to 0.6, and the yaw is not 0.
        float lowest = 7, highest = 7;
        for (int i = 0; i < 20; i++)
        {
            Engine.Frame();
            lowest = System.Math.Min(lowest, cara.transform.position.y);
            highest = System.Math.Max(highest, cara.transform.position.y);
        }
        Assert.Equal(6, cara.Bottom);
        Assert.Equal(8, cara.Top);
        Assert.InRange(highest, 8, 8.6f);
        Assert.InRange(lowest, 5.4f, 6);
        Assert.NotEqual(0, cara.transform.eulerAngles.y);
    }

    [Fact]
    public void MiniMapStaysAboveItsTargetLookingDownWithItsYaw()
    {
        MainScene main = Started();
        // With CameraCenter at yaw 30, the mini map sits 160 units up over CameraCenter's x and z,
        // looking straight down with pitch 90 and the same yaw.
        main.CameraCenter.transform.eulerAngles = new Vector3(0, 30, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(main.CameraCenter.transform.position.x, 160, main.CameraCenter.transform.position.z), main.MiniMap.transform.position);
        Assert.Equal(new Vector3(90, main.CameraCenter.transform.eulerAngles.y, 0), main.MiniMap.transform.eulerAngles);
    }
}
