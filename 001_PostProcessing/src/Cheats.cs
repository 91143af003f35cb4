/*
 * Handles cheat codes typed into an InputField. One built-in code adds 10000 cash, and any entry
 * matching CheatCodes toggles the GameObject at the same index in Objects, so the two arrays are
 * kept parallel. Outcomes start ShowFeedBack coroutines, and a success completes an achievement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cheats : MonoBehaviour
{
    public string[] CheatCodes;
    public GameObject[] Objects;

    public InputField InputField;
    public GameObject FeedBackScreen;
    public Text FeedBackText;

    public void EnterCheat()
    {
        switch (InputField.text)
        {
            // This is checked before the CheatCodes array, so it does not need to be listed there.
            case "d i n e r o":
                GetComponent<UserInterface>().AddCash(10000);
                StartCoroutine(ShowFeedBack(true, true, "dinero"));
                GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Cheater");

                break;

            default:
               
                for (int cheatCodesCount = 0; cheatCodesCount < CheatCodes.Length; cheatCodesCount++)
                {
                    if (InputField.text == CheatCodes[cheatCodesCount])
                    {
                        Objects[cheatCodesCount].SetActive(!Objects[cheatCodesCount].activeSelf);
                        StartCoroutine(ShowFeedBack(true, Objects[cheatCodesCount].activeSelf, InputField.text));
                        // Setting the counter to the array length ends the loop after the first
                        // match.
                        cheatCodesCount = CheatCodes.Length;
                        GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Cheater");
                    }

                    else
                    {
                        StartCoroutine(ShowFeedBack(false, Objects[cheatCodesCount].activeSelf, InputField.text));
                    }
                }

                InputField.text = string.Empty;

                break;
        }
    }

    /// <summary>
    /// Shows the message for two seconds of scaled time, then hides the screen. Active chooses
    /// between the Activated and Deactivated wording.
    /// </summary>
    IEnumerator ShowFeedBack(bool Success, bool Active, string Cheat)
    {
        FeedBackScreen.SetActive(true);

        if (Success == true && Active == true)
        {
            FeedBackText.text = "'" + Cheat + "'" + " Activated";
        }

        if (Success == true && Active == false)
        {
            FeedBackText.text = Cheat + " Deactivated";
        }

        if (Success == false)
        {
            FeedBackText.text = "Cheat Code Failed :/";
        }

        yield return new WaitForSeconds(2);

        FeedBackScreen.SetActive(false);
    }
}
