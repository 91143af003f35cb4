/*
 * Maps scene indexes to builders: index 0 builds the loading screen, and any other index builds
 * the main scene and keeps it in Main, which Program waits on. Register gives SceneManager the two
 * scene names and points its Build at this class's Build, so loading a scene calls back here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Build;

// The host's scene list: 0 is the loading screen, 1 the main scene.
public static class Scenes
{
    public static MainScene Main;

    public static void Build(int index)
    {
        if (index == 0) BuildLoadingScreen();
        else Main = MainScene.Create();
    }

    public static void Register()
    {
        SceneManager.Names = new[] { "LoadingScreen", "Main" };
        SceneManager.Build = Build;
    }

    public static LoadingScreen BuildLoadingScreen()
    {
        GameObject canvas = Obj("LoadingCanvas");
        LoadingScreen loading = canvas.AddComponent<LoadingScreen>();
        // The loading screen gets three background image items, each with its own Animator.
        loading.BackgroundImages = Items("BackgroundImage", canvas, 3);
        foreach (GameObject image in loading.BackgroundImages) image.AddComponent<Animator>();
        loading.ImageDuration = 4;
        // The loading slider and the hint label are children of the loading canvas.
        loading.LoadingSlider = Sld("LoadingSlider", canvas);
        loading.HintText = Label("LoadingHint", canvas);
        loading.Hints = new[]
        {
            "Buy your first vehicle on the notebook in the garage.",
            "Gas stations refuel any vehicle that waits inside them.",
            "Win races to earn cash and achievements.",
            "Collect every gear hidden around the island."
        };
        return loading;
    }
}
