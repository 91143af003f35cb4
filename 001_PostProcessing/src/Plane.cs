/*
 * Drives a wheeled aircraft through its Rigidbody. Update runs every frame and moves the wheel
 * meshes, switches audio, burns fuel and refreshes the height readout; FixedUpdate applies input
 * through Control in step with physics. Fuel is the shared state: FuelManagement drains it from
 * throttle input and sets CanControl, which gates both the propeller spin and Control, while
 * OnTriggerStay refills it inside a trigger tagged "GasStation". On the ground the wheel colliders
 * receive motor torque, brake torque and steering. Thrust and the three rotation torques act on
 * the Rigidbody whether grounded or airborne.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class Plane : MonoBehaviour
{

    /// <summary>
    /// Marks this plane as the one in use; fuel burn, the propeller, the height readout, audio and
    /// control all depend on it.
    /// </summary>
    public bool Active;
    /// <summary>
    /// Rewritten every frame by FuelManagement while Active: true only while Fuel is above zero.
    /// </summary>
    public bool CanControl;
    public float WheelTorque;
    public float WheelSteerAngle;
    public float ForwardForce;
    public float ReverseForce;
    public float BrakeForce;
    public float FrontTiltForce;
    public float TurnForce;
    public float SideTiltForce;
    /// <summary>
    /// Paired by index with WheelColliders; UpdateWheelsPositions reads WheelColliders[i] for each
    /// mesh, so WheelColliders needs at least as many entries.
    /// </summary>
    public Transform[] WheelMeshes;
    public WheelCollider[] WheelColliders;
    /// <summary>
    /// Only these colliders receive a steer angle; WheelColliders get motor and brake torque.
    /// </summary>
    public WheelCollider[] TurningColliders;
    /// <summary>
    /// Only element 0 is rotated.
    /// </summary>
    public GameObject[] Helix;
    public float HelixSpeed;
    /// <summary>
    /// Clamped to zero from below; refuelling stops once it reaches 100, though the last step can
    /// carry it slightly past.
    /// </summary>
    public float Fuel;
    public float FuelUsage;
    public Text HeightText;
    public GameObject HeightWarning;

    void Update()
    {
        UpdateWheelsPositions();
        AudioManagement();
        if(Active)
            FuelManagement();
        if (Active && CanControl)
            Helix[0].transform.Rotate(Vector3.up * HelixSpeed * Time.deltaTime, Space.Self);
        if (Active)
        {
            // "F0" rounds to a whole metre, e.g. y = 14.6 shows "Height: 15m".
            HeightText.text = "Height: " + transform.position.y.ToString("F0") + "m";
            // The warning appears only when airborne and below 15 units, so taxiing on the ground
            // never raises it.
            if (!IsGrounded())
            {
                if (transform.position.y < 15)
                    HeightWarning.SetActive(true);
                else
                    HeightWarning.SetActive(false);
            }
            else
                HeightWarning.SetActive(false);
        }
    }

    /// <summary>
    /// Forces are applied in FixedUpdate so they stay in step with the physics step. Without
    /// control the wheels lose their motor torque.
    /// </summary>
    void FixedUpdate()
    {
        if(Active && CanControl)
            Control();
        else
        {
            // Without control only motor torque is cleared; brake torque and steer angles keep
            // their last values.
            for (int i = 0; i < WheelColliders.Length; i++)
            {
                WheelColliders[i].motorTorque = 0;
            }
        }
    }

    void Control()
    {

        // Grounded means at least one wheel touches the ground.
        if (IsGrounded() == true)
        {
            for (int i = 0; i < WheelColliders.Length; i++)
            {
                // The sign of the average wheel rpm decides what reverse input does: stationary or
                // rolling back drives in reverse, rolling forward brakes. Example: average rpm 120
                // with input 0.5 gives motorTorque 0 and brakeTorque 0.5 × BrakeForce.
                if (CrossPlatformInputManager.GetAxis("Brake/Reverse") > 0)
                {
                    if (MediumRPM() <= 0)
                    {
                        WheelColliders[i].motorTorque = -WheelTorque * CrossPlatformInputManager.GetAxis("Brake/Reverse");
                        WheelColliders[i].brakeTorque = 0;
                    }
                    else
                    {
                        WheelColliders[i].motorTorque = 0;
                        WheelColliders[i].brakeTorque = BrakeForce * CrossPlatformInputManager.GetAxis("Brake/Reverse");
                    }
                }
                else
                {
                    // Mirrors the reverse case: Accelerate drives forward unless the wheels roll
                    // backwards, when it brakes instead. With no input both torques become zero
                    // and the plane coasts.
                    if (MediumRPM() >= 0)
                    {
                        WheelColliders[i].motorTorque = WheelTorque * CrossPlatformInputManager.GetAxis("Accelerate");
                        WheelColliders[i].brakeTorque = 0;
                    }
                    else
                    {
                        WheelColliders[i].motorTorque = 0;
                        WheelColliders[i].brakeTorque = BrakeForce * CrossPlatformInputManager.GetAxis("Accelerate");
                    }
                }
            }
            for (int i = 0; i < TurningColliders.Length; i++)
            {
                // The steer axis is negated for the wheels, the opposite sign to the yaw torque
                // applied from the same axis below.
                TurningColliders[i].steerAngle = (CrossPlatformInputManager.GetAxis("Plane Steer") * -1) *WheelSteerAngle;
            }
        }
        else
        {
            // In the air the wheels lose drive and straighten; brake torque is left as it was.
            for (int i = 0; i < WheelColliders.Length; i++)
            {
                WheelColliders[i].motorTorque = 0;
            }
            for (int i = 0; i < TurningColliders.Length; i++)
            {
                TurningColliders[i].steerAngle = 0;
            }
        }
        // AddRelativeTorque works about local axes: roll about forward from "Plane Tilt", yaw
        // about up from "Plane Steer", pitch about right from "Plane Height".
        GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * SideTiltForce * CrossPlatformInputManager.GetAxis("Plane Tilt"));
        GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * TurnForce * CrossPlatformInputManager.GetAxis("Plane Steer"));
        GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * FrontTiltForce * CrossPlatformInputManager.GetAxis("Plane Height"));

        // Forward thrust from the Accelerate axis, added on top of any wheel torque while
        // grounded.
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * ForwardForce * CrossPlatformInputManager.GetAxis("Accelerate"));
    }

    bool IsGrounded()
    {
        // Returns true as soon as any one wheel is grounded; with an empty collider array it
        // returns false.
        int groundedWheels = 0;
        for (int i = 0; i < WheelColliders.Length; i++)
        {
            if (WheelColliders[i].isGrounded)
                groundedWheels++;
        }
        if (groundedWheels == 0)
            return false;
        return true;
    }

    /// <summary>
    /// Arithmetic mean of wheel rpm, e.g. 100, 80 and -20 give 160 / 3 ≈ 53.3; positive means
    /// rolling forward overall.
    /// </summary>
    float MediumRPM()
    {
        float value = 0;
        for (int i = 0; i < WheelColliders.Length; i++)
        {
            value += WheelColliders[i].rpm;
        }
        return value / WheelColliders.Length;
    }

    void FuelManagement()
    {
        // Burns FuelUsage per second at full throttle, e.g. axis 1, FuelUsage 2 and 0.5 s cost 1
        // unit. Reverse input costs fuel only while the wheels roll backwards, that is when
        // reversing rather than braking.
        Fuel -= CrossPlatformInputManager.GetAxis("Accelerate") * FuelUsage * Time.deltaTime;
        if (MediumRPM() < 0)
            Fuel -= CrossPlatformInputManager.GetAxis("Brake/Reverse") * FuelUsage * Time.deltaTime;
        // CanControl is decided before the clamp, so exactly zero or an overshoot below it both
        // disable control; the clamp then removes the negative remainder.
        if (Fuel > 0)
            CanControl = true;
        if (Fuel <= 0)
            CanControl = false;
        if (Fuel < 0)
            Fuel = 0;
    }

    /// <summary>
    /// Keeps the AudioSource enabled exactly while Active, writing only when the state differs.
    /// </summary>
    void AudioManagement()
    {
        if (Active)
        {
            if (!GetComponent<AudioSource>().enabled)
                GetComponent<AudioSource>().enabled = true;
        }
        if (!Active)
        { 
            if (GetComponent<AudioSource>().enabled)
                GetComponent<AudioSource>().enabled = false;
        }
    }

    /// <summary>
    /// Copies each collider's simulated pose onto its visual mesh every frame, whether or not the
    /// plane is Active.
    /// </summary>
    void UpdateWheelsPositions()
    {
        Vector3 wheelPosition;
        Quaternion wheelRotation;

        for (int i = 0; i < WheelMeshes.Length; i++)
        {
            WheelColliders[i].GetWorldPose(out wheelPosition, out wheelRotation);
            WheelMeshes[i].position = wheelPosition;
            WheelMeshes[i].rotation = wheelRotation;

        }
    }

    /// <summary>
    /// Refills at ten times FuelUsage per second, e.g. FuelUsage 2 gives 20 per second, so an empty
    /// tank reaches 100 in about 5 s.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "GasStation")
        {
            if(Fuel < 100)
                Fuel += (FuelUsage * 10) * Time.deltaTime;
        }
    }
}
