/*
 * Moves a physics-driven ferry between Point0 and Point1. SwitchTarget takes the fare, flips
 * CurrentTarget and sets Moving. Update closes both ramps while the ferry is moving and opens only
 * the ramp for the current target once it has stopped. It also re-aims two pointer transforms at
 * the points. LateUpdate turns the ferry toward the pointer for its target, FixedUpdate pushes it
 * along its local axis, and OnTriggerEnter clears Moving when the ferry reaches the target point.
 */
using UnityEngine;

public class Ferry : MonoBehaviour
{
    public int Price;
    public int CurrentTarget;
    public Transform Point0, Point1, Point0Pointer, Point0PointerChild, Point1Pointer;
    public float ForwardForce, RotationSpeed;
    public bool Moving;
    public GameObject Ramp0, Ramp1;
    public UserInterface UserInterface;
    void Update()
    {
        if (Moving)
        {
            Ramp0.GetComponent<Animator>().SetBool("Opened", false);
            Ramp1.GetComponent<Animator>().SetBool("Opened", false);
        }
        if (!Moving)
        {
            if (CurrentTarget == 0)
            {
                Ramp0.GetComponent<Animator>().SetBool("Opened", true);
                Ramp1.GetComponent<Animator>().SetBool("Opened", false);
            }
            if (CurrentTarget == 1)
            {
                Ramp0.GetComponent<Animator>().SetBool("Opened", false);
                Ramp1.GetComponent<Animator>().SetBool("Opened", true);
            }
        }
        // Both pointers are moved onto the ferry and aimed at their point at the pointer's own
        // height, so their heading stays level.
        Point0Pointer.position = transform.position;
        Point1Pointer.position = transform.position;
        Point0Pointer.LookAt(new Vector3(Point0.position.x, Point0Pointer.position.y, Point0.position.z));
        Point1Pointer.LookAt(new Vector3(Point1.position.x, Point1Pointer.position.y, Point1.position.z));
    }
    void LateUpdate()
    {
        if (CurrentTarget == 0 && Moving)
        {
            // Target 0 steers by Point0PointerChild, while target 1 steers by Point1Pointer
            // directly.
            transform.rotation = Quaternion.Lerp(transform.rotation, Point0PointerChild.rotation, RotationSpeed * Time.deltaTime);
        }
        if (CurrentTarget == 1 && Moving)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Point1Pointer.rotation, RotationSpeed * Time.deltaTime);
        }
    }
    void FixedUpdate()
    {
        if (CurrentTarget == 0 && Moving)
        {
            // Target 0 is pushed along local −z and target 1 along +z, each frame for as long as
            // Moving is set.
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * -ForwardForce);
        }
        if (CurrentTarget == 1 && Moving)
        {
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * ForwardForce);
        }
    }
    public void SwitchTarget()
    {
        // Requests are ignored while the ferry is under way, and also when cash is below Price.
        if (!Moving)
        {
            if (UserInterface.Cash >= Price)
            {
                if (CurrentTarget == 0)
                {
                    CurrentTarget = 1;
                }
                else
                {
                    CurrentTarget = 0;
                }
                Moving = true;
                GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Traveller");
                UserInterface.RemoveCash(Price);
            }
        }
    }
    /// <summary>
    /// Only the trigger of the current target stops the ferry; touching the other point on the way
    /// has no effect.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (CurrentTarget == 0)
        {
            if (other.gameObject.transform == Point0)
            {
                Moving = false;
            }
        }
        if (CurrentTarget == 1)
        {
            if (other.gameObject.transform == Point1)
            {
                Moving = false;
            }
        }
    }
}
