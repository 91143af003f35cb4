/*
 * Lets the player pick up, run and end checkpoint races from a vehicle, working alongside the
 * CameraManagement component on the same object. Standing in a Race object's trigger shows an
 * enter prompt, and pressing the key stores that race as RaceList[0], opens RaceMenu and freezes
 * the camera and vehicle until AcceptRace or DeclineRace is called. While a race is held, entering
 * its current checkpoint advances it or, at the last one, finishes it, and CheckpointPointer sits
 * on this object aimed at that checkpoint. CancelRace, DoneRace and DeclineRace empty the list,
 * which reopens race pickup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RaceManagement : MonoBehaviour
{
    public GameObject CheckpointPointer;
    /// <summary>
    /// Holds at most one race here, since a race is added only while the list is empty; index 0 is
    /// always the current race.
    /// </summary>
    public List<Race> RaceList = new List<Race>();
    public Button RaceButton;
    public GameObject[] VehiclesPhotos;
    public GameObject RaceMenu, Interaction;
    public Text InteractionText;
    void Start()
    {
        CheckpointPointer.SetActive(false);
    }

    /// <summary>
    /// Runs after the frame's updates, so the pointer takes this object's final position before
    /// being aimed at the current checkpoint.
    /// </summary>
    void LateUpdate()
    {
        if (RaceList.Count > 0)
        {
            CheckpointPointer.transform.position = transform.position;
            CheckpointPointer.transform.LookAt(RaceList[0].Checkpoints[RaceList[0].CurrentCheckpoint].transform);
        }
    }

    void Update()
    {
        if (RaceList.Count > 0)
        {
            if (RaceList[0].Active == true)
            {
                CheckpointPointer.SetActive(true);
            }
            if (RaceList[0].Active == false)
            {
                CheckpointPointer.SetActive(false);
            }
        }
        // While time is stopped, the race button is usable only if a race is held.
        if (Time.timeScale == 0)
        {
            if (RaceList.Count > 0)
            {
                RaceButton.interactable = true;
            }
            if (RaceList.Count <= 0)
            {
                RaceButton.interactable = false;
            }
        }
    }

    public void CancelRace()
    {
        if (RaceList.Count > 0)
        {
            RaceList[0].CancelRace();
            RaceList.Clear();
            CheckpointPointer.SetActive(false);
        }
    }
    public void RestartRace()
    {
        if (RaceList.Count > 0)
        {
            RaceList[0].RestartRace();
        }
    }
    /// <summary>
    /// Unlike CancelRace, this leaves the pointer as it is; OnTriggerEnter already hides it when
    /// the last checkpoint is reached.
    /// </summary>
    public void DoneRace()
    {
        if (RaceList.Count > 0)
        {
            RaceList[0].DoneRace();
            RaceList.Clear();
        }
    }

    /// <summary>
    /// Called on every physics step while overlapping a trigger; pickup needs a current vehicle and
    /// no held race, and in any other case a Race trigger gets its icon shown again and the prompt
    /// hidden.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (GetComponent<CameraManagement>().ActualVehicle.Count > 0 && RaceList.Count == 0)
        {
            if (other.gameObject.GetComponent<Race>())
            {
                if (!other.gameObject.GetComponent<Race>().Active && !RaceMenu.activeSelf)
                {
                    Interaction.SetActive(true);
                    // The prompt floats one unit above the race object and turns to face the main
                    // camera.
                    Interaction.transform.position = other.gameObject.transform.position + new Vector3(0, 1, 0);
                    Interaction.transform.LookAt(Camera.main.transform);
                    other.gameObject.GetComponent<Race>().RaceIcon.SetActive(false);
                    // Any connected joystick switches the prompt to the controller button label.
                    if (Input.GetJoystickNames().Length > 0)
                    {
                        InteractionText.text = "(X) Enter Race";
                    }
                    else
                    {
                        InteractionText.text = "(E) Enter Race";
                    }
                }
                else
                {
                    Interaction.SetActive(false);
                    other.gameObject.GetComponent<Race>().RaceIcon.SetActive(false);
                }
                // E is accepted whatever the race state, the joystick button only for a race that
                // is not active.
                if (Input.GetKeyDown(KeyCode.E) || (Input.GetKeyDown(KeyCode.JoystickButton2) && !other.gameObject.GetComponent<Race>().Active))
                {
                    if (RaceList.Count == 0)
                    {
                        RaceList.Clear();
                        RaceList.Add(other.gameObject.GetComponent<Race>());
                        RaceMenu.SetActive(true);
                        // Hides every photo, then shows the one at RecommendedVehicle, which must
                        // be a valid index into VehiclesPhotos.
                        for (int i = 0; i < VehiclesPhotos.Length; i++)
                        {
                            VehiclesPhotos[i].SetActive(false);
                        }
                        VehiclesPhotos[RaceList[0].RecommendedVehicle].SetActive(true);
                        GetComponent<CameraManagement>().CanMoveCamera = false;
                        GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(false);

                        // Resetting the inertia tensor and zeroing velocity halts the vehicle
                        // while the menu is open.
                        GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Rigidbody>().ResetInertiaTensor();
                        GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Rigidbody>().velocity = Vector3.zero;
                        // Frees and shows the cursor for the menu, and has UserInterface select
                        // the Start button so the menu opens with it chosen.
                        Cursor.lockState = CursorLockMode.None;
                        Cursor.visible = true;
                        GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("Start"));
                    }

                }
            }
        }
        else
        {
            if (other.gameObject.GetComponent<Race>())
            {
                Interaction.SetActive(false);
                other.gameObject.GetComponent<Race>().RaceIcon.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Expects a held race and a current vehicle at ActualVehicle[0]; it starts the race, restores
    /// camera and vehicle control and closes the menu.
    /// </summary>
    public void AcceptRace()
    {
        RaceList[0].StartRace();
        RaceList[0].RaceIcon.SetActive(false);
        CheckpointPointer.SetActive(true);
        Interaction.SetActive(false);
        if (GetComponent<CameraManagement>().ActualVehicle.Count > 0)
        {
            // Every accepted race begins with fuel set to 100.
            GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().SetFuel(100);
        }
        GetComponent<CameraManagement>().CanMoveCamera = true;
        GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(true);
        RaceMenu.SetActive(false);
    }
    /// <summary>
    /// Drops the selected race without calling into it and hands control back to the camera and
    /// vehicle.
    /// </summary>
    public void DeclineRace()
    {
        RaceList.Clear();
        RaceMenu.SetActive(false);
        GetComponent<CameraManagement>().CanMoveCamera = true;
        GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(true);
    }

    /// <summary>
    /// Only the current checkpoint counts: with 5 checkpoints, touching index 4 finishes the race
    /// and earlier ones advance it. The race then stays in RaceList until DoneRace or CancelRace
    /// clears it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (RaceList.Count > 0)
        {
            if (other.gameObject == RaceList[0].Checkpoints[RaceList[0].CurrentCheckpoint])
            {
                if (RaceList[0].CurrentCheckpoint == RaceList[0].Checkpoints.Length - 1)
                {
                    RaceList[0].FinishRace();
                    CheckpointPointer.SetActive(false);
                }
                else
                {
                    RaceList[0].NextCheckpoint();
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (GetComponent<CameraManagement>().ActualVehicle.Count > 0)
        {
            if (other.gameObject.GetComponent<Race>())
            {
                // Ignores the exit when the object leaving is the current vehicle itself.
                if (other.gameObject != GetComponent<CameraManagement>().ActualVehicle[0])
                {
                    Interaction.SetActive(false);
                    // The icon returns only for races that are not running.
                    if (!other.gameObject.GetComponent<Race>().Active)
                    {
                        other.gameObject.GetComponent<Race>().RaceIcon.SetActive(true);
                    }
                }
            }
        }
    }
}
