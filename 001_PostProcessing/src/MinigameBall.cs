/*
 * Pays out and restarts the machine when the ball enters one of five named triggers, each paying
 * the TriggerPrizes entry at the trigger's number. It also kicks the ball along a jumper's forward
 * direction when it hits one. Machine.Activate puts the ball back at its start and shows the
 * launcher for another round.
 */
using UnityEngine;

public class MinigameBall : MonoBehaviour
{
    public Minigame Machine;
    public UserInterface UserInterface;
    public float JumperForce;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "MachineTrigger0")
        {
            UserInterface.AddCash(Machine.TriggerPrizes[0]);
            Machine.Activate();
        }

        if (other.gameObject.name == "MachineTrigger1")
        {
            UserInterface.AddCash(Machine.TriggerPrizes[1]);
            Machine.Activate();
        }

        if (other.gameObject.name == "MachineTrigger2")
        {
            UserInterface.AddCash(Machine.TriggerPrizes[2]);
            Machine.Activate();
        }

        if (other.gameObject.name == "MachineTrigger3")
        {
            UserInterface.AddCash(Machine.TriggerPrizes[3]);
            Machine.Activate();
        }

        if (other.gameObject.name == "MachineTrigger4")
        {
            UserInterface.AddCash(Machine.TriggerPrizes[4]);
            Machine.Activate();
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "MinigameJumper")
        {
            // The push is the jumper's forward axis times JumperForce, applied with the default
            // force mode.
            gameObject.GetComponent<Rigidbody>().AddForce(col.gameObject.transform.forward * JumperForce);
        }
    }
}
