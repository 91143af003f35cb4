/*
 * Toggles a full map view with M or joystick button 7 and keeps the player's map icon above the
 * camera center. The icon turns to the heading of the first vehicle in use or, with none, of the
 * player. The map UI and its camera are switched together, and both start hidden.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
    public GameObject MapUI;
    public GameObject PlayerIcon;
    public GameObject MapCamera;
    public Transform CameraCenter;
    public Transform Player;
    // Start is called before the first frame update
    void Start()
    {
        MapUI.SetActive(false);
        MapCamera.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M) || Input.GetKeyDown(KeyCode.JoystickButton7))
        {
            // GameObject.Find returns only active objects, so the toggle is blocked while any of
            // these named menus or screens is open.
            if (GameObject.Find("PauseMenu") == false && GameObject.Find("OutOfFuel") == false && GameObject.Find("CheatsMenu") == false && GameObject.Find("SettingsMenu") == false && GameObject.Find("MainMenu") == false && GameObject.Find("ControlsMenu") == false && GameObject.Find("CustomShopMenu") == false && GameObject.Find("DrownScreen") == false && GameObject.Find("RaceComplete") == false && GameObject.Find("RaceFailed") == false && GameObject.Find("ClosetMenu") == false && GameObject.Find("PCUI") == false)
            {
                MapUI.SetActive(!MapUI.activeSelf);
                MapCamera.SetActive(MapUI.activeSelf);
            }
        }

        // The icon sits 100 units above the camera center, following it on x and z.
        PlayerIcon.transform.position = new Vector3(CameraCenter.position.x, CameraCenter.position.y + 100, CameraCenter.position.z);

        if(CameraCenter.gameObject.GetComponent<CameraManagement>().ActualVehicle.Count > 0)
        {
            PlayerIcon.transform.eulerAngles = new Vector3(90, CameraCenter.gameObject.GetComponent<CameraManagement>().ActualVehicle[0].transform.eulerAngles.y, 0);
        }
        else
        {
            PlayerIcon.transform.eulerAngles = new Vector3(90, Player.eulerAngles.y, 0);
        }
    }
}
