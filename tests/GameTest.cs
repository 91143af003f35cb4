using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and empty PlayerPrefs.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "tests.prefs"));
        Engine.Reset();
        PlayerPrefs.Reload();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    // A script that threw during the test fails it, as an error in the engine's console would show.
    public void Dispose()
    {
        Assert.Empty(Engine.Exceptions);
    }

    // The main scene as the start builds it, after its first frame.
    protected static MainScene Main()
    {
        Scenes.Build(1);
        Engine.Frame();
        return Scenes.Main;
    }

    protected static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    // Return on the selected StartGame button, as a player starts.
    protected static MainScene Started()
    {
        MainScene main = Main();
        Press(KeyCode.Return);
        return main;
    }

    // Runs frames until the condition holds, a minute of game time at most.
    protected static void RunUntil(Func<bool> condition)
    {
        for (int i = 0; i < 60 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }

    protected static void Click(string button)
    {
        GameObject.Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Engine.Frame();
    }

    // From the spot, the player turns the view to the heading with the mouse and walks ahead
    // until the condition holds.
    protected static void Walk(MainScene main, Vector3 from, float heading, Func<bool> condition)
    {
        main.Player.transform.position = from;
        Input.SetAxis("Mouse X", (heading - main.Rig.transform.eulerAngles.y) / main.Rig.MouseSensivity.x);
        Engine.Frame();
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Vertical", 1);
        RunUntil(condition);
        Input.SetAxis("Vertical", 0);
    }

    protected static void Own(params string[] names)
    {
        foreach (string name in names) PlayerPrefs.SetInt(name + "Bought", 1);
    }

    // The player walks up to the vehicle and presses F.
    protected static void Enter(MainScene main, Vehicle vehicle)
    {
        main.Player.transform.position = vehicle.transform.position + new Vector3(0, -0.6f, -2);
        Engine.Frame();
        Press(KeyCode.F);
    }

    protected static bool Completed(string achievement)
    {
        return PlayerPrefs.GetInt("Achievement " + System.Array.IndexOf(MainScene.AchievementNames, achievement) + " Complete") == 1;
    }
}
