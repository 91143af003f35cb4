/*
 * Tests the race feature end to end. AtRace puts the player in the car beside a race's sign and
 * presses E. Unless told not to, it then clicks Start and waits out the countdown, so each test
 * starts either at the open race menu or in a running race. Tests then move the car, set RaceTime
 * directly or hold the throttle axis, and step frames. They read back menu state, cash,
 * PlayerPrefs finish flags and achievements. Race 0 runs against a 30-second clock, while race 1
 * has opponents and no clock.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    // Drives the car up to the race's sign and presses E; Start accepts when asked.
    static Race AtRace(MainScene main, int index, bool accept = true)
    {
        Race race = main.Races[index];
        Enter(main, main.Car);
        // The car goes three units back along z and 0.4 below the race object, and one frame runs
        // so the move is seen before E is pressed.
        main.Car.transform.position = race.transform.position + new Vector3(0, -0.4f, -3);
        Engine.Frame();
        Press(KeyCode.E);
        if (accept)
        {
            GameObject.Find("Start").GetComponent<Button>().onClick.Invoke();
            // Waits out the countdown, which the start test shows lasts three seconds, so callers
            // get a race that is already active.
            Engine.RunSeconds(3);
        }
        return race;
    }

    [Fact]
    public void EnterRacePromptOpensTheMenuFrozenAndDeclineLetsGo()
    {
        MainScene main = Started();
        // Not accepting leaves the race menu open so its frozen state can be checked.
        AtRace(main, 1, false);
        Assert.Equal("(E) Enter Race", main.Rig.InteractionText.text);
        Assert.True(main.RaceMenu.activeSelf);
        Assert.True(main.RaceManagement.VehiclesPhotos[1].activeSelf);
        Assert.False(main.RaceManagement.VehiclesPhotos[0].activeSelf);
        // While the menu is open the camera is locked, the car's velocity is zeroed, and only the
        // photo at the race's own index is shown.
        Assert.False(main.Rig.CanMoveCamera);
        Assert.Equal(Vector3.zero, main.Car.GetComponent<Rigidbody>().velocity);
        // Start holds the UI selection, and in the next test Return alone starts the race.
        Assert.Equal("Start", main.EventSystem.currentSelectedGameObject.name);
        main.RaceManagement.DeclineRace();
        Assert.Empty(main.RaceManagement.RaceList);
        Assert.False(main.RaceMenu.activeSelf);
        Assert.True(main.Rig.CanMoveCamera);
    }

    [Fact]
    public void StartRaceCountsDownWithTheClockThenRuns()
    {
        MainScene main = Started();
        // Fuel is lowered to 40 so that the later check for 100 shows that starting a race refills
        // the tank.
        main.Car.SetFuel(40);
        Race race = AtRace(main, 0, false);
        Press(KeyCode.Return);
        // Right after starting, the countdown reads 3, the clock already shows the full 30.0 and
        // the race sign's renderer is hidden.
        Assert.True(race.CountingDown);
        Assert.Equal("3", race.CountdownText.text);
        Assert.True(race.Clock.activeSelf);
        Assert.Equal("30.0", race.ClockText.text);
        Assert.Equal(100, main.Car.GetComponent<Car>().Fuel);
        Assert.False(race.GetComponent<MeshRenderer>().enabled);
        Engine.RunSeconds(3);
        Assert.True(race.Active);
        Assert.False(race.CountdownText.gameObject.activeSelf);
        // After three seconds the car sits at StartPosition in z, compared to one decimal place,
        // and one frame later the clock is below 30.
        Assert.Equal(race.StartPosition.position.z, main.Car.transform.position.z, 1);
        Engine.Frame();
        Assert.True(race.RaceTime < 30);
    }

    [Fact]
    public void CheckpointsInOrderAddTimeThePointerAimsAndTheLastFinishesAWin()
    {
        // Race 1 is marked finished before load, so winning race 0 here leaves both finish flags
        // set, and the test expects Racer as well as First Race.
        PlayerPrefs.SetInt("Race 1 Finished", 1);
        MainScene main = Started();
        Race race = AtRace(main, 0);
        // Touching checkpoint 1 before checkpoint 0 leaves CurrentCheckpoint at 0, because
        // checkpoints count only in order.
        main.Car.transform.position = race.Checkpoints[1].transform.position;
        Engine.Frame();
        Assert.Equal(0, race.CurrentCheckpoint);
        main.Car.transform.position = race.StartPosition.position;
        // The pointer floats 1.5 units above the next checkpoint, and the car has been put back at
        // the start so it drives the course under throttle.
        Assert.Equal(race.Checkpoints[0].transform.position + new Vector3(0, 1.5f, 0), race.NextCheckpointPointer.transform.position);
        Input.SetAxis("Accelerate", 1);
        RunUntil(() => race.CurrentCheckpoint == 1);
        // Reaching a checkpoint shows a +3 bonus and keeps the clock above 24 seconds, then hides
        // the passed checkpoint and shows the next.
        Assert.Equal("+3", race.TimeBonusText.text);
        Assert.True(race.RaceTime > 30 - 6);
        Assert.True(race.Checkpoints[1].activeSelf);
        Assert.False(race.Checkpoints[0].activeSelf);
        RunUntil(() => race.CurrentCheckpoint == 2);
        // With 1.9 seconds left, the stopped car is placed five units short of the last checkpoint
        // and 0.4 below it, and two frames are enough to finish and earn Just On Time!.
        race.RaceTime = 1.9f;
        Input.SetAxis("Accelerate", 0);
        main.Car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        main.Car.transform.position = race.Checkpoints[2].transform.position - new Vector3(0, 0.4f, 5);
        Engine.Frame();
        Engine.Frame();
        Assert.True(main.RaceComplete.activeSelf);
        // Cash goes from the starting 4000 to 5000, a prize of 1000 for race 0.
        Assert.Equal(5000, main.UserInterface.Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Race 0 Finished"));
        Assert.True(race.DoneIcon.activeSelf);
        Assert.True(race.MapCheckmark.activeSelf);
        Assert.True(Completed("First Race"));
        Assert.True(Completed("Racer"));
        Assert.True(Completed("Just On Time!"));
        // The completion screen keeps the camera locked until Done is clicked, which also hides
        // the clock and empties RaceList.
        Assert.False(main.Rig.CanMoveCamera);
        Click("Done");
        Assert.False(main.RaceComplete.activeSelf);
        Assert.False(race.Clock.activeSelf);
        Assert.Empty(main.RaceManagement.RaceList);
    }

    [Fact]
    public void RunningOutOfTimeFailsAndRestartOrCancelFollow()
    {
        MainScene main = Started();
        Race race = AtRace(main, 0);
        // Half a second left and one frame are enough to run out the clock.
        race.RaceTime = 0.5f;
        Engine.Frame();
        Assert.True(main.RaceFailed.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Race 0 Finished"));
        // A failed race sets no finish flag and pays nothing, so cash stays at 4000.
        Assert.Equal(4000, main.UserInterface.Cash);
        // Fuel drops to 10 so that the later check for 100 shows that Restart refills like a
        // start, returns the car to StartPosition and counts down again.
        main.Car.SetFuel(10);
        GameObject.Find("RestartRace").GetComponent<Button>().onClick.Invoke();
        Assert.False(main.RaceFailed.activeSelf);
        Assert.Equal(race.StartPosition.position, main.Car.transform.position);
        Assert.Equal(100, main.Car.GetComponent<Car>().Fuel);
        Assert.True(race.CountingDown);
        // Cancel works during the countdown: it shows Race Canceled, empties RaceList and restores
        // the race icon at once, but the clock hides and RaceTime falls to 0 only after the next
        // frame.
        main.RaceManagement.CancelRace();
        Assert.Equal("Race Canceled", race.WarningText.text);
        Assert.Empty(main.RaceManagement.RaceList);
        Assert.True(race.RaceIcon.activeSelf);
        Engine.Frame();
        Assert.False(race.Clock.activeSelf);
        Assert.Equal(0, race.RaceTime);
    }

    [Fact]
    public void DrowningInARaceFailsIt()
    {
        MainScene main = Started();
        Race race = AtRace(main, 0);
        // The test uses this point as water; two frames fail the race, and the car is still Active
        // afterwards.
        main.Car.transform.position = new Vector3(-20, 0.2f, 40);
        Engine.Frame();
        Engine.Frame();
        Assert.True(main.RaceFailed.activeSelf);
        Assert.True(main.Car.Active);
    }

    [Fact]
    public void FinishedRacesShowAsFinishedOnLoad()
    {
        PlayerPrefs.SetInt("Race 1 Finished", 1);
        // Only the saved flag drives this: race 1 loads as Finished with its done icon and map
        // checkmark, while race 0's checkmark stays off.
        MainScene main = Main();
        Assert.True(main.Races[1].Finished);
        Assert.True(main.Races[1].DoneIcon.activeSelf);
        Assert.True(main.Races[1].MapCheckmark.activeSelf);
        Assert.False(main.Races[0].MapCheckmark.activeSelf);
        // $2500 is the amount the full-throttle win of race 1 adds to the starting 4000.
        Assert.Equal("$2500", main.Races[1].PrizeTag.text);
    }

    [Fact]
    public void OpponentsArePlacedRaceWithoutAClockAndBotsFollowTheCheckpoints()
    {
        MainScene main = Started();
        Race race = main.Races[1];
        // Opponents stay hidden until their race is entered.
        Assert.False(race.Oponents[0].activeSelf);
        AtRace(main, 1);
        Assert.True(race.Oponents[1].activeSelf);
        Assert.True(race.OponentPointers[1].activeSelf);
        Assert.False(race.Clock.activeSelf);
        // Race 1 has no clock, so RaceTime is unchanged after two seconds.
        float time = race.RaceTime;
        Engine.RunSeconds(2);
        Assert.Equal(time, race.RaceTime);
        Bot bot = race.Oponents[0].GetComponent<Bot>();
        RunUntil(() => bot.CurrentCheckpoint == 1);
        // Each opponent pointer follows one unit above its bot.
        Assert.Equal(bot.transform.position + new Vector3(0, 1, 0), race.OponentPointers[0].transform.position);
        // Without throttle the player loses to the bots, which fails the race and leaves race 1
        // unfinished, and QuitRace then hides the opponents.
        RunUntil(() => main.RaceFailed.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Race 1 Finished"));
        Click("QuitRace");
        Assert.False(race.Oponents[0].activeSelf);
    }

    [Fact]
    public void AtFullThrottleTheCarBeatsTheBots()
    {
        MainScene main = Started();
        // The throttle is held before the race is entered and for the whole race, countdown
        // included.
        Input.SetAxis("Accelerate", 1);
        Race race = AtRace(main, 1);
        RunUntil(() => main.RaceComplete.activeSelf);
        // 4000 plus race 1's prize of 2500 gives 6500.
        Assert.Equal(6500, main.UserInterface.Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Race 1 Finished"));
        Assert.False(race.Oponents[1].activeSelf);
    }

    [Fact]
    public void BotsOpenTheGarageDoorOnTheirCourseAndItClosesBehindThem()
    {
        MainScene main = Started();
        Race race = AtRace(main, 1);
        RunUntil(() => main.GarageDoor.Opened);
        Assert.Equal(main.GarageDoor.OpenedPosition, main.GarageDoor.transform.localPosition);
        // Once the door has shut again, at least one opponent is expected to be more than 15 units
        // past the closed position in z.
        RunUntil(() => !main.GarageDoor.Opened);
        Assert.Contains(race.Oponents, bot => bot.transform.position.z > main.GarageDoor.ClosedPosition.z + 15);
    }
}
