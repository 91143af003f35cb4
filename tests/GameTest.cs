using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and empty PlayerPrefs.
public abstract class GameTest
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "tests.prefs"));
        Engine.Reset();
        PlayerPrefs.Reload();
        PlayerPrefs.DeleteAll();
    }
}
