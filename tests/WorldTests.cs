extern alias part2;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void LightHouseTurnsSpeedDegreesASecondAboutItsForwardAxis()
    {
        part2::LightHouse lightHouse = new GameObject("LightHouse").AddComponent<part2::LightHouse>();
        lightHouse.Speed = 30;
        Engine.RunSeconds(1);
        Assert.InRange(lightHouse.transform.eulerAngles.z, 29.4f, 30.6f);
        Assert.Equal(Vector3.forward, lightHouse.transform.forward);
    }

    [Fact]
    public void CaraLindoBobsBetweenItsBounds()
    {
        GameObject sign = new GameObject("CaraLindo");
        sign.transform.position = new Vector3(0, 10, 0);
        part2::CaraLindo cara = sign.AddComponent<part2::CaraLindo>();
        float lowest = 10, highest = 10;
        for (int i = 0; i < 600; i++)
        {
            Engine.Frame();
            lowest = System.Math.Min(lowest, sign.transform.position.y);
            highest = System.Math.Max(highest, sign.transform.position.y);
        }
        Assert.Equal(9, cara.Bottom);
        Assert.Equal(11, cara.Top);
        Assert.InRange(highest, 11, 11.1f);
        Assert.InRange(lowest, 8.9f, 9);
    }

    [Fact]
    public void WaterPlaneGenBuildsTheGrid()
    {
        GameObject water = new GameObject("Water");
        MeshFilter filter = water.AddComponent<MeshFilter>();
        water.AddComponent<WaterPlaneGen>();
        Engine.Frame();
        Assert.Equal(289, filter.mesh.vertices.Length);
        Assert.Equal(512 * 3, filter.mesh.triangles.Length);
        Assert.Equal(289, filter.mesh.uv.Length);
    }
}
