/*
 * Builds the race screens and two races west of the start. BuildRaces makes one race menu, one
 * completion screen, one failure screen, a clock, a warning screen, countdown and time-bonus
 * labels and a checkpoint pointer, and connects the menu buttons to RaceManagement. It then calls
 * BuildRace twice, and each Race gets the same shared screen and label objects. Both races are
 * added to the Races list in id order.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Two races west of the start: a solo race against the clock and one against two bots. The race
// screens, clock and countdown are shared, as in the game's interface.
public partial class MainScene
{
    public GameObject RaceMenu, RaceComplete, RaceFailed, Clock, WarningScreen, NextCheckpointPointer;
    Text clockText, warningText, countdownText, timeBonusText;

    void BuildRaces()
    {
        // The clock is the only new canvas object here that is not wrapped in Hidden.
        RaceMenu = Hidden(Obj("RaceMenu", Canvas));
        Btn("Start", RaceMenu, () => RaceManagement.AcceptRace());
        Btn("Decline", RaceMenu, () => RaceManagement.DeclineRace());
        RaceManagement.RaceMenu = RaceMenu;
        // The race menu gets two vehicle photo items.
        RaceManagement.VehiclesPhotos = Items("VehiclePhoto", RaceMenu, 2);
        RaceComplete = Hidden(Obj("RaceComplete", Canvas));
        Label("RaceCompleteText", RaceComplete, "Race Complete!");
        Btn("Done", RaceComplete, () => RaceManagement.DoneRace());
        RaceFailed = Hidden(Obj("RaceFailed", Canvas));
        Label("RaceFailedText", RaceFailed, "Race Failed");
        Btn("RestartRace", RaceFailed, () => RaceManagement.RestartRace());
        Btn("QuitRace", RaceFailed, () => RaceManagement.CancelRace());
        Clock = Obj("Clock", Canvas);
        WarningScreen = Hidden(Obj("WarningScreen", Canvas));
        Btn("CloseWarning", WarningScreen, () => WarningScreen.SetActive(false));
        clockText = Label("ClockText", Clock);
        warningText = Label("WarningText", WarningScreen);
        countdownText = Label("CountdownText", PCGameUI);
        timeBonusText = Label("TimeBonusText", PCGameUI);
        // The time-bonus label gets an Animation component added to its object.
        timeBonusText.gameObject.AddComponent<Animation>();
        NextCheckpointPointer = Obj("NextCheckpointPointer");

        // Race 0 is at (-20, 30) with no opponents, a prize of 1000 and a time of 30. Race 1 is at
        // (-60, 30) with two bots, a prize of 2500 and a time of 60.
        Races.Add(BuildRace(0, -20, 30, 0, 1000, 30));
        Races.Add(BuildRace(1, -60, 30, 2, 2500, 60));
    }

    Race BuildRace(int id, float x, float z, int opponents, int prize, float time)
    {
        GameObject root = Spot("Race" + id, x, 6, z, 4);
        root.AddComponent<MeshRenderer>();
        root.AddComponent<AudioSource>();
        Race race = root.AddComponent<Race>();
        race.RaceID = id;
        race.Prize = prize;
        race.TotalRaceTime = time;
        // Each race's recommended vehicle index is simply its id.
        race.RecommendedVehicle = id;
        race.CameraManagement = Rig;
        // The start point is 5 units north of the race marker and slightly lower, at height 5.6.
        race.StartPosition = Obj("RaceStart" + id, null, x, 5.6f, z + 5).transform;
        // The three checkpoints lie 40, 80 and 120 units north of the marker. For race 0 that puts
        // them at z = 70, 110 and 150, with x = -20.
        race.Checkpoints = new GameObject[3];
        // Wide gates: at one frame a second a fast car covers many metres between frames.
        for (int i = 0; i < 3; i++) race.Checkpoints[i] = Spot("Race" + id + "Checkpoint" + i, x, 6, z + 40 * (i + 1), 20);
        // The race and done icons sit 3 and 4 units above the marker, and the map checkmark sits
        // 100 units above it.
        race.RaceIcon = Obj("RaceIcon" + id, root, 0, 3, 0);
        race.DoneIcon = Obj("DoneIcon" + id, root, 0, 4, 0);
        race.MapCheckmark = Obj("MapCheckmark" + id, root, 0, 100, 0);
        race.PrizeTag = Label("PrizeTag" + id, root);
        race.Clock = Clock;
        race.ClockText = clockText;
        race.WarningScreen = WarningScreen;
        race.WarningText = warningText;
        race.NextCheckpointPointer = NextCheckpointPointer;
        race.CountdownText = countdownText;
        race.FailedScreen = RaceFailed;
        race.CompletedScreen = RaceComplete;
        race.TimeBonusText = timeBonusText;
        // Both opponent prefabs are parked 1000 units below the origin, away from the play area.
        race.OponentPointerPrefab = Obj("OponentPointer", null, 0, -1000, 0);
        race.OponentIconPrefab = Obj("OponentIcon", null, 0, -1000, 0);
        // All three opponent arrays take the opponent count, so race 0 gets empty arrays.
        race.Oponents = new GameObject[opponents];
        race.OponentPointers = new GameObject[opponents];
        race.OponentIcons = new GameObject[opponents];
        for (int i = 0; i < opponents; i++)
        {
            // Bots start 5 units north of the marker, 6 units apart, with the first 3 units west
            // of it. For race 1 that is x = -63 and -57 at z = 35.
            Bot bot = BuildBot("Race" + id + "Bot" + i, x - 3 + 6 * i, z + 5);
            // Each bot follows only this one race.
            bot.RaceToFollow = new[] { race };
            // The second opponent's driver keeps the hat it was given.
            bot.CanUseHat = i != 1;
            race.Oponents[i] = bot.gameObject;
        }
        return race;
    }
}
