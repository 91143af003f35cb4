/*
 * Runs a follow-camera rig and the player's interactions with nearby world objects. OnTriggerStay
 * and OnTriggerExit keep a set of Nearby lists, each holding the latest overlapping object of its
 * kind. Update reads those lists every frame to show prompts and to act on F or E presses,
 * including entering and leaving the vehicle kept in ActualVehicle. LateUpdate then runs
 * ControlCamera while CanMoveCamera is set; it orbits this transform from mouse and stick input,
 * eases back toward the vehicle, the player or a race checkpoint after idle time, and moves the
 * child cameras to the offset of the current mode. FixedUpdate widens the field of view with
 * vehicle speed. CurrentCameraMode indexes both CamerasPositions and FocusPoints, so FocusPoints
 * must be at least as long as CamerasPositions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
public class CameraManagement : MonoBehaviour
{

    //Vars
    public float LookSensivity = 1;
    /// <summary>
    /// Per-second Lerp factor for the automatic realignment. First person in a vehicle uses five
    /// times this value; first person on foot and the race first-person view use twice it.
    /// </summary>
    public float RotationAdjustSpeed = 1;
    /// <summary>
    /// Seconds without look input before the automatic realignment starts; any look input resets
    /// CurrentDelay to this value.
    /// </summary>
    public float RotationAdjustDelay = 2;
    public GameObject Player;
    /// <summary>
    /// Every entry is moved together, and only Cameras[0] is compared with the target offset to
    /// decide whether they still need to move.
    /// </summary>
    public GameObject[] Cameras;
    /// <summary>
    /// Index into CamerasPositions and FocusPoints. V cycles it and wraps, so with three positions
    /// it goes 0, 1, 2, 0.
    /// </summary>
    public int CurrentCameraMode;
    /// <summary>
    /// The mode index handled as first person. While driving, its CamerasPositions slot is
    /// rewritten each frame from the vehicle's FPVCameraPosition.
    /// </summary>
    public int FPVCameraModeID;
    /// <summary>
    /// Per-mode local offsets that the cameras lerp toward in third-person modes.
    /// </summary>
    public Vector3[] CamerasPositions;
    /// <summary>
    /// Per-mode local position that the driven vehicle's FocusPoint is eased toward; the
    /// third-person camera looks at that point.
    /// </summary>
    public Vector3[] FocusPoints;
    /// <summary>
    /// Per-second Lerp factor. A value of 5 at 60 frames per second closes about 8% of the
    /// remaining gap each frame (5/60 ≈ 0.083).
    /// </summary>
    public float CameraPositionChangeSpeed;
    public GameObject Character;
    public GameObject Hand0;
    public GameObject Hand1;
    /// <summary>
    /// Empty while on foot and one entry while driving; every path that sets it clears it before
    /// adding.
    /// </summary>
    public List<GameObject> ActualVehicle;
    /// <summary>
    /// Each Nearby list is refilled by OnTriggerStay with Clear then Add, so it holds at most the
    /// most recently reported object.
    /// </summary>
    public List<GameObject> NearbyVehicle = new List<GameObject>();
    public List<GameObject> NearbyDoor = new List<GameObject>();
    public List<GameObject> NearbyComputer = new List<GameObject>();
    public List<GameObject> NearbyMinigameMachine = new List<GameObject>();
    public List<GameObject> NearbySodaMachine = new List<GameObject>();
    public List<GameObject> NearbyCustomShop = new List<GameObject>();
    public List<GameObject> NearbyCloset = new List<GameObject>();
    /// <summary>
    /// x scales yaw from "Mouse X" and y scales pitch from "Mouse Y", in degrees per second per
    /// axis unit.
    /// </summary>
    public Vector2 MouseSensivity;
    public Vector2 JoystickSensivity;
    public Slider FuelSlider;
    /// <summary>
    /// FixedUpdate blends from MinimumFOV to MaximumFOV by speed times FOVSensivity. With the
    /// defaults, a speed of 300 gives t = 0.3 and a FOV of 45 + 0.3 × 30 = 54. Mathf.Lerp clamps t,
    /// so any speed of 1000 or more gives 75.
    /// </summary>
    public float MinimumFOV = 45;
    public float MaximumFOV = 75;
    public float FOVSensivity = 0.001f;
    /// <summary>
    /// Gates ControlCamera and the per-frame cursor lock. Opening the shop or closet clears it, and
    /// BackToGarage sets it again.
    /// </summary>
    public bool CanMoveCamera = true;
    public bool AutoAdjustCamera = true;
    /// <summary>
    /// Idle countdown toward the automatic realignment; it can go below zero and stays there until
    /// look input resets it.
    /// </summary>
    float CurrentDelay;
    public Transform MiniMapCamera;
    public GameObject Interaction;
    public Text InteractionText;
    public Text OnScreenInteraction;
    public Transform BreakableObjectReseter;
    public List<Elevator> NearbyElevator;
    public List<GameObject> NearbyFerry;
    /// <summary>
    /// World height below which the rig counts as under water. The rig follows the driven vehicle's
    /// origin, so this compares the vehicle's height.
    /// </summary>
    public float DrownLevel = 0.5f;
    public GameObject UnderWaterColor;
    public GameObject UserInterface;
    /// <summary>
    /// The two depth-of-field models are swapped into the settings menu's post-processing profile
    /// to switch the underwater blur.
    /// </summary>
    public DepthOfFieldModel DepthOfFieldOFF;
    public DepthOfFieldModel DepthOfFieldON;
    /// <summary>
    /// Rest positions of the hands, captured in Start, are written back on every vehicle exit path
    /// because LateUpdate moves the hands to the vehicle anchors while driving.
    /// </summary>
    Vector3 Hand0StartPos;
    Vector3 Hand1StartPos;
    public GameObject FuelUI;
    /// <summary>
    /// Rotated from z = 180 at empty fuel to z = 0 at full, and tinted between the two fuel
    /// colours.
    /// </summary>
    public Transform fuelPointer;
    public Text AirTimeText;
    public Color fuelEmptyColor;
    public Color fuelFullColor;
  
    // Use this for initialization
    void Start()
    {
        // The cursor starts locked and hidden for mouse look; Update locks it again each frame
        // while the game runs and the camera is movable.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // A vehicle already assigned in the inspector is activated at start, so play can begin in
        // the driver's seat.
        if (ActualVehicle.Count > 0)
        {
            ActualVehicle[0].GetComponent<Vehicle>().Activate();
        }
        Interaction.SetActive(false);
        // Starts with the underwater blur off; Update swaps the model every frame from the
        // camera's height.
        UserInterface.GetComponent<SettingsMenu>().PostProcessingBehaviour.profile.depthOfField = DepthOfFieldOFF;
        // Captured before any LateUpdate has moved the hands onto vehicle anchors.
        Hand0StartPos = Hand0.transform.localPosition;
        Hand1StartPos = Hand1.transform.localPosition;
        Camera.main.fieldOfView = MinimumFOV;
        FuelUI.SetActive(false);
        

  

    }

    // Update is called once per frame
    void Update()
    {

        // The air-time label shows only for a car with AirTime of at least 1, at one decimal, so
        // 2.34 reads "Air Time! 2.3". Any other vehicle hides it.
        if (ActualVehicle.Count > 0)
        {

            if (ActualVehicle[0].GetComponent<Vehicle>().IsACar)
            {

                if (ActualVehicle[0].GetComponent<Car>().AirTime >= 1)
                {

                    AirTimeText.gameObject.SetActive(true);

                    AirTimeText.text = "Air Time! " + ActualVehicle[0].GetComponent<Car>().AirTime.ToString("F1");


                }
                else
                {

                    AirTimeText.gameObject.SetActive(false);

                }


            }
            else
            {

                AirTimeText.gameObject.SetActive(false);

            }



            
        }

        // The reseter follows the rig's position each frame.
        BreakableObjectReseter.position = transform.position;

        // The minimap camera sits 250 units above the rig and copies only the main camera's yaw,
        // so the map turns with the view heading.
        MiniMapCamera.position = transform.position + new Vector3(0, 250, 0);
        MiniMapCamera.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);

        // The rig sits at the vehicle's origin while driving, or 0.3 above the player's origin on
        // foot; that is the same point the on-foot third-person camera looks at.
        if (ActualVehicle.Count > 0)
        {

            transform.position = ActualVehicle[0].transform.position;

        }
        else
        {
            transform.position = Player.transform.position + new Vector3(0, 0.3f, 0);
        }

        if (ActualVehicle.Count > 0)
        {

            // Fuel is mapped to a 0–1 fraction by dividing by 100. The type checks run in order
            // car, helicopter, plane, so the last matching flag wins. With none set, the fraction
            // stays 0 and the gauge reads empty.
            float FuelAmount = 0;

            if (ActualVehicle[0].GetComponent<Vehicle>().IsACar)
            {

                FuelAmount = ActualVehicle[0].GetComponent<Car>().Fuel / 100;

            }

            if (ActualVehicle[0].GetComponent<Vehicle>().IsAHelicopter)
            {

                FuelAmount = ActualVehicle[0].GetComponent<Helicopter>().Fuel / 100;

            }
            if (ActualVehicle[0].GetComponent<Vehicle>().IsAPlane)
            {

                FuelAmount = ActualVehicle[0].GetComponent<Plane>().Fuel / 100;

            }

            // Vector3.Lerp clamps its fraction. A fraction of 0.25 gives a pointer z of 135, with
            // the colour a quarter of the way from empty to full.
            fuelPointer.localEulerAngles = Vector3.Lerp(new Vector3(0, 0, 180), new Vector3(0, 0, 0), FuelAmount);
            fuelPointer.GetComponent<Image>().color = Color.Lerp(fuelEmptyColor, fuelFullColor, FuelAmount);

        }

        // Mode cycling is ignored while CanMoveCamera is false, so the view cannot change while a
        // shop or closet is open.
        if ((Input.GetKeyDown(KeyCode.V))||(Input.GetKeyDown(KeyCode.JoystickButton5)))
        {
            if (CanMoveCamera)
            {
                if (CurrentCameraMode < CamerasPositions.Length - 1)
                {
                    CurrentCameraMode++;
                }
                else
                {
                    CurrentCameraMode = 0;
                }

                // Face items are hidden in first person and shown otherwise, then the clothes are
                // rebuilt so the change takes effect.
                if (CurrentCameraMode == FPVCameraModeID)
                {
                    Player.GetComponent<CharacterManager>().ShowFaceStuff = false;
                    Player.GetComponent<CharacterManager>().UpdateClothes();
                }
                else
                {
                    Player.GetComponent<CharacterManager>().ShowFaceStuff = true;
                    Player.GetComponent<CharacterManager>().UpdateClothes();
                }
            }
        }

        if (ActualVehicle.Count > 0)
        {
            // The focus point eases toward the mode's target rather than snapping, so a mode
            // change pans the third-person view smoothly.
            if (ActualVehicle[0].GetComponent<Vehicle>().FocusPoint.localPosition != FocusPoints[CurrentCameraMode])
            {
                ActualVehicle[0].GetComponent<Vehicle>().FocusPoint.localPosition = Vector3.Lerp(ActualVehicle[0].GetComponent<Vehicle>().FocusPoint.localPosition, FocusPoints[CurrentCameraMode], CameraPositionChangeSpeed * Time.deltaTime);

            }

            // Keeps the first-person slot in step with the current vehicle's seat camera, in that
            // camera's local coordinates.
            CamerasPositions[FPVCameraModeID] = ActualVehicle[0].GetComponent<Vehicle>().FPVCameraPosition.localPosition;
        }

        // Any menu that frees the cursor must also stop time or clear CanMoveCamera; otherwise
        // this relocks the cursor on the next frame.
        if ((Time.timeScale > 0)&&(CanMoveCamera))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        // The vehicle prompt is held back while a computer is near or the game is paused; in those
        // cases an F press goes to the exit branch below instead.
        if ((NearbyVehicle.Count > 0) && (NearbyComputer.Count == 0) && (Time.timeScale != 0))
        {
       
            Interaction.SetActive(true);
            Interaction.transform.position = NearbyVehicle[0].transform.position + NearbyVehicle[0].GetComponent<Vehicle>().InteractionOffset;
            Interaction.transform.LookAt(Camera.main.transform);
            // Any entry in the joystick name list switches the prompt labels to controller
            // buttons.
            if (Input.GetJoystickNames().Length > 0)
            {
                InteractionText.text = "(Y)";
            }
            else
            {
                InteractionText.text = "(F)";
            }
            // Entering a vehicle deactivates the old one first. NearbyVehicle is emptied so the
            // prompt does not reappear for the vehicle now being driven, and the player's capsule
            // collider stays off until one of the exit paths turns it back on.
            if ((Input.GetKeyDown(KeyCode.F)) || (Input.GetKeyDown(KeyCode.JoystickButton3)))
            {
                if (ActualVehicle.Count > 0)
                {
                    ActualVehicle[0].GetComponent<Vehicle>().Deactivate();
                }
                ActualVehicle.Clear();
                ActualVehicle.Add(NearbyVehicle[0]);
                ActualVehicle[0].GetComponent<Vehicle>().Activate();
                // This stores a world position in a slot that elsewhere holds a local position;
                // the next Update replaces it with the local offset.
                CamerasPositions[FPVCameraModeID] = ActualVehicle[0].GetComponent<Vehicle>().FPVCameraPosition.position;
                Interaction.SetActive(false);
                NearbyVehicle.Clear();
                Player.GetComponent<Player>().Sit(true);
                Player.GetComponent<CapsuleCollider>().enabled = false;
                FuelUI.SetActive(true);
                Player.GetComponent<CharacterManager>().UpdateClothes();

            }

        }
        else
        {
            // F outside the vehicle prompt means leaving the vehicle. It also runs on foot, where
            // it only resets the seated state, hands, collider and UI.
            if ((Input.GetKeyDown(KeyCode.F))||(Input.GetKeyDown(KeyCode.JoystickButton3)))
            {

                // Leaving is blocked during a race and while any of the named menus or screens
                // exists. GameObject.Find returns only active objects, so a hidden menu does not
                // block it.
                if ((GetComponent<RaceManagement>().RaceList.Count == 0)&&(!GameObject.Find("CustomShopMenu"))&&(!GameObject.Find("DrownScreen"))&&(!GameObject.Find("RaceComplete"))&& (!GameObject.Find("RaceFailed"))&&(!GameObject.Find("PauseMenu"))&&(!GameObject.Find("MainMenu")) && (!GameObject.Find("SettingsMenu")) && (!GameObject.Find("CheatsMenu"))&&(!GameObject.Find("ControlsMenu"))&&(!GameObject.Find("PCUI")))
                {

                    // The player is placed at the vehicle's EnterPosition with its velocity
                    // zeroed, so it does not carry motion over from the vehicle.
                    if (ActualVehicle.Count > 0)
                    {
                        ActualVehicle[0].GetComponent<Vehicle>().Deactivate();
                        Player.transform.position = ActualVehicle[0].GetComponent<Vehicle>().EnterPosition.position;
                        Player.transform.rotation = ActualVehicle[0].GetComponent<Vehicle>().EnterPosition.rotation;
                        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        Player.GetComponent<Rigidbody>().ResetInertiaTensor();
                    }
                    ActualVehicle.Clear();
                    // Pitch and roll inherited from the seat are removed and only the yaw is kept,
                    // so the character stands upright.
                    Player.transform.eulerAngles = new Vector3(0, Player.transform.eulerAngles.y, 0);
                    Player.GetComponent<Player>().Sit(false);
                    Hand0.transform.localPosition = Hand0StartPos;
                    Hand1.transform.localPosition = Hand1StartPos;
                    Player.GetComponent<CapsuleCollider>().enabled = true;
                    FuelUI.SetActive(false);
                    // FOV goes back to the minimum because FixedUpdate changes it only while a
                    // vehicle is driven.
                    Camera.main.fieldOfView = MinimumFOV;
                    Player.GetComponent<CharacterManager>().CanUseHat = true;
                    Player.GetComponent<CharacterManager>().UpdateClothes();
                    AirTimeText.gameObject.SetActive(false);

                }
              
            }
        }

        // Boats are exempt from drowning. Any other vehicle below DrownLevel either fails the race
        // and freezes, or, outside a race, ejects the player in the same way as the F exit.
        if (ActualVehicle.Count > 0)
        {
            if (!ActualVehicle[0].GetComponent<Vehicle>().IsABoat) { 

            if (transform.position.y < DrownLevel)
                {

                    // The RaceFailed check can be true with an empty RaceList, so only a listed race
                    // is failed here.
                    if ((GetComponent<RaceManagement>().RaceList.Count > 0)||(GameObject.Find("RaceFailed")))
                    {

                        if (GetComponent<RaceManagement>().RaceList.Count > 0)
                        {
                            GetComponent<RaceManagement>().RaceList[0].RaceTime = -1;
                        }
                        ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(false);


                    }
                    else
                    {


                        if (ActualVehicle.Count > 0)
                        {
                            ActualVehicle[0].GetComponent<Vehicle>().Deactivate();
                            Player.transform.position = ActualVehicle[0].GetComponent<Vehicle>().EnterPosition.position;
                            Player.transform.rotation = ActualVehicle[0].GetComponent<Vehicle>().EnterPosition.rotation;
                            Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                            Player.GetComponent<Rigidbody>().ResetInertiaTensor();
                        }
                        ActualVehicle.Clear();
                        Player.transform.eulerAngles = new Vector3(0, Player.transform.eulerAngles.y, 0);
                        Player.GetComponent<Player>().Sit(false);
                        Hand0.transform.localPosition = Hand0StartPos;
                        Hand1.transform.localPosition = Hand1StartPos;
                        Player.GetComponent<CapsuleCollider>().enabled = true;
                        FuelUI.SetActive(false);
                        Camera.main.fieldOfView = MinimumFOV;
                        Player.GetComponent<CharacterManager>().CanUseHat = true;
                        Player.GetComponent<CharacterManager>().UpdateClothes();


                    }



                }

            }



        }

        // The underwater tint and depth of field switch on once the main camera is within 0.1 of
        // DrownLevel, so the effect starts slightly before the drown check above triggers.
        if(Camera.main.transform.position.y< DrownLevel + 0.1f)
        {

            // The underwater tint and the depth-of-field swap are driven by the main camera's own
            // height, so they also apply on foot and in first person.
            UnderWaterColor.SetActive(true);
            UserInterface.GetComponent<SettingsMenu>().PostProcessingBehaviour.profile.depthOfField = DepthOfFieldON;

        }
        else
        {


            UnderWaterColor.SetActive(false);
            UserInterface.GetComponent<SettingsMenu>().PostProcessingBehaviour.profile.depthOfField = DepthOfFieldOFF;

        }
        // The elevator, door, minigame and soda blocks share OnScreenInteraction and run in this
        // order, so when several objects are near, the later block's text is the one shown.
        if (NearbyElevator.Count > 0)
        {

            OnScreenInteraction.gameObject.SetActive(true);
            if (Input.GetJoystickNames().Length > 0)
            {
                OnScreenInteraction.text = "(X) Use Elevator";
            }
            else
            {
                OnScreenInteraction.text = "(E) Use Elevator";
            }
            if ((Input.GetKeyDown(KeyCode.E))||(Input.GetKeyDown(KeyCode.JoystickButton2)))
            {

                NearbyElevator[0].SwitchPosition();

            }


        }
        // The door prompt works both on foot and in a vehicle, since nothing here checks
        // ActualVehicle.
        if (NearbyDoor.Count > 0)
        {

            OnScreenInteraction.gameObject.SetActive(true);
            if (Input.GetJoystickNames().Length > 0)
            {
                OnScreenInteraction.text = "(X) Use Door";
            }
            else
            {
                OnScreenInteraction.text = "(E) Use Door";
            }
            if ((Input.GetKeyDown(KeyCode.E))||(Input.GetKeyDown(KeyCode.JoystickButton2)))
            {

                NearbyDoor[0].GetComponent<Door>().SwitchState();

            }


        }
        if ((NearbyComputer.Count > 0))
        {



            // Computers respond only on foot. The prompt is hidden while the computer is already
            // active, but E still calls Activate.
            if (ActualVehicle.Count == 0)
            {


                if (!NearbyComputer[0].GetComponent<Computer>().Active)
                {

                    Interaction.gameObject.SetActive(true);

                }
                else
                {
                    Interaction.gameObject.SetActive(false);
                }
                
                if (Input.GetJoystickNames().Length > 0)
                {
                    InteractionText.text = "(X)";
                }
                else
                {
                    InteractionText.text = "(E)";
                }
                Interaction.transform.position = NearbyComputer[0].transform.position + new Vector3(0, 0.15f, 0);
                Interaction.transform.LookAt(Camera.main.transform);
                if ((Input.GetKeyDown(KeyCode.E))||(Input.GetKeyDown(KeyCode.JoystickButton2)))
                {

                    NearbyComputer[0].GetComponent<Computer>().Activate();
                    // The animator parameters are cleared so the character stops jumping, sitting
                    // or walking when the computer takes over.
                    Player.GetComponent<Animator>().SetBool("Jump", false);
                    Player.GetComponent<Animator>().SetBool("Sit", false);
                    Player.GetComponent<Animator>().SetFloat("Walk", 0);


                }
            }



        }
        if(NearbyFerry.Count > 0)
        {

            // The ferry prompt gives way to a nearby door or computer. While it is shown, hiding
            // it during a trip stops the prompt from showing again mid-crossing.
            if ((NearbyDoor.Count == 0)&&(NearbyComputer.Count == 0))
            {
                if (!NearbyFerry[0].GetComponent<Ferry>().Moving)
                {

                    Interaction.gameObject.SetActive(true);

                }
                else
                {
                    Interaction.gameObject.SetActive(false);
                }

                if (Input.GetJoystickNames().Length > 0)
                {
                    InteractionText.text = "(X) Use Ferry ($500)";
                }
                else
                {
                    InteractionText.text = "(E) Use Ferry ($500)";
                }
                Interaction.transform.position = NearbyFerry[0].transform.position + new Vector3(0, 1, 0);
                Interaction.transform.LookAt(Camera.main.transform);
                if ((Input.GetKeyDown(KeyCode.E))||(Input.GetKeyDown(KeyCode.JoystickButton2)))
                {

                    NearbyFerry[0].GetComponent<Ferry>().SwitchTarget();
                   


                }

                // The Player's Ferry list is set to this ferry every frame while the prompt is
                // shown; OnTriggerExit empties both lists.
                Player.GetComponent<Player>().Ferry.Clear();
                Player.GetComponent<Player>().Ferry.Add(NearbyFerry[0]);


            }

       


        }
        // Minigames need the player on foot and time running. The prompt also needs the
        // "PurchasedFirstVehicle" key set to 1, and PlayerPrefs.GetInt returns 0 for a missing
        // key. The E press is not gated by that key.
        if((NearbyMinigameMachine.Count > 0)&&(ActualVehicle.Count == 0)&&(Time.timeScale != 0))
        {



            if(NearbyMinigameMachine[0].GetComponent<Minigame>().Active)
            {


                OnScreenInteraction.gameObject.SetActive(false);

            }
            else
            {

                if (PlayerPrefs.GetInt("PurchasedFirstVehicle") == 1)
                {
                    OnScreenInteraction.gameObject.SetActive(true);
                }
                
            }

            if(Input.GetJoystickNames().Length > 0)
            {
                OnScreenInteraction.text = "(X) Play Minigame";
            }
            else
            {
                OnScreenInteraction.text = "(E) Play Minigame";
            }
            if(!NearbyMinigameMachine[0].GetComponent<Minigame>().Active)
            {

                if ((Input.GetKeyDown(KeyCode.E))||(Input.GetKeyDown(KeyCode.JoystickButton2)))
                {

                    NearbyMinigameMachine[0].GetComponent<Minigame>().Activate();
                    Player.GetComponent<Animator>().SetBool("Jump", false);
                    Player.GetComponent<Animator>().SetBool("Sit", false);
                    Player.GetComponent<Animator>().SetFloat("Walk", 0);
                    // Velocity is zeroed along with the animator reset so the player does not keep
                    // sliding while the minigame runs.
                    Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Player.GetComponent<Rigidbody>().ResetInertiaTensor();

                }


            }




        }
        // The custom shop and the closet are recorded by OnTriggerStay with their prompts; E is
        // read here, once a frame, so a frame with no physics step or with several does not miss
        // the press or take it twice. Opening either freezes camera control until something sets
        // CanMoveCamera back.
        if ((NearbyCustomShop.Count > 0) && (!GameObject.Find("OutOfFuel")) && (ActualVehicle.Count > 0) && (Time.timeScale != 0))
        {
            if ((Input.GetKeyDown(KeyCode.E)) || (Input.GetKeyDown(KeyCode.JoystickButton2)))
            {
                NearbyCustomShop[0].GetComponent<CustomShop>().Activate();
                CanMoveCamera = false;
            }
        }
        // The closet needs the player on foot and no minigame machine near, matching the condition
        // OnTriggerStay uses to record it.
        if ((NearbyCloset.Count > 0) && (NearbyMinigameMachine.Count == 0) && (ActualVehicle.Count == 0) && (Time.timeScale != 0))
        {
            if ((Input.GetKeyDown(KeyCode.E)) || (Input.GetKeyDown(KeyCode.JoystickButton2)))
            {
                NearbyCloset[0].GetComponent<Closet>().Activate();
                CanMoveCamera = false;
            }
        }
        // Soda uses GetKey, which is true on every held frame, so each frame buys one soda for $1.
        // Holding E for 30 frames with $10 buys 10, because the Cash > 0 check stops it once cash
        // reaches 0.
        if ((NearbySodaMachine.Count > 0) && (PlayerPrefs.GetInt("PurchasedFirstVehicle") == 1) && (UserInterface.GetComponent<UserInterface>().Cash > 0))
        {

            OnScreenInteraction.gameObject.SetActive(true);
            if (Input.GetJoystickNames().Length > 0)
            {
                OnScreenInteraction.text = "(X) Buy Soda ($1)";
            }
            else
            {
                OnScreenInteraction.text = "(E) Buy Soda ($1)";
            }
            if ((Input.GetKey(KeyCode.E)) || (Input.GetKey(KeyCode.JoystickButton2)))
            {

                NearbySodaMachine[0].GetComponent<SodaMachine>().Shoot();
                UserInterface.GetComponent<UserInterface>().RemoveCash(1);

            }

        }





    }
    /// <summary>
    /// Runs after every Update, so the camera and the seated character follow the vehicle's
    /// position for this frame.
    /// </summary>
    private void LateUpdate()
    {

        if (CanMoveCamera)
        {

            ControlCamera();

        }

        // The character and both hands are pinned to the vehicle's seat and hand anchors every
        // frame while driving.
        if (ActualVehicle.Count > 0)
        {
            Character.transform.position = ActualVehicle[0].GetComponent<Vehicle>().CharacterPosition.position;
            Character.transform.rotation = ActualVehicle[0].GetComponent<Vehicle>().CharacterPosition.rotation;
            Hand0.transform.position = ActualVehicle[0].GetComponent<Vehicle>().Hand0Position.position;
            Hand0.transform.rotation = ActualVehicle[0].GetComponent<Vehicle>().Hand0Position.rotation;
            Hand1.transform.position = ActualVehicle[0].GetComponent<Vehicle>().Hand1Position.position;
            Hand1.transform.rotation = ActualVehicle[0].GetComponent<Vehicle>().Hand1Position.rotation;

        }
       

    }

    /// <summary>
    /// Driving FOV grows with the vehicle's Rigidbody speed. Helicopters and boats always get
    /// MaximumFOV. On foot, ControlCamera sets the FOV instead.
    /// </summary>
    private void FixedUpdate()
    {

        if (ActualVehicle.Count > 0)
        {

            if ((!ActualVehicle[0].GetComponent<Vehicle>().IsAHelicopter)&& (!ActualVehicle[0].GetComponent<Vehicle>().IsABoat))
            {

                Camera.main.fieldOfView = Mathf.Lerp(MinimumFOV, MaximumFOV, ActualVehicle[0].GetComponent<Rigidbody>().velocity.magnitude * FOVSensivity);

            }
            else
            {

                Camera.main.fieldOfView = MaximumFOV;

            }

        }

    }

    /// <summary>
    /// Called only from LateUpdate while CanMoveCamera is true. It updates the idle timer, realigns
    /// when due, aims and places the cameras, and then applies this frame's look input.
    /// </summary>
    void ControlCamera()
    {

        if (ActualVehicle.Count > 0)
        {
            // The plane's idle check ignores the right stick, in line with the look code below,
            // where the stick does not orbit in a plane.
            if (ActualVehicle[0].GetComponent<Vehicle>().IsAPlane)
            {
                // In a plane the right stick is left out of the idle check, matching the look
                // input below, where stick input does not orbit the camera in a plane.
                if ((Input.GetAxis("Mouse X") == 0)&&(Input.GetAxis("Mouse Y") == 0))
                {

                    CurrentDelay -= Time.deltaTime;

                }
                else
                {

                    CurrentDelay = RotationAdjustDelay;

                }
            }
        
            else
            { 

                if ((Input.GetAxis("Mouse X") == 0)&&(Input.GetAxis("Mouse Y") == 0)&&(Input.GetAxis("RightAnalogX") == 0) && (Input.GetAxis("RightAnalogY") == 0))
            {

                CurrentDelay -= Time.deltaTime;

            }
            else
            {

                CurrentDelay = RotationAdjustDelay;

            }

            }


        }
        else
        {
            if ((Input.GetAxis("Mouse X") == 0) && (Input.GetAxis("Mouse Y") == 0) && (Input.GetAxis("RightAnalogX") == 0) && (Input.GetAxis("RightAnalogY") == 0))
            {

                CurrentDelay -= Time.deltaTime;

            }
            else
            {

                CurrentDelay = RotationAdjustDelay;

            }
        }

        // Realignment runs once the idle countdown has expired. In first person inside a vehicle
        // it runs every frame, so the seat view keeps pulling toward the vehicle's heading. Both
        // cases need AutoAdjustCamera.
        if (((CurrentDelay <= 0)&&(AutoAdjustCamera))||((CurrentCameraMode == FPVCameraModeID)&&(ActualVehicle.Count > 0)&&(AutoAdjustCamera)))
        {

            // Third person realigns the rig itself: toward the vehicle or player rotation, or
            // toward the race's CheckpointPointer while a race is listed. With a factor of 1 at 60
            // frames per second, each frame closes about 1.7% of the angle.
            if(CurrentCameraMode != FPVCameraModeID)
            {

                if (GetComponent<RaceManagement>().RaceList.Count == 0)
                {
                    if(ActualVehicle.Count > 0)
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation, ActualVehicle[0].transform.rotation, RotationAdjustSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation, Player.transform.rotation, RotationAdjustSpeed * Time.deltaTime);
                    }

                }
                else
                {

                    transform.rotation = Quaternion.Lerp(transform.rotation, GetComponent<RaceManagement>().CheckpointPointer.transform.rotation, RotationAdjustSpeed * Time.deltaTime);

                }



            }
            else
            {


                // First person realigns the main camera instead of the rig, at a faster rate: five
                // times in a vehicle and twice on foot.
                if (GetComponent<RaceManagement>().RaceList.Count == 0)
                {
                    if (ActualVehicle.Count > 0)
                    {

                        Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.gameObject.transform.rotation, ActualVehicle[0].GetComponent<Vehicle>().FPVCameraPosition.transform.rotation, RotationAdjustSpeed * 5 * Time.deltaTime);

                    }
                    else
                    {

                        Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, Player.GetComponent<Player>().FPVCameraPosition.transform.rotation, RotationAdjustSpeed * 2 * Time.deltaTime);

                    }

                  
                }
                else
                {

      

                    // During a race the first-person target sits 35% of the way from the seat
                    // camera's rotation toward the checkpoint pointer, so the view leans toward
                    // the next checkpoint without leaving the road.
                    Quaternion YRotation = Quaternion.Lerp(ActualVehicle[0].GetComponent<Vehicle>().FPVCameraPosition.transform.rotation, GetComponent<RaceManagement>().CheckpointPointer.transform.rotation, 0.35f);

                    Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, YRotation, RotationAdjustSpeed * 2 * Time.deltaTime);

                }


            }
        


        }


        
        // In third person the main camera is aimed every frame, at the vehicle's FocusPoint or at
        // 0.3 above the player, matching the point the rig follows on foot.
        if (CurrentCameraMode != FPVCameraModeID)
        {

            if(ActualVehicle.Count > 0)
            {

                Camera.main.gameObject.transform.LookAt(ActualVehicle[0].GetComponent<Vehicle>().FocusPoint);

            }
            else
            {

                Camera.main.gameObject.transform.LookAt(Player.transform.position + new Vector3(0, 0.3f, 0));

            }

           
            
        }
        // Third-person modes ease each camera's local position toward the mode offset. First
        // person snaps each camera's world position onto the seat or player camera anchor, so
        // there is no lag in that view.
        if (Cameras[0].transform.position != CamerasPositions[CurrentCameraMode])
        {
            if (CurrentCameraMode != FPVCameraModeID)
            {

                for (int i = 0; i < Cameras.Length; i++)
                {

                    Cameras[i].transform.localPosition = Vector3.Lerp(Cameras[i].transform.localPosition, CamerasPositions[CurrentCameraMode], CameraPositionChangeSpeed * Time.deltaTime);


                }
            }
            else
            {
                for (int i = 0; i < Cameras.Length; i++)
                {

                    if(ActualVehicle.Count > 0)
                    {

                        Cameras[i].transform.position = ActualVehicle[0].GetComponent<Vehicle>().FPVCameraPosition.position;

                    }
                    else
                    {

                        Cameras[i].transform.position = Player.GetComponent<Player>().FPVCameraPosition.position;

                    }
       

                }
            }


        }


        if (ActualVehicle.Count > 0)
        {

            if (CurrentCameraMode != FPVCameraModeID)
            {
                // Pitch comes from vertical input and yaw from horizontal input. Roll is forced to
                // 0 so the orbit stays level. Mouse and stick are applied as two separate writes,
                // and the stick is skipped in a plane.
                transform.eulerAngles = new Vector3(transform.eulerAngles.x + (Input.GetAxis("Mouse Y") * MouseSensivity.y * LookSensivity * Time.deltaTime), transform.eulerAngles.y + (Input.GetAxis("Mouse X") * MouseSensivity.x * LookSensivity * Time.deltaTime), 0);

                if (!ActualVehicle[0].GetComponent<Vehicle>().IsAPlane)
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x + (Input.GetAxis("RightAnalogY") * JoystickSensivity.y * LookSensivity * Time.deltaTime), transform.eulerAngles.y + (Input.GetAxis("RightAnalogX") * JoystickSensivity.x * LookSensivity * Time.deltaTime), 0);

                }
            }
            else
            {


                // In first person the rig's rotation is overwritten, so look input turns only the
                // main camera.
                transform.rotation = new Quaternion(0, 0, 0, 0);

                if (ActualVehicle[0].GetComponent<Vehicle>().IsAPlane)
                {
                    // In a plane the camera keeps its current roll (z), so the view can bank with
                    // the aircraft; other vehicles zero it below.
                    Camera.main.gameObject.transform.eulerAngles = new Vector3(Camera.main.gameObject.transform.eulerAngles.x + ((Input.GetAxis("Mouse Y") * MouseSensivity.y * Time.deltaTime)), Camera.main.gameObject.transform.eulerAngles.y + (Input.GetAxis("Mouse X") * MouseSensivity.x * Time.deltaTime), Camera.main.gameObject.transform.eulerAngles.z);
                }
                else
                {

                    Camera.main.gameObject.transform.eulerAngles = new Vector3(Camera.main.gameObject.transform.eulerAngles.x + ((Input.GetAxis("Mouse Y") * MouseSensivity.y * Time.deltaTime)), Camera.main.gameObject.transform.eulerAngles.y + (Input.GetAxis("Mouse X") * MouseSensivity.x * Time.deltaTime), 0);

                    Camera.main.gameObject.transform.eulerAngles = new Vector3(Camera.main.gameObject.transform.eulerAngles.x + (Input.GetAxis("RightAnalogY") * JoystickSensivity.y * Time.deltaTime), Camera.main.gameObject.transform.eulerAngles.y + (Input.GetAxis("RightAnalogX") * JoystickSensivity.x * Time.deltaTime), 0);


                }
            }
        }
        else
        {

            // On foot this also sets the FOV, minimum in third person and maximum in first person,
            // because FixedUpdate does so only while driving.
            if (CurrentCameraMode != FPVCameraModeID)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x + (Input.GetAxis("Mouse Y") * MouseSensivity.y * LookSensivity * Time.deltaTime), transform.eulerAngles.y + (Input.GetAxis("Mouse X") * MouseSensivity.x * LookSensivity * Time.deltaTime), 0);
                transform.eulerAngles = new Vector3(transform.eulerAngles.x + (Input.GetAxis("RightAnalogY") * JoystickSensivity.y * LookSensivity * Time.deltaTime), transform.eulerAngles.y + (Input.GetAxis("RightAnalogX") * JoystickSensivity.x * LookSensivity * Time.deltaTime), 0);
                Camera.main.fieldOfView = MinimumFOV;
            }
            else
            {


                transform.rotation = new Quaternion(0, 0, 0, 0);
                Camera.main.transform.eulerAngles = new Vector3(Camera.main.gameObject.transform.eulerAngles.x + ((Input.GetAxis("Mouse Y") * MouseSensivity.y * Time.deltaTime)), Camera.main.gameObject.transform.eulerAngles.y + (Input.GetAxis("Mouse X") * MouseSensivity.x * Time.deltaTime), 0);
                Camera.main.transform.eulerAngles = new Vector3(Camera.main.gameObject.transform.eulerAngles.x + (Input.GetAxis("RightAnalogY") * JoystickSensivity.y * Time.deltaTime), Camera.main.gameObject.transform.eulerAngles.y + (Input.GetAxis("RightAnalogX") * JoystickSensivity.x * Time.deltaTime), 0);
                Camera.main.fieldOfView = MaximumFOV;



            }


        }






    }

  /// <summary>
  /// Public reset that cancels any race, leaves any vehicle and moves the player to
  /// Player.StartPosition with its velocity cleared. It then restores the cursor lock and camera
  /// control, which a menu may have released.
  /// </summary>
  public void BackToGarage()
    {

        GetComponent<RaceManagement>().CancelRace();
        if (ActualVehicle.Count > 0)
        {

            ActualVehicle[0].GetComponent<Vehicle>().Deactivate();

        }
        
        Player.transform.eulerAngles = new Vector3(0, Player.transform.eulerAngles.y, 0);
        Player.GetComponent<Player>().Sit(false);
        Hand0.transform.localPosition = Hand0StartPos;
        Hand1.transform.localPosition = Hand1StartPos;
        
        Player.GetComponent<CapsuleCollider>().enabled = true;
        ActualVehicle.Clear();
        Player.transform.position = Player.GetComponent<Player>().StartPosition;
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Player.GetComponent<Rigidbody>().ResetInertiaTensor();
     



        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        // Find is called twice because the second call needs the object to disable it; it finds
        // the map only while it is active.
        if (GameObject.Find("Map"))
        {
            GameObject.Find("Map").SetActive(false);
        }
        CanMoveCamera = true;
        // Re-enables the Player component on Character.
        Character.GetComponent<Player>().enabled = true;

        FuelUI.SetActive(false);
        Player.GetComponent<CharacterManager>().CanUseHat = true;
        Player.GetComponent<CharacterManager>().UpdateClothes();
       
    }
    /// <summary>
    /// Called on every physics step for each overlapping collider. Each kind replaces its list
    /// contents, so the most recently reported object of that kind wins. Update decides what to do
    /// with them.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {

        if(other.gameObject.GetComponent<SodaMachine>())
        {

            NearbySodaMachine.Clear();
            NearbySodaMachine.Add(other.gameObject);

        }

        // FerryCaller.Call and Gear.Collect run on every physics step for as long as the overlap
        // lasts, not once on entry.
        if (other.gameObject.GetComponent<FerryCaller>())
        {

            other.gameObject.GetComponent<FerryCaller>().Call();

        }  
        if(other.gameObject.GetComponent<Ferry>())
        {

            NearbyFerry.Clear();
            NearbyFerry.Add(other.gameObject);

        }
        if (other.gameObject.GetComponent<Gear>())
        {
            other.gameObject.GetComponent<Gear>().Collect();
            other.gameObject.GetComponent<AudioSource>().Play();
        }
        // Vehicles are recorded only on foot, so driving past another vehicle does not offer a
        // swap.
        if ((other.gameObject.GetComponent<Vehicle>()) && (ActualVehicle.Count == 0))
        {



            NearbyVehicle.Clear();
            NearbyVehicle.Add(other.gameObject);

        }
        if (other.gameObject.GetComponent<Door>())
        {



            NearbyDoor.Clear();
            NearbyDoor.Add(other.gameObject);

        }

        if (other.gameObject.GetComponent<Computer>())
        {



            NearbyComputer.Clear();
            NearbyComputer.Add(other.gameObject);

        }

        if ((other.gameObject.GetComponent<Elevator>()))
        {



            NearbyElevator.Clear();
            // The elevator list stores the Elevator component itself, not the GameObject, so
            // Update can call SwitchPosition directly.
            NearbyElevator.Add(other.gameObject.GetComponent<Elevator>());

        }

        if(other.gameObject.GetComponent<Minigame>())
        {

            NearbyMinigameMachine.Clear();
            NearbyMinigameMachine.Add(other.gameObject);

        }

        // Garage doors stay flagged open for as long as the overlap lasts and are reset in
        // OnTriggerExit.
        if(other.gameObject.GetComponent<GarageDoor>())
        {


            other.gameObject.GetComponent<GarageDoor>().Opened = true;

        }
        // The shop prompt needs a vehicle and no OutOfFuel screen; Update opens the shop on E.
        if ((other.gameObject.GetComponent<CustomShop>())&&(!GameObject.Find("OutOfFuel"))&& (ActualVehicle.Count > 0))
        {
            Interaction.SetActive(true);

            if (Input.GetJoystickNames().Length > 0)
            {
                InteractionText.text = "(X)";
            }
            else
            {
                InteractionText.text = "(E)";
            }

            Interaction.transform.position = other.gameObject.transform.position + new Vector3(0, 0.75f, 0);
            Interaction.transform.LookAt(Camera.main.transform);
            NearbyCustomShop.Clear();
            NearbyCustomShop.Add(other.gameObject);

        }
        // The closet prompt is shown only on foot with no minigame near, and is hidden again while
        // the closet is active, even inside the same call.
        if ((other.gameObject.GetComponent<Closet>())&&(NearbyMinigameMachine.Count == 0))
        {
            if (ActualVehicle.Count == 0)
            {
                Interaction.SetActive(true);

                if (Input.GetJoystickNames().Length > 0)
                {
                    InteractionText.text = "(X)";
                }
                else
                {
                    InteractionText.text = "(E)";
                }

                Interaction.transform.position = other.gameObject.transform.position + new Vector3(0, 0.75f, 0);
                Interaction.transform.LookAt(Camera.main.transform);
                NearbyCloset.Clear();
                NearbyCloset.Add(other.gameObject);
            }
            if (other.gameObject.GetComponent<Closet>().Active)
            {
                Interaction.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Any exit hides both prompts, even the exit of an unrelated collider; Update or OnTriggerStay
    /// shows them again next frame if something is still near.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {

        Interaction.SetActive(false);
        OnScreenInteraction.gameObject.SetActive(false);
        if (other.gameObject.GetComponent<Ferry>())
        {



            NearbyFerry.Clear();
            Player.GetComponent<Player>().Ferry.Clear();

        }

        if (other.gameObject.GetComponent<GarageDoor>())
        {


            other.gameObject.GetComponent<GarageDoor>().Opened = false;

        }

        // Vehicles, doors and computers are cleared only when the exiting object is the stored
        // one, so leaving an older overlap does not drop a newer one.
        if ((NearbyVehicle.Count > 0)&&(other.gameObject == NearbyVehicle[0]))
        {



            NearbyVehicle.Clear();

        }
        if ((NearbyDoor.Count > 0) && (other.gameObject == NearbyDoor[0]))
        {



            NearbyDoor.Clear();
            OnScreenInteraction.gameObject.SetActive(false);

        }

        if ((NearbyComputer.Count > 0) && (other.gameObject == NearbyComputer[0]))
        {



            NearbyComputer.Clear();
            Interaction.SetActive(false);
        }

        // Elevators, minigames, soda machines, shops and closets are cleared when any object of
        // that kind exits, whichever one is stored.
        if (other.gameObject.GetComponent<Elevator>())
        {



            NearbyElevator.Clear();
            OnScreenInteraction.gameObject.SetActive(false);

        }

        if (other.gameObject.GetComponent<Minigame>())
        {

            NearbyMinigameMachine.Clear();

        }

        if(other.gameObject.GetComponent<SodaMachine>())
        {

            NearbySodaMachine.Clear();

        }

        if (other.gameObject.GetComponent<CustomShop>())
        {
            NearbyCustomShop.Clear();
        }

        if (other.gameObject.GetComponent<Closet>())
        {
            NearbyCloset.Clear();
        }


    }



}
