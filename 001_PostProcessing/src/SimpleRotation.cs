/*
 * Spins the object each frame by Rotation, in degrees per second.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour
{
    public Vector3 Rotation;

    void Update()
    {
        transform.Rotate(Rotation * Time.deltaTime);
    }
}
