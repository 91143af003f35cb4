/*
 * Sends the ferry to TargetID at no cost: a moving ferry is redirected, and a docked ferry starts
 * only if it is elsewhere.
 */
using UnityEngine;

public class FerryCaller : MonoBehaviour
{
    public Ferry Ferry;
    public int TargetID;
    public void Call()
    {
        if (Ferry.Moving)
        {
            Ferry.CurrentTarget = TargetID;
        }
        else if (Ferry.CurrentTarget != TargetID)
        {
            Ferry.CurrentTarget = TargetID;
            Ferry.Moving = true;
        }
    }
}
