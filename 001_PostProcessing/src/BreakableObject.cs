/*
 * Remembers its starting pose and, on leaving the trigger named BreakableObjectReseter, snaps back
 * to it and removes its Rigidbody.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour
{
    public Vector3 StartPosition;
    public Quaternion StartRotation;
    void Start()
    {
        StartPosition = transform.position;
        StartRotation = transform.rotation;
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.name == "BreakableObjectReseter")
        {
            transform.position = StartPosition;
            transform.rotation = StartRotation;

            // Once the Rigidbody is removed, physics no longer moves the object from its restored
            // pose.
            Destroy(GetComponent<Rigidbody>());
        }
    }
}
