/*
 * Drives the game's menus, pause state and cash balance. Awake puts the camera into a rotating
 * main-menu view, hides the in-game UI, restores saved cash from PlayerPrefs and selects the start
 * button. StartGame later hands the camera back to CameraManagement and locks the cursor. Update
 * opens the pause menu on Escape or a gamepad button, and Pause switches time scale and cursor
 * state together. AddCash and RemoveCash keep the Cash field, the saved value and every cash label
 * in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class UserInterface : MonoBehaviour
{
    public GameObject PauseMenu;
    public GameObject ResumeButton;
    public Terrain Terrain;
    public GameObject CameraCenter;
    public Transform CameraPositionMainMenu;
    public EventSystem EventSystem;

    public GameObject PCGameUI;
    public GameObject AndroidGameUI;
    public Slider TimeSlider;

    public Text[] CashText;
    public Toggle UIToggle;

    public int Cash;
    public Text CashFeedBack;
    
    /// <summary>
    /// Static access point assigned in Awake; if several instances exist, the last one to wake
    /// wins.
    /// </summary>
    public static UserInterface instance;

    private void Awake()
    {

        instance = this;

        CameraCenter.transform.position = CameraPositionMainMenu.position;
        if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle.Count > 0)
        {
            // Only the first vehicle in the list is deactivated while the menu is showing.
            CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().Deactivate();
        }

        CameraCenter.GetComponent<CameraManagement>().enabled = false;
        CameraCenter.GetComponent<SimpleRotation>().enabled = true;

        PCGameUI.SetActive(false);
        AndroidGameUI.SetActive(false);

        if (!Application.genuine)
        {
            Application.targetFrameRate = 1;
        }

        // GetInt returns 0 for a missing key, so a fresh install takes this branch once:
        // AddCash(4000) on an inspector Cash of 0 saves 4000, which the next check then reads
        // back.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            AddCash(4000);
            PlayerPrefs.SetInt("FirstTime", 1);
        }

        // A saved balance of 0 is skipped, so in that case Cash keeps its inspector value.
        if(PlayerPrefs.GetInt("Cash") > 0)
        {
            Cash = PlayerPrefs.GetInt("Cash");
        }

        for (int i = 0; i < CashText.Length; i++)
        {
            CashText[i].text = "$" + Cash;
        }

        PlayerPrefs.SetString("GameVersion", "1.1.84");

        if (PlayerPrefs.GetInt("1.1.91 News Views") < 3)
        {
            PlayerPrefs.SetInt("1.1.91 News Views", PlayerPrefs.GetInt("1.1.91 News Views") + 1);
            GameObject.Find("News").SetActive(false);
            SelectButtonByName("StartGame");
        }

        else
        {
            GameObject.Find("News").SetActive(false);
            SelectButtonByName("StartGame");
        }

    }

    private void Start()
    {
        
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

    }

    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7))
        {
            // GameObject.Find only returns active objects, so pausing happens only when none of
            // these named screens is currently open.
            if(!GameObject.Find("OutOfFuel") && !GameObject.Find("SettingsMenu") && !GameObject.Find("CheatsMenu") && !GameObject.Find("MainMenu") && !GameObject.Find("Map") && !GameObject.Find("WarningScreen") && !GameObject.Find("ControlsMenu") && !GameObject.Find("CustomShopMenu") && !GameObject.Find("DrownScreen") && !GameObject.Find("RaceComplete") && !GameObject.Find("RaceFailed") && !GameObject.Find("ClosetMenu") && !GameObject.Find("PCUI"))
            {
                Pause();
            }
            
        }

    }

    public void StartGame()
    {

        CameraCenter.GetComponent<CameraManagement>().enabled = true;
        CameraCenter.GetComponent<SimpleRotation>().enabled = false;

        Cursor.lockState = CursorLockMode.Locked;

        GetComponent<Hints>().enabled = true;

        // The PC overlay follows the UI toggle chosen in the menu.
        PCGameUI.SetActive(UIToggle.isOn);
        
    }

    public void OpenMenu(GameObject obj)
    {

        obj.SetActive(true);

    }

    public void CloseMenu(GameObject obj)
    {

        obj.SetActive(false);

    }

    public void SelectButton(GameObject obj)
    {

        EventSystem.SetSelectedGameObject(obj);

    }

    public void SelectButtonByName(string str)
    {

        // Find sees only active objects, so an inactive or missing name selects null.
        SelectButton(GameObject.Find(str));

    }

    public void LoadScene(string str)
    {

        SceneManager.LoadScene(str);

    }

    public void ResetProgress()
    {

        PlayerPrefs.DeleteAll();

        Application.Quit();

        GetComponent<SettingsMenu>().UpdateSettingsMenu();

    }

    public void Pause()
    {

        // Each call flips the menu, so the same method both pauses and resumes.
        PauseMenu.SetActive(!PauseMenu.activeSelf);

        if(PauseMenu.activeSelf)
        {

            Time.timeScale = 0;

            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            SelectButton(ResumeButton);

        }

        if (!PauseMenu.activeSelf)
        {

            if (!TimeSlider.gameObject.activeSelf)
            {

                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02f;

            }

            else
            {

                Time.timeScale = TimeSlider.value;
                // Dividing by 50 keeps 50 physics steps per game second: a slider at 0.5 gives
                // timeScale 0.5 and fixedDeltaTime 0.01, which matches the 0.02 used at normal
                // speed.
                Time.fixedDeltaTime = TimeSlider.value / 50;

            }

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

        }

    }

    public void ToggleUI(bool Toggle)
    {

        // Only desktop devices react; on other device types the PC overlay is left as it is.
        if(SystemInfo.deviceType == DeviceType.Desktop)
        {
            PCGameUI.SetActive(Toggle);
        }

    }

    public void AddCash(int Value)
    {

        Cash = Cash + Value;

        PlayerPrefs.SetInt("Cash", Cash);

        for (int i = 0; i < CashText.Length; i++)
        {
            CashText[i].text = "$" + Cash;
        }

        // The feedback label shows only the change, for example "+$4000", and its Animator replays
        // the "CashPlus" state.
        CashFeedBack.text = "+$" + Value;
        CashFeedBack.GetComponent<Animator>().Play("CashPlus");
    }

    public void RemoveCash(int Value)
    {
        // When Value exceeds Cash, the balance and the saved value stay unchanged, yet the minus
        // feedback below still shows.
        if (Value <= Cash)
        {
            Cash = Cash - Value;

            PlayerPrefs.SetInt("Cash", Cash);

            for (int i = 0; i < CashText.Length; i++)
            {
                CashText[i].text = "$" + Cash;
            }
        }

        CashFeedBack.text = "-$" + Value;
        CashFeedBack.GetComponent<Animator>().Play("CashMinus");
    }

    public void HideCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

}
