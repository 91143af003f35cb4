using UnityEngine;

/// <summary>
/// Open state is toggled and mirrored into the Animator's "Opened" bool, which drives the actual
/// motion.
/// </summary>
public class Door : MonoBehaviour
{
    public bool Opened;
    public Vector3 InteractionOffset;
    // Function Called when the player opens or closes the Door
    public void SwitchState()
    {
        Opened = !Opened;
        GetComponent<Animator>().SetBool("Opened", Opened);
    }
}
