/*
 * Runs one race on the map. Start hides checkpoints and opponents and restores the finished flag
 * from PlayerPrefs. StartRace begins a countdown, during which Update pins the player's vehicle
 * and the opponents to their start spots; once Countdown drops below 0.5, Update turns Active on
 * and each frame shows the current checkpoint, ticks the clock and aims the pointer.
 * NextCheckpoint advances and adds time, and FinishRace chooses failure or success from the
 * remaining RaceTime. CancelRace, DoneRace and RestartRace reset state and return control; only
 * races without opponents run the clock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Race : MonoBehaviour
{
    /// <summary>
    /// Added as cash on success and shown as "$" followed by the amount.
    /// </summary>
    public int Prize;
    public int RecommendedVehicle;

    public GameObject[] Checkpoints;
    public GameObject[] Oponents;
    public GameObject OponentPointerPrefab;
    public GameObject OponentIconPrefab;
    /// <summary>
    /// Filled with fresh instances in Awake; the length of OponentPointers drives that loop, so
    /// OponentIcons must be at least as long, and both line up by index with Oponents.
    /// </summary>
    public GameObject[] OponentPointers;
    public GameObject[] OponentIcons;
    public int[] OponentPositions;

    /// <summary>
    /// Index into Checkpoints; FinishRace, CancelRace and RestartRace reset it to 0.
    /// </summary>
    public int CurrentCheckpoint;
    public bool Active;
    public GameObject RaceIcon;
    public GameObject Clock;
    public Text ClockText;
    /// <summary>
    /// Starts at TotalRaceTime, counts down only in solo races and gains CheckpointTimeBonus at
    /// each checkpoint.
    /// </summary>
    public float RaceTime;
    public float TotalRaceTime;
    public float CheckpointTimeBonus = 3f;

    public GameObject DoneIcon;
    public GameObject MapCheckmark;

    public GameObject WarningScreen;
    public Text WarningText;

    public Transform StartPosition;

    public CameraManagement CameraManagement;

    public GameObject NextCheckpointPointer;

    public bool CountingDown;
    public Text CountdownText;
    /// <summary>
    /// Shown with "F0" while counting down; the race starts once it drops below 0.5, so
    /// TotalCountdown 3 shows 3, 2, 1 over about 2.5 s.
    /// </summary>
    public float Countdown = 3.9f;
    public float TotalCountdown = 3f;
    public bool Finished;
    /// <summary>
    /// Builds the PlayerPrefs key "Race &lt;id&gt; Finished", so each race needs its own id.
    /// </summary>
    public int RaceID;

    public GameObject FailedScreen;
    public GameObject CompletedScreen;
    public Text PrizeTag;
    public Text TimeBonusText;

    void Awake()
    {
        // One pointer and one map icon per slot, hidden until a race with opponents starts;
        // LateUpdate positions them.
        if (OponentPointers.Length > 0)
        {
            for (int i = 0; i < OponentPointers.Length; i++)
            {
                OponentPointers[i] = Instantiate(OponentPointerPrefab);
                OponentIcons[i] = Instantiate(OponentIconPrefab);
                OponentPointers[i].SetActive(false);
                OponentIcons[i].SetActive(false);
            }
        }
    }

    void Start()
    {
        for (int i = 0; i < Checkpoints.Length; i++)
        {
            Checkpoints[i].SetActive(false);
        }
        RaceIcon.SetActive(true);
        Clock.SetActive(false);
        DoneIcon.SetActive(false);
        RaceTime = TotalRaceTime;
        NextCheckpointPointer.SetActive(false);
        CountdownText.gameObject.SetActive(false);
        // A stored 1, written by FinishRace on success, marks the race as done across sessions.
        if (PlayerPrefs.GetInt("Race " + RaceID + " Finished") == 1)
            Finished = true;
        else
            Finished = false;
        if (Finished)
        {
            MapCheckmark.SetActive(true);
            DoneIcon.SetActive(true);
        }
        else
        {
            MapCheckmark.SetActive(false);
            DoneIcon.SetActive(false);
        }
        PrizeTag.text = "$" + Prize;
        TimeBonusText.gameObject.SetActive(false);
        if(Oponents.Length > 0)
        {
            for (int i = 0; i < Oponents.Length; i++)
            {
                Oponents[i].SetActive(false);
            }
        }
    }

    public void StartRace()
    {
        // Nothing happens unless a vehicle is being driven. Active is not set here; Update sets it
        // when the countdown ends.
        if (CameraManagement.ActualVehicle.Count > 0)
        {
            GetComponent<MeshRenderer>().enabled = false;
            CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().SetFuel(100);
            RaceIcon.SetActive(false);
            // The clock is shown only for solo races.
            if (Oponents.Length == 0)
                Clock.SetActive(true);
            RaceTime = TotalRaceTime;
            NextCheckpointPointer.SetActive(true);
            Countdown = TotalCountdown;
            CountingDown = true;
            // Requires CurrentCheckpoint to be a valid index, which the reset paths keep at 0.
            Checkpoints[CurrentCheckpoint].SetActive(true);
            UpdateCheckpointPointers();
            ClockText.text = RaceTime.ToString("F1");
            if (Oponents.Length > 0)
            {
                for (int i = 0; i < Oponents.Length; i++)
                {
                    Oponents[i].SetActive(true);
                    // Each opponent returns to its recorded start pose with zero velocity and its
                    // own checkpoint counter reset.
                    Oponents[i].transform.position = Oponents[i].GetComponent<Bot>().StartPosition;
                    Oponents[i].transform.rotation = Oponents[i].GetComponent<Bot>().StartRotation;
                    Oponents[i].GetComponent<Rigidbody>().ResetInertiaTensor();
                    Oponents[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Oponents[i].GetComponent<Bot>().CurrentCheckpoint = 0;
                    OponentPointers[i].SetActive(true);
                    OponentIcons[i].SetActive(true);
                }
            }
        }
    }

    public void FinishRace()
    {
        Checkpoints[CurrentCheckpoint].SetActive(false);
        Active = false;
        GetComponent<MeshRenderer>().enabled = true;
        RaceIcon.SetActive(true);
        CurrentCheckpoint = 0;
        // The outcome rests only on remaining RaceTime: zero or below is a failure.
        if (RaceTime <= 0)
        {
            FailedScreen.SetActive(true);
            GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("RestartRace"));
        }
        else
        {
            CompletedScreen.SetActive(true);
            GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("Done"));
            DoneIcon.SetActive(true);
            MapCheckmark.SetActive(true);
            Finished = true;
            PlayerPrefs.SetInt("Race " + RaceID + " Finished", 1);
            GetComponent<AudioSource>().Play();
            GameObject.Find("UserInterface").GetComponent<UserInterface>().AddCash(Prize);
            GameObject.Find("Notebook").GetComponent<PCUI>().VerifyRacesProgress();
            // The achievement requires finishing with under one second left, e.g. 0.7.
            if(RaceTime < 1)
                GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Just On Time!");
        }
        NextCheckpointPointer.SetActive(false);
        Countdown = TotalCountdown;
        // The cursor is released for the result-screen buttons, and camera and vehicle stay frozen
        // until DoneRace or RestartRace.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        CameraManagement.CanMoveCamera = false;
        CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(false);
        if (Oponents.Length > 0)
        {
            for (int i = 0; i < Oponents.Length; i++)
            {
                Oponents[i].SetActive(false);
                OponentPointers[i].SetActive(false);
                OponentIcons[i].SetActive(false);
            }
        }
    }

    public void CancelRace()
    {
        // Unlike FinishRace, this returns control at once; DeactivateClock later hides the warning
        // and clock.
        WarningScreen.SetActive(true);
        WarningText.text = "Race Canceled";
        FailedScreen.SetActive(false);
        CompletedScreen.SetActive(false);
        Active = false;
        Checkpoints[CurrentCheckpoint].SetActive(false);
        CurrentCheckpoint = 0;
        RaceIcon.SetActive(true);
        GetComponent<MeshRenderer>().enabled = true;
        NextCheckpointPointer.SetActive(false);
        StartCoroutine(DeactivateClock());
        Countdown = TotalCountdown;
        CountdownText.gameObject.SetActive(false);
        CountingDown = false;
        CameraManagement.CanMoveCamera = true;
        if (CameraManagement.ActualVehicle.Count > 0)
        {
            CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(true);
        }
        if (Oponents.Length > 0)
        {
            for (int i = 0; i < Oponents.Length; i++)
            {
                Oponents[i].SetActive(false);
                OponentPointers[i].SetActive(false);
                OponentIcons[i].SetActive(false);
            }
        }
    }

    public void DoneRace()
    {
        // Closes the result screens; checkpoints and pointers were already cleared by FinishRace.
        StartCoroutine(DeactivateClock());
        FailedScreen.SetActive(false);
        CompletedScreen.SetActive(false);
        CameraManagement.CanMoveCamera = true;
        CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(true);
        Active = false;
        if (Oponents.Length > 0)
        {
            for (int i = 0; i < Oponents.Length; i++)
            {
                Oponents[i].SetActive(false);
                OponentPointers[i].SetActive(false);
                OponentIcons[i].SetActive(false);
            }
        }
    }

    public void RestartRace()
    {
        // Active is set before StartRace, but StartRace sets CountingDown, so Update's race block
        // still waits for the countdown.
        Active = true;
        RaceTime = TotalRaceTime;
        Checkpoints[CurrentCheckpoint].SetActive(false);
        CurrentCheckpoint = 0;
        CameraManagement.ActualVehicle[0].transform.position = StartPosition.position;
        CameraManagement.ActualVehicle[0].transform.rotation = StartPosition.rotation;
        // Refills whichever vehicle type the flags name; StartRace also calls SetFuel(100).
        if (CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().IsACar)
            CameraManagement.ActualVehicle[0].GetComponent<Car>().Fuel = 100;
        if (CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().IsAHelicopter)
            CameraManagement.ActualVehicle[0].GetComponent<Helicopter>().Fuel = 100;
        if (CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().IsABoat)
            CameraManagement.ActualVehicle[0].GetComponent<Boat>().Fuel = 100;
        if (CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().IsAPlane)
            CameraManagement.ActualVehicle[0].GetComponent<Plane>().Fuel = 100;
        StartRace();
        CameraManagement.CanMoveCamera = true;
        CameraManagement.ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(true);
        CompletedScreen.SetActive(false);
        FailedScreen.SetActive(false);
    }

    void Update()
    {
        // The race block runs only after the countdown, while Active.
        if (Active && !CountingDown)
        {
            Checkpoints[CurrentCheckpoint].SetActive(true);
            ClockText.text = RaceTime.ToString("F1");
            // The clock ticks only in solo races.
            if(Oponents.Length == 0)
                RaceTime -= Time.deltaTime;
            UpdateCheckpointPointers();
            // FinishRace clears Active, so a timeout triggers it only once.
            if (RaceTime <= 0)
                FinishRace();
            RaceIcon.SetActive(false);
        }
        if (Countdown > 0 && CountingDown)
        {
            CountdownText.gameObject.SetActive(true);
            CountdownText.text = Countdown.ToString("F0");
            Countdown -= Time.deltaTime;
            // Pins the vehicle's x, z and yaw to StartPosition but keeps its height and other
            // angles, so it can settle under gravity; horizontal velocity is zeroed.
            CameraManagement.ActualVehicle[0].transform.position = new Vector3(StartPosition.position.x, CameraManagement.ActualVehicle[0].transform.position.y, StartPosition.position.z);
            CameraManagement.ActualVehicle[0].transform.eulerAngles = new Vector3(CameraManagement.ActualVehicle[0].transform.eulerAngles.x, StartPosition.eulerAngles.y, CameraManagement.ActualVehicle[0].transform.eulerAngles.z);
            CameraManagement.ActualVehicle[0].GetComponent<Rigidbody>().velocity = new Vector3(0, CameraManagement.ActualVehicle[0].GetComponent<Rigidbody>().velocity.y, 0);
            CameraManagement.ActualVehicle[0].GetComponent<Rigidbody>().ResetInertiaTensor();

            if (Oponents.Length > 0)
            {
                for (int i = 0; i < Oponents.Length; i++)
                {
                    Oponents[i].transform.position = new Vector3(Oponents[i].GetComponent<Bot>().StartPosition.x, Oponents[i].transform.position.y, Oponents[i].GetComponent<Bot>().StartPosition.z);
                }
            }

            RaceIcon.SetActive(false);
        }
        // Checked every frame. FinishRace and CancelRace reset Countdown to TotalCountdown, which
        // stops this from switching the race back on as long as TotalCountdown is at least 0.5.
        if (Countdown < 0.5)
        {
            Active = true;
            CountingDown = false;
            CountdownText.gameObject.SetActive(false);
        }
        // Keeps the race icon turned toward the main camera.
        RaceIcon.transform.LookAt(Camera.main.transform);
    }
    /// <summary>
    /// Runs after Update, so markers follow opponents' positions for this frame: pointer 1 unit
    /// above, map icon 50 units above.
    /// </summary>
    void LateUpdate()
    {
        if (Oponents.Length > 0)
        {
            for (int i = 0; i < Oponents.Length; i++)
            {
                OponentPointers[i].transform.position = Oponents[i].transform.position + new Vector3(0, 1, 0);
                OponentIcons[i].transform.position = Oponents[i].transform.position + new Vector3(0, 50, 0);
                OponentPointers[i].transform.LookAt(Camera.main.transform);
            }
        }
    }

    public void UpdateCheckpointPointers()
    {
        // The pointer sits 1.5 above the current checkpoint and aims at the next; on the last
        // checkpoint it is hidden instead.
        NextCheckpointPointer.transform.position = new Vector3(Checkpoints[CurrentCheckpoint].transform.position.x,Checkpoints[CurrentCheckpoint].transform.position.y + 1.5f,Checkpoints[CurrentCheckpoint].transform.position.z);
        if (CurrentCheckpoint < Checkpoints.Length - 1)
            NextCheckpointPointer.transform.LookAt(Checkpoints[CurrentCheckpoint + 1].transform);
        else
            NextCheckpointPointer.SetActive(false);
    }

    /// <summary>
    /// Hides the current checkpoint, advances, plays the sound and adds the bonus, e.g. RaceTime
    /// 4.2 with a bonus of 3 becomes 7.2.
    /// </summary>
    public void NextCheckpoint()
    {
        Checkpoints[CurrentCheckpoint].SetActive(false);
        if (CurrentCheckpoint == Checkpoints.Length)
            FinishRace();
        else
        {
            CurrentCheckpoint += 1;
            Checkpoints[CurrentCheckpoint].SetActive(true);
        }
        GetComponent<AudioSource>().Play();
        RaceTime += CheckpointTimeBonus;
        StartCoroutine(ShowTimeBonus());
    }

    /// <summary>
    /// Yields once so the hiding happens on a later frame rather than inside the caller; RaceTime
    /// is zeroed too.
    /// </summary>
    IEnumerator DeactivateClock()
    {
        yield return new WaitForSeconds(0);
        Clock.SetActive(false);
        WarningScreen.SetActive(false);
        RaceTime = 0;
    }

    /// <summary>
    /// Shows "+" and the bonus, e.g. "+3", with its animation for one second.
    /// </summary>
    IEnumerator ShowTimeBonus()
    {
        TimeBonusText.gameObject.SetActive(true);
        TimeBonusText.gameObject.GetComponent<Animation>().Play();
        TimeBonusText.text = "+" + CheckpointTimeBonus;
        yield return new WaitForSeconds(1);
        TimeBonusText.gameObject.SetActive(false);
    }
}
