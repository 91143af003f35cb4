/*
 * Covers the way into the game: the loading screen's hint, background fade and progress bar
 * leading to the menu with the starting cash. It then covers a first session of walking to the
 * car, driving, leaving it and pausing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Theory]
    [InlineData(3)]
    [InlineData(1)]
    public void LoadingScreenShowsAHintAndProgressThenTheMenuWithFirstCash(int images)
    {
        LoadingScreen loading = Scenes.BuildLoadingScreen();
        // Running with one and three background images checks that exactly one image fades in
        // whatever the count.
        System.Array.Resize(ref loading.BackgroundImages, images);
        Engine.Frame();
        Assert.Contains(loading.HintText.text, loading.Hints);
        Assert.Single(System.Array.FindAll(loading.BackgroundImages, image => image.GetComponent<Animator>().State == "BackgroundImageFadeIn"));
        // Part way through loading the slider sits between 0.1 and 0.9; later Scenes.Main exists
        // and the menu shows $4000.
        Engine.Run(3);
        Assert.InRange(loading.LoadingSlider.value, 0.1f, 0.9f);
        Engine.Run(10);
        Assert.NotNull(Scenes.Main);
        Engine.Frame();
        Assert.Equal("$4000", GameObject.Find("MenuCash").GetComponent<Text>().text);
        Assert.Equal(1, Application.targetFrameRate);
    }

    [Fact]
    public void StartWalkToTheCarDriveLeaveAndPause()
    {
        MainScene main = Started();
        Assert.False(main.MainMenu.activeSelf);
        Assert.True(main.Rig.enabled);
        // Five seconds of walking forward reaches the car's F prompt.
        Input.SetAxis("Vertical", 1);
        Engine.RunSeconds(5);
        Input.SetAxis("Vertical", 0);
        Assert.Equal("(F)", main.Rig.InteractionText.text);
        Assert.True(main.Interaction.activeSelf);
        Press(KeyCode.F);
        Assert.True(main.Car.Active);
        Input.SetAxis("Accelerate", 1);
        Engine.RunSeconds(3);
        Input.SetAxis("Accelerate", 0);
        Assert.True(main.Car.transform.position.z > 12);
        Assert.True(main.Car.GetComponent<Car>().Fuel < 100);
        Press(KeyCode.F);
        Assert.False(main.Car.Active);
        Assert.Equal(main.Car.EnterPosition.position, main.Player.transform.position);
        // Escape toggles the pause through Time.timeScale, first to 0 and then back to 1.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
    }
}
