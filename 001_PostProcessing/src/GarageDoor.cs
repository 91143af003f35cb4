/*
 * Each frame, eases the object's local position toward the opened or closed position, as the
 * Opened flag selects.
 */
using UnityEngine;

public class GarageDoor : MonoBehaviour
{
    public Vector3 ClosedPosition;
    public Vector3 OpenedPosition;
    public bool Opened;
    public float Speed = 1;
    // Update is called once per frame
    void Update()
    {
        // Each frame covers the fraction Speed*deltaTime of the remaining gap, so the door slows
        // as it nears its target.
        if (Opened == true)
            transform.localPosition = Vector3.Lerp(transform.localPosition, OpenedPosition, Speed * Time.deltaTime);

        if (Opened != true)
            transform.localPosition = Vector3.Lerp(transform.localPosition, ClosedPosition, Speed * Time.deltaTime);
    }
}
