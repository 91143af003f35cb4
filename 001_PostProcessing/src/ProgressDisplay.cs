/*
 * Counts the races whose Finished flag is set and writes "Completed Races: n/total"; this runs
 * once at Start, and UpdateTexts can be called again to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressDisplay : MonoBehaviour
{
    public Vehicle[] Vehicles;
    public Race[] Races;
    public int FoundVehicles;
    public int CompletedRaces;
    public Text VehiclesText;
    public Text RacesText;

    private void Start()
    {
        UpdateTexts();
    }

    public void UpdateTexts()
    {
        FoundVehicles = 0;
        CompletedRaces = 0;
        for(int i = 0; i < Races.Length; i++)
        {
            if (Races[i].Finished)
                CompletedRaces += 1;
        }
        VehiclesText.text = string.Empty;
        RacesText.text = "Completed Races: " + CompletedRaces + "/" + Races.Length;
    }
}
