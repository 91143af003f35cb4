/*
 * Runs a wardrobe view. While Active, each frame eases the main camera toward CameraPosition and
 * keeps the player standing at PlayerPosition, turned by a slider. Activate freezes the player and
 * shows the UI, face items and cursor. Deactivate restores control and cursor lock, saves the
 * outfit through CharacterManager and sets face visibility from the camera mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class Closet : MonoBehaviour
{
    public bool Active;

    public GameObject CameraCenter;
    public Transform CameraPosition;
    public float CameraSpeed;

    public float PlayerRotationSpeed;

    public GameObject UI;
    public Transform Player;
    public Transform PlayerPosition;

    public UserInterface UserInterface;

    public Slider RotationSlider;

	void Update ()
    {
        if(Active == true)
        {
            // Lerp with CameraSpeed*deltaTime closes that fraction of the remaining gap each
            // frame; for example, 5*0.02 closes 10%. The camera therefore approaches the target
            // gradually rather than on a fixed timeline.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, CameraPosition.position, CameraSpeed * Time.deltaTime);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, CameraPosition.rotation, CameraSpeed * Time.deltaTime);

            // The player keeps its own height and takes only PlayerPosition's x, z and yaw.
            Player.position = new Vector3(PlayerPosition.position.x, Player.position.y, PlayerPosition.position.z) ;
            Player.eulerAngles = new Vector3(Player.eulerAngles.x, PlayerPosition.eulerAngles.y, Player.eulerAngles.z);
            // The target yaw is the slider value times 359, so a value of 0.5 aims at 179.5
            // degrees. The anchor eases toward it, and the player copies the anchor's yaw on the
            // next frame.
            PlayerPosition.eulerAngles = Vector3.Lerp(PlayerPosition.eulerAngles, new Vector3(PlayerPosition.eulerAngles.x, RotationSlider.value * 359, PlayerPosition.eulerAngles.z), PlayerRotationSpeed * Time.deltaTime);
        }
    }

    public void Activate()
    {
        Active = true;
        UI.SetActive(true);
        Player.gameObject.GetComponent<Player>().CanMove = false;

        Player.gameObject.GetComponent<CharacterManager>().ShowFaceStuff = true;
        Player.gameObject.GetComponent<CharacterManager>().UpdateClothes();

        UserInterface.SelectButton(GameObject.Find("Done"));

        Player.GetComponent<Animator>().SetBool("Sit", false);
        Player.GetComponent<Animator>().SetFloat("Walk", 0);
        Player.GetComponent<Animator>().SetBool("Jump", false);

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void Deactivate()
    {
        Active = false;
        UI.SetActive(false);
        CameraCenter.GetComponent<CameraManagement>().CanMoveCamera = true;

        Player.gameObject.GetComponent<Player>().CanMove = true;

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        Player.eulerAngles = new Vector3(Player.eulerAngles.x, CameraPosition.eulerAngles.y, Player.eulerAngles.z);

        Player.GetComponent<CharacterManager>().Save();

        if (CameraCenter.GetComponent<CameraManagement>().CurrentCameraMode == CameraCenter.GetComponent<CameraManagement>().FPVCameraModeID)
        {
            Player.gameObject.GetComponent<CharacterManager>().ShowFaceStuff = false;
        }
        
        else
        {
            Player.gameObject.GetComponent<CharacterManager>().ShowFaceStuff = true;
        }

        Player.gameObject.GetComponent<CharacterManager>().UpdateClothes();
    }
}
