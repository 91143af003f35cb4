/*
 * Flies a helicopter with a Rigidbody. Update runs height holding, tilt and the light toggle
 * whenever Active is set. Fuel use and player input also require CanControl, while the engine
 * volume is set every frame. Height is held by a force toward DesiredHeight, which input raises or
 * lowers and which is kept within 2 units of the current height. Fuel drains while the player is
 * in control and refills inside GasStation triggers.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Helicopter : MonoBehaviour
{
    public bool Active, CanControl;
    public float Speed, TurnForce, UpForce, SideTilt, FrontTilt, TiltSpeed;
    public Transform DesiredRotation;
    public float DesiredHeight;
    public float DesiredHeightAdjustmentSpeed;
    public GameObject[] Helix;
    public float HelixSpeed;
    public GameObject[] Lights;
    public AudioSource[] LightSwitchSound;
    public float Fuel = 100;
    public float FuelUsage;
    public AudioSource EngineSound;
    public float EngineSoundVolume;
    void Update()
    {
        if (Active == true)
        {
            PositionManagement();
        }
        if (Active == true)
        {
            LightsManagement();
        }
        if (Active == true && CanControl == true)
        {
            FuelManagement();
        }
        if (Active == true && CanControl == true)
        {
            Control();
        }
        AudioManagement();
    }
    void PositionManagement()
    {
        if (Time.timeScale != 0)
        {
            // The force is proportional to the height error: UpForce 5000 with a 1 m shortfall and
            // a 0.02 s frame gives 100.
            GetComponent<Rigidbody>().AddForce(Vector3.up * UpForce * (DesiredHeight - transform.position.y) * Time.deltaTime);
        }
        for (int i = 0; i < Helix.Length; i++)
        {
            Helix[i].transform.Rotate(Vector3.forward * HelixSpeed * Time.deltaTime, Space.Self);
        }
        DesiredRotation.position = transform.position;
        // DesiredRotation is used as a target transform: pitch from the vertical input, the
        // current yaw, and roll opposite to the horizontal input. The body then eases toward it at
        // TiltSpeed.
        DesiredRotation.eulerAngles = new Vector3(FrontTilt * CrossPlatformInputManager.GetAxis("Vertical"), transform.eulerAngles.y, -SideTilt * CrossPlatformInputManager.GetAxis("Horizontal"));
        transform.rotation = Quaternion.Lerp(transform.rotation, DesiredRotation.rotation, TiltSpeed * Time.deltaTime);
        // The target is kept within 2 units of the current height. At y = 50, a DesiredHeight of
        // 55 becomes 52, which limits the spring force from a large error.
        if(DesiredHeight < transform.position.y - 2)
        {
            DesiredHeight = transform.position.y - 2;
        }
        if(DesiredHeight > transform.position.y + 2)
        {
            DesiredHeight = transform.position.y + 2;
        }
    }
    void Control()
    {
        if (Time.timeScale > 0)
        {
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * Speed * CrossPlatformInputManager.GetAxis("Vertical") * Time.deltaTime);
            GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * TurnForce * CrossPlatformInputManager.GetAxis("Horizontal") * Time.deltaTime);
        }
        // Two separate input axes raise and lower the target height at
        // DesiredHeightAdjustmentSpeed per second.
        DesiredHeight += CrossPlatformInputManager.GetAxis("Helicopter Height Plus") * DesiredHeightAdjustmentSpeed * Time.deltaTime;
        DesiredHeight -= CrossPlatformInputManager.GetAxis("Helicopter Height Minus") * DesiredHeightAdjustmentSpeed * Time.deltaTime;
    }
    void LightsManagement()
    {
        // Only the first light is toggled, and its sound is taken from LightSwitchSound[0], so
        // that array needs an entry whenever Lights is not empty.
        if (Input.GetKeyDown(KeyCode.L) || Input.GetKeyDown(KeyCode.JoystickButton4))
        {
            if(Lights.Length > 0)
            {
                Lights[0].SetActive(!Lights[0].activeSelf);
                LightSwitchSound[0].Play();
            }
        }
    }
    void FuelManagement()
    {
        Fuel -= FuelUsage * Time.deltaTime;
    }
    void AudioManagement()
    {
        if(Active == true)
        {
            EngineSound.volume = EngineSoundVolume;
        }
        else
        {
            // An inactive helicopter is muted rather than stopped.
            EngineSound.volume = 0;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "GasStation")
        {
            // Refilling runs at ten times the usage rate; for example, a FuelUsage of 1 refills 10
            // per second. Because the check comes before the addition, the last frame can take
            // Fuel slightly above 100.
            if(Fuel < 100)
            {
                Fuel += FuelUsage * 10 * Time.deltaTime;
            }
        }
    }
}
