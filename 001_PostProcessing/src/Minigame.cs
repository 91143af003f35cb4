/*
 * Runs a coin-operated ball machine. Activate works only once PurchasedFirstVehicle is saved as 1;
 * it takes control from the player, frees the cursor, resets the ball and launcher and starts the
 * rotating parts. Deactivate, also called from Start, hands control back. While active, Update
 * eases the main camera to CameraPosition, swings the launcher between its limits and exits on
 * Escape or joystick button 1. Go charges 100 cash and hides the launcher, and MinigameBall pays
 * prizes and calls Activate again for the next round.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minigame : MonoBehaviour
{
    public bool Active;
    public Transform CameraPosition;
    public float CameraSpeed;
    public CameraManagement CameraManagement;
    //Launcher
    public string CurrentLauncherState = "right";
    public Transform Launcher;
    public float LauncherSpeed;
    public float LauncherMinPos;
    public float LauncherMaxPos;
    //Ball
    public UserInterface UserInterface;
    public Transform Ball;
    public Transform BallStartPosition;
    //Triggers
    public int[] TriggerPrizes;
    //Buttons
    public Button GoButton;
    //UI
    public GameObject UI;
    //Rotating Objects
    public GameObject[] RotatingObjects;
    // Start is called before the first frame update
    void Start()
    {
        Deactivate();
    }

    // Update is called once per frame
    void Update()
    {
        if (Active)
        {
            // Lerp by CameraSpeed * deltaTime closes that share of the remaining gap each frame,
            // so the camera slows as it nears the spot; for example, speed 2 at 50 fps covers 4%
            // per frame.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, CameraPosition.position, CameraSpeed * Time.deltaTime);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, CameraPosition.rotation, CameraSpeed * Time.deltaTime);

            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1))
            {
                Deactivate();
            }

            // In "right" the launcher moves at +LauncherSpeed along world z until its local x is
            // at or below LauncherMaxPos. Then "left" applies -LauncherSpeed until local x reaches
            // LauncherMinPos. Both checks run in one frame, so a switch takes effect at once.
            if (CurrentLauncherState == "right")
            {
                Launcher.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, LauncherSpeed);
                if (Launcher.localPosition.x <= LauncherMaxPos)
                {
                    CurrentLauncherState = "left";
                }
            }

            if (CurrentLauncherState == "left")
            {
                Launcher.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -LauncherSpeed);
                if (Launcher.localPosition.x >= LauncherMinPos)
                {
                    CurrentLauncherState = "right";
                }
            }
        }
    }

    public void Go()
    {
        // With under 100 cash nothing happens and the button stays usable.
        if (UserInterface.Cash >= 100)
        {
            UserInterface.RemoveCash(100);
            Launcher.gameObject.SetActive(false);
            GoButton.interactable = false;
        }
    }

    public void Activate()
    {
        if(PlayerPrefs.GetInt("PurchasedFirstVehicle") == 1)
        {
            Active = true;
            CameraManagement.CanMoveCamera = false;
            CameraManagement.Player.GetComponent<Player>().CanMove = false;
            CameraManagement.Player.GetComponent<Player>().enabled = false;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Launcher.gameObject.SetActive(true);
            Ball.position = BallStartPosition.position;
            Ball.gameObject.GetComponent<Rigidbody>().ResetInertiaTensor();
            Ball.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Launcher.localPosition = new Vector3(0, Launcher.localPosition.y, Launcher.localPosition.z);
            GoButton.interactable = true;
            UI.SetActive(true);
            // Passes the object named Go! to UserInterface.SelectButton, looked up by name on each
            // activation.
            GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("Go!"));
            for (int i = 0; i < RotatingObjects.Length; i++)
            {
                RotatingObjects[i].GetComponent<SimpleRotation>().enabled = true;
            }
            // This runs on every activation; PCUI.CompleteAchievement saves and shows it only the
            // first time.
            GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Retro Gamer");
        }
    }

    public void Deactivate()
    {
        Active = false;
        CameraManagement.CanMoveCamera = true;
        CameraManagement.Player.GetComponent<Player>().CanMove = true;
        CameraManagement.Player.GetComponent<Player>().enabled = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        // The launcher is made active again even after Go hid it, ready for the next activation.
        Launcher.gameObject.SetActive(true);
        UI.SetActive(false);
        for (int i = 0; i < RotatingObjects.Length; i++)
        {
            RotatingObjects[i].GetComponent<SimpleRotation>().enabled = false;
        }
    }
}
