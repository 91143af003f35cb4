/*
 * Pushes a rigidbody forward each frame, turns it gradually toward the current point, and moves on
 * to the next point when it enters that point's trigger.
 */
using UnityEngine;

public class AirShip : MonoBehaviour
{
    public float Speed;
    public GameObject[] Points;
    public int CurrentPoint;
    public Transform PointPointer;
    public float RotationSpeed;

    void Update()
    {
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * Speed);
        PointPointer.LookAt(Points[CurrentPoint].transform);
        transform.rotation = Quaternion.Lerp(transform.rotation, PointPointer.rotation, RotationSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Points[CurrentPoint])
        {
            CurrentPoint += 1;
            // After the last point the index wraps back to 0, so the route loops forever.
            if (CurrentPoint > Points.Length - 1) CurrentPoint = 0;
        }
    }
}
