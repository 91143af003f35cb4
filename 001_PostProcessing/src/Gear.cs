/*
 * Tracks a collectible gear through PlayerPrefs. Start sends an already collected gear to its
 * garage spot and disables its spin, collider and this script. Collect does the same, then saves
 * the flag, raises the collected count and asks the Notebook's PCUI to check progress.
 */
using UnityEngine;

public class Gear : MonoBehaviour
{
    public Transform GaragePosition;
    public PCUI PCUI;
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a gear that has never been saved, so it stays in the
        // world.
        if(PlayerPrefs.GetInt("Gear " + gameObject.name + " Collected") == 1)
        {
            transform.position = GaragePosition.position;
            transform.rotation = GaragePosition.rotation;
            GetComponent<SimpleRotation>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
            GetComponent<Gear>().enabled = false;
        }
    }
    public void Collect()
    {
        PlayerPrefs.SetInt("Gear " + gameObject.name + " Collected", 1);
        transform.position = GaragePosition.position;
        transform.rotation = GaragePosition.rotation;
        GetComponent<SimpleRotation>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<Gear>().enabled = false;
        // The count is raised on the PCUI field, but the progress check is called on the PCUI
        // found on the object named Notebook.
        PCUI.GearsCollected += 1;
        PlayerPrefs.SetInt("GearsCollected", PCUI.GearsCollected);
        GameObject.Find("Notebook").GetComponent<PCUI>().VerifyGearsProgress();
    }
}
