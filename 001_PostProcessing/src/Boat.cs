/*
 * Drives a floating boat from cross-platform input axes while CanControl is set, applying forward,
 * reverse, turning and tilting forces to its rigidbody, each scaled by frame time.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Boat : MonoBehaviour
{
    public bool CanControl;
    public float Speed;
    public float ReverseSpeed;
    public float TurnForce;
    public float TiltForce;
    public float FuelUsage;
    public float Fuel = 100;
    
    void Update()
    {
        if(CanControl)
        {
            // Forces apply only while the boat is at most one unit above the FloatingPhysics water
            // level, so input has no effect once the boat rises higher.
            if(transform.position.y <= GetComponent<FloatingPhysics>().WaterLevel + 1)
            {
                GetComponent<Rigidbody>().AddForce(transform.forward * CrossPlatformInputManager.GetAxis("Accelerate") * Speed * Time.deltaTime);
                GetComponent<Rigidbody>().AddForce(-transform.forward * CrossPlatformInputManager.GetAxis("Brake/Reverse") * ReverseSpeed * Time.deltaTime);
                GetComponent<Rigidbody>().AddRelativeTorque(transform.up * CrossPlatformInputManager.GetAxis("Horizontal") * TurnForce * Time.deltaTime);
                // The horizontal axis also adds a roll torque, so turning tilts the hull.
                GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * CrossPlatformInputManager.GetAxis("Horizontal") * TiltForce * Time.deltaTime);
            }
        }
    }
}
