/*
 * Launches soda cans forward with a recoil push on the machine and keeps them in SODAS, oldest
 * first. Each shot trims the list back to MaxSodas, restarts a 60-second timer that clears every
 * can, and counts shots in PlayerPrefs toward achievements reported to the Notebook object's PCUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SodaMachine : MonoBehaviour
{
    public GameObject SodaPrefab;
    public Transform SodaSpawnPoint;
    public float Force;
    public float KnockbackForce;
    public List<GameObject> SODAS = new List<GameObject>();
    public int MaxSodas = 10;

    public void Shoot()
    {
        GameObject SodaCan = Instantiate(SodaPrefab, SodaSpawnPoint.position, SodaSpawnPoint.rotation);
        SodaCan.GetComponent<Rigidbody>().AddForce(SodaCan.transform.forward * Force);
        SODAS.Add(SodaCan);
        GetComponent<Rigidbody>().AddForce(transform.up * KnockbackForce);
        DeleteOldSodas();
        GetComponent<AudioSource>().Play();
        GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Refreshing!");
        // Stopping first leaves only the newest timer running, so the cans vanish 60 seconds after
        // the last shot.
        StopAllCoroutines();
        StartCoroutine(DeleteAllSodasWithDelay(60));
        // The counter stops rising at 500; from then on every shot reports the achievement.
        if (PlayerPrefs.GetInt("TotalSodas") >= 500)
        {
            GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Soda King");
        }
        else
        {
            PlayerPrefs.SetInt("TotalSodas", PlayerPrefs.GetInt("TotalSodas") + 1);
        }
    }
    /// <summary>
    /// Destroys the oldest can, then shifts each entry down one slot and drops the last, so 11 cans
    /// with MaxSodas 10 end as 10 in the same order.
    /// </summary>
    public void DeleteOldSodas()
    {
        if (SODAS.Count > MaxSodas)
        {
            Destroy(SODAS[0]);
            for (int i = 0; i < SODAS.Count; i++)
            {
                if (i == SODAS.Count - 1)
                {
                    SODAS.RemoveAt(i);
                }
                else
                {
                    SODAS[i] = SODAS[i + 1];
                }
            }
        }
    }

    public void DeleteAllSodas()
    {
        for (int i = 0; i < SODAS.Count; i++)
        {
            Destroy(SODAS[i]);
        }
        SODAS.Clear();
        Debug.Log("All Sodas Deleted");
    }

    IEnumerator DeleteAllSodasWithDelay(float Time)
    {
        yield return new WaitForSeconds(Time);
        DeleteAllSodas();
    }
}
