/*
 * Loops a rocket flyby. Every TimeInterval seconds it snaps to StartPosition and becomes visible,
 * then moves along world +x at Speed while spinning about its local z axis, and stays hidden once
 * x reaches LimitPosition.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float TimeInterval;
    public float CurrentTime;
    public Vector3 StartPosition;
    public float LimitPosition;
    public float Speed, RotationSpeed;

    void Update()
    {
        CurrentTime += Time.deltaTime;
        if (CurrentTime >= TimeInterval)
        {
            CurrentTime = 0;
            transform.position = StartPosition;
            GetComponent<MeshRenderer>().enabled = true;
        }
        transform.Translate(Vector3.right * Speed * Time.deltaTime, Space.World);
        transform.Rotate(Vector3.forward * RotationSpeed * Time.deltaTime);
        if (transform.position.x >= LimitPosition)
        {
            GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
