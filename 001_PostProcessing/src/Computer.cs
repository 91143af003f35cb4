/*
 * Puts the player at a desk computer. Activate does nothing while Time.timeScale is 0. Otherwise
 * it locks player and camera control, shows the cursor and the PC UI, and refreshes achievements,
 * progress, gears and vehicles through the PCUI on this object. It then opens the home page and
 * closes the listed pages. While Active, LateUpdate eases the main camera toward CameraPosition,
 * and Escape or joystick button 7 calls Deactivate to restore control, cursor lock and the in-game
 * UI.
 */
using UnityEngine;

public class Computer : MonoBehaviour
{
    public bool Active;

    public Transform PlayerPosition;
    public Transform Hand0Position;
    public Transform Hand1Position;

    public Transform Player;
    public Transform Hand0;
    public Transform Hand1;

    public GameObject PCUI;
    public GameObject CameraCenter;
    public Transform CameraPosition;

    public GameObject InGameUI;

    public GameObject HomePage;

    public GameObject[] PagesToCloseOnActivate;

    public float CameraSpeed = 1f;

    /// <summary>
    /// Running in LateUpdate applies this camera move after every Update of the frame.
    /// </summary>
    void LateUpdate ()
    {
        if(Active == true)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, CameraPosition.position, CameraSpeed * Time.deltaTime);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, CameraPosition.rotation, CameraSpeed * Time.deltaTime);

            if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7))
            {
                Deactivate();
            }
        }
    }

    public void Activate()
    {
        if (Time.timeScale != 0)
        {
            Active = true;
            PCUI.SetActive(true);
            Player.GetComponent<Player>().CanMove = false;
            Player.GetComponent<Player>().enabled = false;

            CameraCenter.GetComponent<CameraManagement>().CanMoveCamera = false;

            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            // The field of view is set directly to CameraManagement's minimum rather than eased
            // toward it.
            Camera.main.fieldOfView = CameraCenter.GetComponent<CameraManagement>().MinimumFOV;

            InGameUI.SetActive(false);
            GetComponent<PCUI>().UpdateAchievements();
            GetComponent<PCUI>().CalculateProgress();
            GetComponent<PCUI>().UpdateGears();
            GetComponent<PCUI>().UpdateVehicles();

            HomePage.SetActive(true);

            GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("Shop"));

            for (int pagesCount = 0; pagesCount < PagesToCloseOnActivate.Length; pagesCount++)
            {
                PagesToCloseOnActivate[pagesCount].SetActive(false);
            }
        }
    }

    public void Deactivate()
    {
        Active = false;
        PCUI.SetActive(false);
        CameraCenter.GetComponent<CameraManagement>().CanMoveCamera = true;
        Player.GetComponent<Player>().CanMove = true;
        Player.GetComponent<Player>().enabled = true;

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        InGameUI.SetActive(true);
    }
}
