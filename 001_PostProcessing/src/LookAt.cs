using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform Target;

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so the aim uses the target's position for this
        // frame.
        transform.LookAt(Target);
    }
}
