/*
 * Holds the per-vehicle state for a set of vehicle kinds and switches the matching drive component
 * (Car, Helicopter, Boat or Plane) on and off through its flags. Awake restores purchase state and
 * chassis colour from PlayerPrefs keys built from the GameObject name, then calls Deactivate, so a
 * vehicle starts idle until Activate is called. While active, Update turns the steering wheel from
 * the horizontal input axis and shows the fuel warning. Each kind flag is checked on its own, so
 * every flag set to true runs its branch and needs its component present.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;

public class Vehicle : MonoBehaviour {

    public bool Active;
    public int Price;

    public bool IsACar;
    public bool IsABoat;
    public bool IsAHelicopter;
    public bool IsAPlane;

    public bool AutoReset = true;
    public Transform GaragePosition;

    public Vector3 CenterOfMass;
    public GameObject[] SmokeParticles;
    public Transform FocusPoint;
    public Transform FPVCameraPosition;
    public Transform[] SteeringWheel;
    public Transform CharacterPosition;

    public Transform Hand0Position;
    public Transform Hand1Position;

    public GameObject Chassis;
    public int MainColorIndex;
    public Color DefaultColor;

    public bool CanUseHat = true;

    public Vector3 InteractionOffset;

    public Transform EnterPosition;

    public GameObject FuelWarning;

    public float WaterLevel;
    public float UnderWaterDrag = 2;
    public float NormalDrag;

	/// <summary>
	/// PlayerPrefs.GetInt and GetFloat return 0 for keys never saved, so an unbought vehicle keeps
	/// its scene position and an uncustomised one keeps its material colour.
	/// </summary>
	void Awake () {
        if(PlayerPrefs.GetInt(gameObject.name + "Bought") == 1)
        {
            transform.position = GaragePosition.position;
            transform.rotation = GaragePosition.rotation;
        }
        // A saved alpha of zero is read the same as no saved colour, so the R, G and B values are
        // applied only when the stored alpha is non-zero.
        if(PlayerPrefs.GetFloat(gameObject.name + "Color(A)") != 0)
        {
            Chassis.GetComponent<MeshRenderer>().materials[MainColorIndex].color = new Color(PlayerPrefs.GetFloat(gameObject.name + "Color(R)"), PlayerPrefs.GetFloat(gameObject.name + "Color(G)"), PlayerPrefs.GetFloat(gameObject.name + "Color(B)"), PlayerPrefs.GetFloat(gameObject.name + "Color(A)"));
        }
        Deactivate();
	}

    void Start()
    {
        GetComponent<Rigidbody>().centerOfMass = CenterOfMass;
    }
	
	void Update () {
        // Boats are skipped, so only the other kinds switch between NormalDrag and UnderWaterDrag
        // when their pivot crosses WaterLevel.
        if (!IsABoat)
        {
            if(transform.position.y > WaterLevel)
            {
                GetComponent<Rigidbody>().drag = NormalDrag;
            }
            else
            {
                GetComponent<Rigidbody>().drag = UnderWaterDrag;
            }
        }
        if (Active)
        {
            // The wheel's local Z angle eases toward 90 + 90 × axis, so an axis of -1, 0 or 0.5
            // aims at 0, 90 or 135 degrees, closing a 3 × deltaTime fraction of the gap each
            // frame. Only the first wheel in the array turns.
            if(SteeringWheel.Length >0) SteeringWheel[0].transform.localEulerAngles = Vector3.Lerp(SteeringWheel[0].transform.localEulerAngles, new Vector3(SteeringWheel[0].transform.localEulerAngles.x, SteeringWheel[0].transform.localEulerAngles.y, 90 + 90 * CrossPlatformInputManager.GetAxis("Horizontal")), 3 * Time.deltaTime);

            if (IsACar)
            {
                // The warning appears at 20 or less, so a fuel of 20 shows it and 20.1 hides it.
                // The same threshold is used for each kind below.
                if(GetComponent<Car>().Fuel <= 20)
                {
                    FuelWarning.SetActive(true);
                }
                else
                {
                    FuelWarning.SetActive(false);
                }
            }
            if (IsAHelicopter)
            {
                if (GetComponent<Helicopter>().Fuel <= 20)
                {
                    FuelWarning.SetActive(true);
                }
                else
                {
                    FuelWarning.SetActive(false);
                }
            }
            if (IsABoat)
            {
                if (GetComponent<Boat>().Fuel <= 20)
                {
                    FuelWarning.SetActive(true);
                }
                else
                {
                    FuelWarning.SetActive(false);
                }
            }
            if (IsAPlane)
            {
                if (GetComponent<Plane>().Fuel <= 20)
                {
                    FuelWarning.SetActive(true);
                }
                else
                {
                    FuelWarning.SetActive(false);
                }
            }
        }
	}

    public void Activate()
    {
        if (IsACar)
        {
            GetComponent<Car>().Active = true;
            GetComponent<Car>().CanAccelerate = true;
        }
        if (IsAHelicopter)
        {
            GetComponent<Helicopter>().Active = true;
            GetComponent<Helicopter>().CanControl = true;
            // The helicopter's target height is set one unit above where it stands when entered.
            GetComponent<Helicopter>().DesiredHeight = transform.position.y + 1;
        }
        if (IsABoat)
        {
            GetComponent<Boat>().CanControl = true;
        }
        if (IsAPlane)
        {
            GetComponent<Plane>().Active = true;
            GetComponent<Plane>().CanControl = true;
            GetComponent<Plane>().HeightText.gameObject.SetActive(true);
        }
        // The capsule collider is turned off while driven and turned back on by Deactivate.
        GetComponent<CapsuleCollider>().enabled = false;
        // Only the first smoke particle object is toggled, here and in Deactivate.
        if (SmokeParticles.Length > 0)
        {
            SmokeParticles[0].SetActive(true);
        }
        Active = true;
    }

    /// <summary>
    /// Awake calls this for every vehicle, so the fields and components used here must be assigned
    /// even on vehicles that were never entered.
    /// </summary>
    public void Deactivate()
    {
        if (IsACar)
        {
            GetComponent<Car>().Active = false;
            GetComponent<Car>().CanAccelerate = false;
            GetComponent<Car>().StopAcceleration();
            if(GetComponent<Car>().BrakeLights.Length > 0)
            {
                GetComponent<Car>().BrakeLights[0].SetActive(false);
            }
        }
        if (IsAHelicopter)
        {
            GetComponent<Helicopter>().Active = false;
            GetComponent<Helicopter>().CanControl = false;
        }
        if (IsABoat)
        {
            GetComponent<Boat>().CanControl = false;
        }
        if (IsAPlane)
        {
            GetComponent<Plane>().Active = false;
            GetComponent<Plane>().CanControl = false;
            GetComponent<Plane>().HeightText.gameObject.SetActive(false);
            GetComponent<Plane>().HeightWarning.SetActive(false);
        }
        GetComponent<CapsuleCollider>().enabled = true;
        if (SmokeParticles.Length > 0)
        {
            SmokeParticles[0].SetActive(false);
        }
        Active = false;
    }

    /// <summary>
    /// The default colour, alpha included, is written back to PlayerPrefs. With a default alpha of
    /// zero, Awake will skip the colour on the next load.
    /// </summary>
    public void ResetCustomization()
    {
        PlayerPrefs.SetFloat(gameObject.name + "Color(R)", DefaultColor.r);
        PlayerPrefs.SetFloat(gameObject.name + "Color(G)", DefaultColor.g);
        PlayerPrefs.SetFloat(gameObject.name + "Color(B)", DefaultColor.b);
        PlayerPrefs.SetFloat(gameObject.name + "Color(A)", DefaultColor.a);
        Chassis.GetComponent<MeshRenderer>().materials[MainColorIndex].color = DefaultColor;

        if (IsACar)
        {
            // The car's saved suspension value is reset to 0 before UpdateSuspension is called.
            PlayerPrefs.SetFloat("Vehicle " + gameObject.name + " Suspension Distance Value", 0);
            GetComponent<Car>().UpdateSuspension();
        }
    }

    public void BackToGarage()
    {
        transform.position = GaragePosition.position;
        transform.rotation = GaragePosition.rotation;
        // Linear and angular velocity are zeroed so the vehicle carries no speed or spin out of
        // the move.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // ResetInertiaTensor makes the Rigidbody compute its inertia tensor again from its
        // colliders.
        GetComponent<Rigidbody>().ResetInertiaTensor();
    }

    /// <summary>
    /// Buying and selling differ only in the saved flag. Both send the vehicle back to the garage
    /// transform but leave its Rigidbody velocity as it is.
    /// </summary>
    public void Buy()
    {
        PlayerPrefs.SetInt(gameObject.name + "Bought", 1);
        transform.position = GaragePosition.position;
        transform.rotation = GaragePosition.rotation;
    }

    public void Sell()
    {
        PlayerPrefs.SetInt(gameObject.name + "Bought", 0);
        transform.position = GaragePosition.position;
        transform.rotation = GaragePosition.rotation;
    }

    /// <summary>
    /// Changes only the control flags. The Active flags and the collider stay as they are, unlike
    /// in Activate and Deactivate.
    /// </summary>
    public void AllowMovement(bool Value)
    {
        if (IsACar)
        {
            GetComponent<Car>().CanAccelerate = Value;
        }
        if (IsAHelicopter)
        {
            GetComponent<Helicopter>().CanControl = Value;
        }
        if (IsABoat)
        {
            GetComponent<Boat>().CanControl = Value;
        }
        if (IsAPlane)
        {
            GetComponent<Plane>().CanControl = Value;
        }
    }

    public void SetFuel(float Value)
    {
        if (IsACar)
        {
            GetComponent<Car>().Fuel = Value;
        }
        if (IsAHelicopter)
        {
            GetComponent<Helicopter>().Fuel = Value;
        }
        if (IsABoat)
        {
            GetComponent<Boat>().Fuel = Value;
        }
        if (IsAPlane)
        {
            GetComponent<Plane>().Fuel = Value;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // A Breakable object with no Rigidbody gets one first, so the push along this vehicle's
        // forward axis, 500 units of force in the default force mode, has a body to act on.
        if(col.gameObject.tag == "Breakable")
        {
            if (!col.gameObject.GetComponent<Rigidbody>())
            {
                col.gameObject.AddComponent<Rigidbody>();
            }
            col.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 500);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving the trigger named GameArea ends driving through the same path as Awake.
        if(other.gameObject.name == "GameArea")
        {
            Deactivate();
        }
    }
}
