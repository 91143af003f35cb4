/*
 * Runs a customisation shop for the vehicle at index 0 of CameraManagement.ActualVehicle. Activate
 * stops that vehicle, cancels any race, unlocks the cursor, shows the shop UI, fills the price
 * tags and starts a timer that turns on the lights. While Active is set, Update eases the main
 * camera toward CameraPosition, raises Elevator and pins the vehicle in place. Deactivate undoes
 * this, and Update then lowers the elevator. ChangeColor, DefaultColor and ChangeSuspension save
 * their choices in PlayerPrefs keyed by the vehicle's name, and like Deactivate they read
 * ActualVehicle[0], so a vehicle must be present when they are called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CustomShop : MonoBehaviour
{
    public bool Active;
    public Transform CameraPosition;
    public GameObject CustomInterface;
    public GameObject CameraCenter;
    public Transform VehiclePosition;
    public Transform Elevator;
    public Vector3 DownPosition, UpPosition;
    public float Speed, CameraSpeed;
    public Color[] VehicleColors;
    public int[] ColorPrices;
    public Text[] PriceTags;
    public Slider CameraRotationSlider;
    public Transform CameraPositionCenter;
    public GameObject Lights;
    public GameObject SuspensionSlider;
    void Start()
    {
        Lights.SetActive(false);
    }
    void Update()
    {
        if (Active == true)
        {
            // CameraPosition is re-aimed at the vehicle every frame before the camera eases toward
            // it. With factor CameraSpeed * deltaTime, for example 2 at 60 fps, the camera covers
            // about 3.3% of the remaining gap per frame, so it slows as it arrives.
            CameraPosition.LookAt(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].transform.position);
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, CameraPosition.position, CameraSpeed * Time.deltaTime);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, CameraPosition.rotation, CameraSpeed * Time.deltaTime);
            Elevator.transform.localPosition = Vector3.Lerp(Elevator.localPosition, UpPosition, Speed * Time.deltaTime);
            // Only x and z are pinned to VehiclePosition; the vehicle keeps its own y, so its
            // height is left free while the elevator moves.
            CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].transform.position = new Vector3(VehiclePosition.position.x, CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].transform.position.y, VehiclePosition.position.z);
            CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].transform.rotation = VehiclePosition.rotation;
            // The slider value is scaled to a yaw in degrees: 0.25 gives 90 degrees, and a 0–1
            // slider covers one full turn around CameraPositionCenter.
            CameraPositionCenter.transform.eulerAngles = new Vector3(CameraCenter.transform.eulerAngles.x, CameraRotationSlider.value * 360, CameraCenter.transform.eulerAngles.z);
        }
        else
        {
            // When the shop is inactive the elevator eases back toward DownPosition every frame,
            // at the same rate it rose.
            Elevator.transform.localPosition = Vector3.Lerp(Elevator.localPosition, DownPosition, Speed * Time.deltaTime);
        }
    }
    public void ChangeSuspension(float Value)
    {
        // The value is stored under the same key Activate reads to set the slider, and it is
        // written before UpdateSuspension is called.
        PlayerPrefs.SetFloat("Vehicle " + CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + " Suspension Distance Value", Value);
        CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Car>().UpdateSuspension();
    }
    public void ChangeColor(int Index)
    {
        // The same Index selects the price, the colour and, in Activate, the price tag, so these
        // arrays must line up. A purchase goes through when cash equals the price, for example 500
        // against 500, which leaves 0.
        if (GameObject.Find("UserInterface").GetComponent<UserInterface>().Cash >= ColorPrices[Index])
        {
            GameObject.Find("UserInterface").GetComponent<UserInterface>().RemoveCash(ColorPrices[Index]);
            // Renderer.materials gives this renderer its own material instances, so only this
            // vehicle's chassis material at MainColorIndex is recoloured.
            CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().Chassis.GetComponent<MeshRenderer>().materials[CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().MainColorIndex].color = VehicleColors[Index];
            // Each channel is saved separately under the vehicle name followed directly by
            // "Color(R)", "Color(G)" and so on, with no space in the key.
            PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(R)", VehicleColors[Index].r);
            PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(G)", VehicleColors[Index].g);
            PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(B)", VehicleColors[Index].b);
            PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(A)", VehicleColors[Index].a);
        }
    }
    /// <summary>
    /// Restores the vehicle's DefaultColor at no cost and overwrites the saved channels with it.
    /// </summary>
    public void DefaultColor()
    {
        CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().Chassis.GetComponent<MeshRenderer>().materials[CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().MainColorIndex].color = CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().DefaultColor;
        PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(R)", CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().DefaultColor.r);
        PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(G)", CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().DefaultColor.g);
        PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(B)", CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().DefaultColor.b);
        PlayerPrefs.SetFloat(CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + "Color(A)", CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().DefaultColor.a);
    }
    public void Activate()
    {
        // When no vehicle is held, nothing happens and the shop stays closed.
        if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle.Count > 0)
        {
            Active = true;
            CustomInterface.SetActive(true);
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("Color (0)"));
            CameraCenter.GetComponent<RaceManagement>().CancelRace();
            CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(false);
            if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().IsACar)
            {
                CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Car>().StopAcceleration();
            }
            CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Rigidbody>().ResetInertiaTensor();
            // Stops any pending light timer from an earlier visit before starting a new one, so
            // only one switch is ever scheduled.
            StopAllCoroutines();
            // Turn the Lights ON after 3 seconds
            StartCoroutine(SwitchLights(true));
            // The loop runs to VehicleColors.Length, so PriceTags and ColorPrices need at least
            // that many entries.
            for (int i = 0; i < VehicleColors.Length; i++)
            {
                PriceTags[i].text = "$" + ColorPrices[i];
            }
            CameraCenter.GetComponent<CameraManagement>().Player.GetComponent<CharacterManager>().ShowFaceStuff = true;
            CameraCenter.GetComponent<CameraManagement>().Player.GetComponent<CharacterManager>().UpdateClothes();
            // Free camera movement is turned off while this component positions the camera itself
            // in Update.
            CameraCenter.GetComponent<CameraManagement>().CanMoveCamera = false;
            CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].transform.position = VehiclePosition.position;
            if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().IsACar)
            {
                // Each entry of Colliders has its motor torque set to zero, so the car does not
                // keep driving while it stands in the shop.
                for (int i = 0; i < CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Car>().Colliders.Length; i++)
                {
                    CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Car>().Colliders[i].motorTorque = 0;
                }
                SuspensionSlider.SetActive(true);
                // PlayerPrefs.GetFloat returns 0 for a vehicle whose suspension has never been
                // saved.
                SuspensionSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Vehicle " + CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].name + " Suspension Distance Value");
            }
            else
            {
                // Only cars get the suspension slider.
                SuspensionSlider.SetActive(false);
            }
        }
    }
    public void Deactivate()
    {
        Active = false;
        CameraCenter.GetComponent<CameraManagement>().CanMoveCamera = true;
        CustomInterface.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().AllowMovement(true);
        // The lights go off at once, and the StopAllCoroutines call that follows cancels a switch
        // still waiting to turn them on.
        Lights.SetActive(false);
        StopAllCoroutines();
        // The face items are hidden again only when the camera is in first-person mode.
        if (CameraCenter.GetComponent<CameraManagement>().CurrentCameraMode == CameraCenter.GetComponent<CameraManagement>().FPVCameraModeID)
        {
            CameraCenter.GetComponent<CameraManagement>().Player.GetComponent<CharacterManager>().ShowFaceStuff = false;
            CameraCenter.GetComponent<CameraManagement>().Player.GetComponent<CharacterManager>().UpdateClothes();
        }
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so the 3-second delay stretches while the game is slowed or
    /// paused.
    /// </summary>
    IEnumerator SwitchLights(bool Value)
    {
        yield return new WaitForSeconds(3);
        Lights.SetActive(Value);
    }
}
