/*
 * Every Interval seconds, switches off all Lights and turns on one picked at random from indices 0
 * to 2, so Lights needs at least three entries.
 */
using UnityEngine;

public class Semaphore : MonoBehaviour
{
    public GameObject[] Lights;
    public float Interval;
    public float CurrentTime;

    void Update()
    {
        if (CurrentTime > Interval)
        {
            for (int i = 0; i < Lights.Length; i++)
            {
                Lights[i].SetActive(false);
            }
            Lights[Random.Range(0, 3)].SetActive(true);
            CurrentTime = 0;
        }
        CurrentTime += Time.deltaTime;
    }
}
