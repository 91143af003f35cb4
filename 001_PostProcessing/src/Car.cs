/*
 * Drives a WheelCollider vehicle from cross-platform input axes and keeps the wheel meshes, engine
 * audio, lights, fuel and airborne time in step with it. Each frame, Update first syncs the wheel
 * meshes and the engine audio. Then, only while Active, it runs steering, lights, air time and
 * fuel. Fuel bookkeeping sets CanAccelerate before the torque step reads it. MediumRPM, the
 * average rpm of all Colliders, is shared by the torque, fuel and brake-light logic to tell
 * forward motion from backward motion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Car : MonoBehaviour
{
    public bool Active;
    public bool CanAccelerate;
    public float ForwardTorque;
    public float ReverseTorque;
    public float BrakeForce;
    public float HandBrakeForce = 500;
    public float SteerAngle;
    public WheelCollider[] Colliders;
    public WheelCollider[] TurningColliders;
    /// <summary>
    /// Entry i follows the pose of Colliders[i], so Colliders needs at least as many entries as
    /// Meshes.
    /// </summary>
    public Transform[] Meshes;
    public GameObject[] Lights;
    public GameObject[] BrakeLights;
    public AudioSource[] LightSwitchSound;
    public Slider BoostSlider;
    public AudioSource EngineSound;
    public float EngineSoundVolume;
    public float EnginePitchMinimum;
    public float EnginePitchMaximum;
    public float EnginePitchSensivity;
    public float Fuel = 100;
    public float FuelUsage;
    public float AirTime;
    public float DefaultSuspensionDistance;

	void Start ()
    {
        // This is captured before UpdateSuspension changes the colliders, so every later call
        // scales from the original distance instead of compounding on an already scaled one.
        DefaultSuspensionDistance = Colliders[0].suspensionDistance;
        UpdateSuspension();
    }
	
	void Update ()
    {
        UpdateWheelsPositions();
        AudioManagement();

        if(Active)
        {
            ControlTurning();
        }

        if (Active)
        {
            LightsManagement();
        }

        if (Active)
        {
            AirTimeManagement();
        }

        if (Active)
        {
            FuelManagement();
        }

        if (Active && CanAccelerate)
        {
            ControlAcceleration();
        }

        // This runs after ControlAcceleration, so going inactive or running out of fuel clears
        // motor torque but leaves brake torque as it was last set.
        if (Active == false || CanAccelerate == false)
        {
            StopAcceleration();
        }

        if (Active == false)
        {
            ResetSteering();
        }
    }

    /// <summary>
    /// Sets motor and brake torque per collider. With Brake/Reverse pressed, the car reverses when
    /// the average rpm is 0 or below and brakes otherwise. With it released, Accelerate drives
    /// forward at rpm 0 or above and brakes while rolling backward. When the boost slider is
    /// active, its value times the same axis is added. With ForwardTorque 300, a slider value of
    /// 100 and Accelerate at 0.5, forward motorTorque is 300*0.5 + 100*0.5 = 200.
    /// </summary>
    private void ControlAcceleration()
    {
        for (int axleCount = 0; axleCount < Colliders.Length; axleCount++)
        {
            if (BoostSlider.gameObject.activeSelf)
            {
                if (CrossPlatformInputManager.GetAxis("Brake/Reverse") > 0)
                {
                    if (MediumRPM() <= 0)
                    {
                        Colliders[axleCount].motorTorque = -ReverseTorque * CrossPlatformInputManager.GetAxis("Brake/Reverse") - BoostSlider.value * CrossPlatformInputManager.GetAxis("Brake/Reverse");
                        Colliders[axleCount].brakeTorque = 0;
                    }

                    else
                    {
                        Colliders[axleCount].motorTorque = 0;
                        Colliders[axleCount].brakeTorque = BrakeForce * CrossPlatformInputManager.GetAxis("Brake/Reverse") + BoostSlider.value * CrossPlatformInputManager.GetAxis("Brake/Reverse");
                    }
                }

                else if (MediumRPM() >= 0)
                {
                    Colliders[axleCount].motorTorque = ForwardTorque * CrossPlatformInputManager.GetAxis("Accelerate") + BoostSlider.value * CrossPlatformInputManager.GetAxis("Accelerate");
                    Colliders[axleCount].brakeTorque = 0;
                }

                else
                {
                    Colliders[axleCount].motorTorque = 0;
                    Colliders[axleCount].brakeTorque = BrakeForce * CrossPlatformInputManager.GetAxis("Accelerate") + BoostSlider.value * CrossPlatformInputManager.GetAxis("Accelerate");
                }
            }

            else
            {
                if (CrossPlatformInputManager.GetAxis("Brake/Reverse") > 0)
                {
                    if (MediumRPM() <= 0)
                    {
                        Colliders[axleCount].motorTorque = -ReverseTorque * CrossPlatformInputManager.GetAxis("Brake/Reverse");
                        Colliders[axleCount].brakeTorque = 0;
                    }

                    else
                    {
                        Colliders[axleCount].motorTorque = 0;
                        Colliders[axleCount].brakeTorque = BrakeForce * CrossPlatformInputManager.GetAxis("Brake/Reverse");
                    }
                }

                else if (MediumRPM() >= 0)
                {
                    Colliders[axleCount].motorTorque = ForwardTorque * CrossPlatformInputManager.GetAxis("Accelerate");
                    Colliders[axleCount].brakeTorque = 0;
                }

                else
                {
                    Colliders[axleCount].motorTorque = 0;
                    Colliders[axleCount].brakeTorque = BrakeForce * CrossPlatformInputManager.GetAxis("Accelerate");
                }
            }

            // A handbrake axis of exactly 1 overrides the brake torque chosen above and leaves
            // motor torque unchanged.
            if(CrossPlatformInputManager.GetAxis("HandBrake") == 1)
            {
                Colliders[axleCount].brakeTorque = HandBrakeForce;
            }
        }
    }

    /// <summary>
    /// The sign of this mean is used as the travel direction; rpm values of 100, 120, 80 and 100
    /// give 100.
    /// </summary>
    private float MediumRPM()
    {
        float TotalRPM = 0;

        for (int axleCount = 0; axleCount < Colliders.Length; axleCount++)
        {
            TotalRPM += Colliders[axleCount].rpm;
        }

        return TotalRPM / Colliders.Length;
    }

    private void ControlTurning()
    {
        for (int axleCount = 0; axleCount < TurningColliders.Length; axleCount++)
        {
            TurningColliders[axleCount].steerAngle = SteerAngle * CrossPlatformInputManager.GetAxis("Horizontal");
        }
    }

    public void StopAcceleration()
    {
        for (int axleCount = 0; axleCount < Colliders.Length; axleCount++)
        {
            Colliders[axleCount].motorTorque = 0;
        }
    }

    private void ResetSteering()
    {
        for (int axleCount = 0; axleCount < TurningColliders.Length; axleCount++)
        {
            TurningColliders[axleCount].steerAngle = 0;
        }
    }

    /// <summary>
    /// With v as the stored value and D as DefaultSuspensionDistance, every collider gets D +
    /// v*D*1.5 when v is 0 or more, and D + v*D*0.8 when v is negative. With D = 0.2, v = 1 gives
    /// 0.5 and v = -1 gives 0.04. A missing key reads as 0 and restores D.
    /// </summary>
    public void UpdateSuspension()
    {
        if (PlayerPrefs.GetFloat("Vehicle " + gameObject.name + " Suspension Distance Value") >= 0)
        {
            for (int axleCount = 0; axleCount < Colliders.Length; axleCount++)
            {
                Colliders[axleCount].suspensionDistance = DefaultSuspensionDistance + PlayerPrefs.GetFloat("Vehicle " + gameObject.name + " Suspension Distance Value") * DefaultSuspensionDistance * 1.5f;
            }
        }

        if (PlayerPrefs.GetFloat("Vehicle " + gameObject.name + " Suspension Distance Value") < 0)
        {
            for (int axleCount = 0; axleCount < Colliders.Length; axleCount++)
            {
                Colliders[axleCount].suspensionDistance = DefaultSuspensionDistance + PlayerPrefs.GetFloat("Vehicle " + gameObject.name + " Suspension Distance Value") * DefaultSuspensionDistance * 0.8f;
            }
        }
    }

    private void UpdateWheelsPositions()
    {
        for (int axleCount = 0; axleCount < Meshes.Length; axleCount++)
        {
            Vector3 Position;
            Quaternion Rotation;

            Colliders[axleCount].GetWorldPose(out Position, out Rotation);
            Meshes[axleCount].position = Position;
            Meshes[axleCount].rotation = Rotation;
        }
    }

    /// <summary>
    /// Pitch is EnginePitchMinimum plus the average rpm of the first four colliders times the
    /// sensitivity. The sign flips when the first wheel turns backward, so reversing also raises
    /// the pitch. With a minimum of 0.5, sensitivity 0.01 and an average of 100, pitch is 1.5. Only
    /// the upper limit is clamped. This needs at least four Colliders.
    /// </summary>
    private void AudioManagement()
    {
        if (Active && CanAccelerate)
        {
            if (Colliders[0].rpm >= 0)
            {
                EngineSound.pitch = EnginePitchMinimum + (Colliders[0].rpm + Colliders[1].rpm + Colliders[2].rpm + Colliders[3].rpm) / 4 * EnginePitchSensivity;
            }

            if (Colliders[0].rpm < 0)
            {
                EngineSound.pitch = EnginePitchMinimum + (Colliders[0].rpm + Colliders[1].rpm + Colliders[2].rpm + Colliders[3].rpm) / 4 * -EnginePitchSensivity;
            }

            if (EngineSound.pitch > EnginePitchMaximum)
            {
                EngineSound.pitch = EnginePitchMaximum;
            }

            EngineSound.volume = EngineSoundVolume;
        }

        else
        {
            EngineSound.volume = 0;
        }
    }

    /// <summary>
    /// Burns FuelUsage per second scaled by the Accelerate axis, plus the Brake/Reverse axis while
    /// rolling backward. It then sets CanAccelerate from whether fuel remains and floors Fuel at 0.
    /// With FuelUsage 2 and full throttle, 0.5 s uses 1 unit.
    /// </summary>
    private void FuelManagement()
    {
        Fuel -= CrossPlatformInputManager.GetAxis("Accelerate") * FuelUsage * Time.deltaTime;

        if(MediumRPM() < 0)
        {
            Fuel -= CrossPlatformInputManager.GetAxis("Brake/Reverse") * FuelUsage * Time.deltaTime;

        }

        if(Fuel > 0)
        {
            CanAccelerate = true;
        }

        if (Fuel <= 0)
        {
            CanAccelerate = false;
        }

        if (Fuel < 0)
        {
            Fuel = 0;
        }
    }

    /// <summary>
    /// With no wheel grounded, the time accumulates. From 4 seconds on, the achievement call
    /// repeats every frame until a grounded wheel or a collision resets the timer.
    /// </summary>
    private void AirTimeManagement()
    {
        int WheelsInsideRoad = 0;

        for (int axleCount = 0; axleCount < Colliders.Length; axleCount++)
        {
            if(Colliders[axleCount].isGrounded)
                {
                WheelsInsideRoad += 1;
            }
        }

        if (WheelsInsideRoad == 0)
        {
            AirTime += Time.deltaTime;

            if (AirTime >= 4)
            {
                GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Flying!");
            }
        }

        else
        {
            AirTime = 0;
        }
    }

    /// <summary>
    /// L or joystick button 4 toggles the first light object and plays its sound, so
    /// LightSwitchSound needs an entry whenever Lights has one. Brake lights show in the same cases
    /// where ControlAcceleration brakes: Brake/Reverse while moving forward, Accelerate while
    /// rolling backward, or any handbrake input.
    /// </summary>
    private void LightsManagement()
    {
        if (Input.GetKeyDown(KeyCode.L) || Input.GetKeyDown(KeyCode.JoystickButton4))
        {
            if (Lights.Length > 0)
            {
                Lights[0].SetActive(!Lights[0].activeSelf);
                LightSwitchSound[0].Play();
            }
        }

        if (BrakeLights.Length > 0)
        {
            if (CrossPlatformInputManager.GetAxis("Brake/Reverse") > 0 && MediumRPM() > 0 || CrossPlatformInputManager.GetAxis("Accelerate") > 0 && MediumRPM() < 0 || CrossPlatformInputManager.GetAxis("HandBrake") > 0)
            {
                BrakeLights[0].SetActive(true);
            }

            else
            {
                BrakeLights[0].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Refuels at ten times FuelUsage per second inside a GasStation trigger, whether or not the
    /// car is Active.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "GasStation")
        {
            if (Fuel < 100)
            {
                Fuel += FuelUsage * 10f * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Any ongoing collision, such as the body resting on something, counts as not airborne.
    /// </summary>
    private void OnCollisionStay(Collision col)
    {
        AirTime = 0;
    }
}
