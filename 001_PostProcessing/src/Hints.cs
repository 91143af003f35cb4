/*
 * Shows hints on a timeline, shows control hints for each vehicle type and shows first-purchase
 * pointers. CurrentTime advances only while hints are enabled: hint i is shown from Times[i] to
 * Times[i] + 6 seconds, and the index moves on once CurrentTime passes Times[i + 1]. Control hints
 * for the vehicle type in use are shown for its first 30 seconds, and the other types' hints are
 * hidden. Their timers reset when no vehicle is held. The pointers are shown until
 * PurchasedFirstVehicle is set, whether hints are enabled or not.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hints : MonoBehaviour
{
    public GameObject HintMenu;
    public Text HintText;
    public string[] KeyboardTexts, JoystickTexts;
    public float[] Times;
    public float CurrentTime;
    public int CurrentHint;
    public bool Enabled = true;
    public GameObject HintToggle;
    public GameObject[] FirstBuyPointers;
    public GameObject PCCarHint, PCHelicopterHint, PCPlaneHint, JoystickCarHint, JoystickHelicopterHint, JoystickPlaneHint;
    public float CarTime, HelicopterTime, PlaneTime;
    public GameObject CameraCenter;
    void Update()
    {
        if (Enabled == true)
        {
            CurrentTime += Time.deltaTime;
            // The text is set again every frame and chosen by whether a joystick is present, so
            // switching input device changes the wording of a hint already on screen. Times must
            // not be empty, and both text arrays must be at least as long as Times.
            if (CurrentTime > Times[CurrentHint])
            {
                if (Input.GetJoystickNames().Length > 0)
                {
                    ShowHint(JoystickTexts[CurrentHint]);
                }
                else
                {
                    ShowHint(KeyboardTexts[CurrentHint]);
                }
            }
            // After the six seconds, ShowHint and CloseHint both run every frame; the close comes
            // second, so the menu stays hidden. With Times[0] = 5, hint 0 is shown from 5 to 11
            // seconds.
            if (CurrentTime > Times[CurrentHint] + 6)
            {
                CloseHint();
            }
            // With Times {5, 20}, the index becomes 1 after 20 seconds, and hint 1 shows from 20
            // to 26 seconds. The last hint is never passed, so it stays closed after its six
            // seconds.
            if (CurrentHint < Times.Length - 1 && CurrentTime > Times[CurrentHint + 1])
            {
                if (CurrentHint < Times.Length - 1)
                {
                    CurrentHint++;
                }
                else
                {
                    CloseHint();
                }
            }
            if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle.Count > 0)
            {
                if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().IsACar)
                {
                    // The timer grows only while in a car and stops adding after it exceeds 30, so
                    // the hint shows for about 30 seconds spent in a car.
                    if(CarTime <= 30)
                    {
                        CarTime += Time.deltaTime;
                        if (Input.GetJoystickNames().Length == 0)
                        {
                            if (PCCarHint.activeSelf == false)
                            {
                                PCCarHint.SetActive(true);
                            }
                        }
                        else
                        {
                            if (JoystickCarHint.activeSelf == false)
                            {
                                JoystickCarHint.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        // After 30 seconds, the hint for the current input device is hidden.
                        if (Input.GetJoystickNames().Length == 0)
                        {
                            if (PCCarHint.activeSelf == true)
                            {
                                PCCarHint.SetActive(false);
                            }
                        }
                        else
                        {
                            if (JoystickCarHint.activeSelf == true)
                            {
                                JoystickCarHint.SetActive(false);
                            }
                        }
                    }
                    // The other vehicle types' hints are cleared every frame so only the current
                    // type's hint can show.
                    PCHelicopterHint.SetActive(false);
                    JoystickHelicopterHint.SetActive(false);
                    PCPlaneHint.SetActive(false);
                    JoystickPlaneHint.SetActive(false);
                }
                if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().IsAHelicopter)
                {
                    if(HelicopterTime <= 30)
                    {
                        HelicopterTime += Time.deltaTime;
                        if (Input.GetJoystickNames().Length == 0)
                        {
                            if (PCHelicopterHint.activeSelf == false)
                            {
                                PCHelicopterHint.SetActive(true);
                            }
                        }
                        else
                        {
                            if (JoystickHelicopterHint.activeSelf == false)
                            {
                                JoystickHelicopterHint.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (Input.GetJoystickNames().Length == 0)
                        {
                            if (PCHelicopterHint.activeSelf == true)
                            {
                                PCHelicopterHint.SetActive(false);
                            }
                        }
                        else
                        {
                            if (JoystickHelicopterHint.activeSelf == true)
                            {
                                JoystickHelicopterHint.SetActive(false);
                            }
                        }
                    }
                    PCCarHint.SetActive(false);
                    JoystickCarHint.SetActive(false);
                    PCPlaneHint.SetActive(false);
                    JoystickPlaneHint.SetActive(false);
                }
                if (CameraCenter.GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().IsAPlane)
                {
                    if(PlaneTime <= 30)
                    {
                        PlaneTime += Time.deltaTime;
                        if (Input.GetJoystickNames().Length == 0)
                        {
                            if (PCPlaneHint.activeSelf == false)
                            {
                                PCPlaneHint.SetActive(true);
                            }
                        }
                        else
                        {
                            if (JoystickPlaneHint.activeSelf == false)
                            {
                                JoystickPlaneHint.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (Input.GetJoystickNames().Length == 0)
                        {
                            if (PCPlaneHint.activeSelf == true)
                            {
                                PCPlaneHint.SetActive(false);
                            }
                        }
                        else
                        {
                            if (JoystickPlaneHint.activeSelf == true)
                            {
                                JoystickPlaneHint.SetActive(false);
                            }
                        }
                    }
                    PCCarHint.SetActive(false);
                    JoystickCarHint.SetActive(false);
                    PCHelicopterHint.SetActive(false);
                    JoystickHelicopterHint.SetActive(false);
                }
            }
            else
            {
                PCCarHint.SetActive(false);
                JoystickCarHint.SetActive(false);
                PCHelicopterHint.SetActive(false);
                JoystickHelicopterHint.SetActive(false);
                PCPlaneHint.SetActive(false);
                JoystickPlaneHint.SetActive(false);
                // Resetting the timers when no vehicle is held brings each control hint back for
                // another 30 seconds the next time that vehicle type is entered.
                CarTime = 0;
                HelicopterTime = 0;
                PlaneTime = 0;
            }
        }
        else
        {
            // Turning hints off also hides a hint that is on screen at the time, control hints
            // included.
            if (HintMenu.activeSelf == true)
            {
                HintMenu.SetActive(false);
            }
            PCCarHint.SetActive(false);
            JoystickCarHint.SetActive(false);
            PCHelicopterHint.SetActive(false);
            JoystickHelicopterHint.SetActive(false);
            PCPlaneHint.SetActive(false);
            JoystickPlaneHint.SetActive(false);
        }
        // PlayerPrefs.GetInt returns 0 when the key is missing, so a new save shows the pointers
        // until the flag is set to a non-zero value.
        if(PlayerPrefs.GetInt("PurchasedFirstVehicle") == 0)
        {
            for (int i = 0; i < FirstBuyPointers.Length; i++)
            {
                FirstBuyPointers[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < FirstBuyPointers.Length; i++)
            {
                FirstBuyPointers[i].SetActive(false);
            }
        }
    }
    void ShowHint(string Text)
    {
        HintMenu.SetActive(true);
        HintText.text = Text;
    }
    void CloseHint()
    {
        HintMenu.SetActive(false);
    }
    /// <summary>
    /// Only the flag changes here; Update hides the hints on its next frame, and the hint timeline
    /// stays paused while hints are off.
    /// </summary>
    public void ToggleHints(bool Toggle)
    {
        Enabled = Toggle;
    }
}
