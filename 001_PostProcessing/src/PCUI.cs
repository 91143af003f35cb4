/*
 * Runs an in-game computer screen with a vehicle shop, a vehicle manager, achievements, a progress
 * page and a store purchase hook. Persistent state lives in PlayerPrefs under keys such as
 * "<vehicle name>Bought", "Achievement <i> Complete" and "Race <id> Finished". Vehicles, Buttons,
 * ButtonCovers, PriceTags and the manager arrays share one index per vehicle, as the four
 * achievement arrays do per achievement. CalculateProgress sets target values that Update eases
 * the progress sliders toward while that page is shown. Buy, Sell and the Verify methods grant
 * achievements through CompleteAchievement.
 */
using UnityEngine;
using UnityEngine.UI;
using CI.WSANative.IAPStore;
using CI.WSANative.Dialogs;

public class PCUI : MonoBehaviour
{
    //Vehicles
    public GameObject[] Vehicles;
    //Races
    public GameObject[] Races;
    //Buttons
    public GameObject[] Buttons;
    /// <summary>
    /// Indexed like Vehicles: a cover replaces the buy button once that vehicle is bought.
    /// </summary>
    public GameObject[] ButtonCovers;
    public Text[] PriceTags;
    /// <summary>
    /// Manager items are shown for owned vehicles, and their covers for the rest.
    /// </summary>
    public GameObject[] VehicleManagerItems;
    public GameObject[] VehicleManagerCovers;
    //Achievements
    public Image[] Achievements;
    /// <summary>
    /// CompleteAchievement looks a name up here to get its index. That index also keys PlayerPrefs
    /// and picks the achievement's color and sprite.
    /// </summary>
    public string[] AchievementsNames;
    public Color[] AchievementsColors;
    public Image[] AchievementsBackgrounds;
    public Color UncompletedColor;
    public GameObject AchievementPopUp;
    public Image AchievementPopUpImage;
    public Text AchievementPopUpText;
    //Gears Collected
    public int GearsCollected;
    /// <summary>
    /// GearsCollected is loaded by UpdateGears; once it equals TotalGears, VerifyGearsProgress
    /// grants Gears!.
    /// </summary>
    public int TotalGears;
    //FeedBack
    public GameObject FeedBackScreen;
    public Text FeedBackText;
    //UI Interface Script
    public UserInterface UserInterface;
    //Page Name and URL Change
    public Text PageName;
    public Text URL;
    //Progression Page Content
    public Slider VehiclesSlider;
    public Slider RacesSlider;
    public Slider TotalProgressSlider;
    public Slider GearsSlider;
    public Slider AchievementsSlider;
    public Text RacesLabel;
    public Text VehiclesLabel;
    public Text TotalProgressLabel;
    public Text GearsLabel;
    public Text AchievementsLabel;
    public float SlidersSpeed = 1;
    public Color MinimumColor;
    public Color MaximumColor;
    public GameObject ProgressPage;
    /// <summary>
    /// These targets are set by CalculateProgress, each a 0 to 1 ratio that Update eases the
    /// matching slider toward.
    /// </summary>
    private float DesiredTotalProgressValue;
    private float DesiredGearsValue;
    private float DesiredAchievementsValue;
    private float DesiredRacesValue;
    private float DesiredVehiclesValue;
    //Sell Vehicle
    public GameObject SellMenu;
    public Text SellMenuPriceText;
    /// <summary>
    /// This is the index into Vehicles kept by OpenSellMenu for the later Sell confirmation.
    /// </summary>
    public int VehicleToSell;

    // Start is called before the first frame update
    void Start()
    {
        // Refreshes achievement colors, shop buttons, vehicle visibility and the gear count from
        // saved data.
        UpdateAchievements();
        UpdateVehicles();
        UpdateGears();
        //In-App Test
        WSANativeStore.EnableTestMode();
        WSANativeStore.ReloadSimulator();
    }

    // Update is called once per frame
    void Update()
    {
        // The easing runs only while the progress page is active. Lerp with SlidersSpeed *
        // deltaTime closes a fixed share of each gap per frame; for example, speed 1 at 60 fps
        // moves about 1/60 of the remaining distance.
        if (ProgressPage.activeSelf)
        {
            //Sliders
            RacesSlider.value = Mathf.Lerp(RacesSlider.value, DesiredRacesValue, SlidersSpeed * Time.deltaTime);
            VehiclesSlider.value = Mathf.Lerp(VehiclesSlider.value, DesiredVehiclesValue, SlidersSpeed * Time.deltaTime);
            GearsSlider.value = Mathf.Lerp(GearsSlider.value, DesiredGearsValue, SlidersSpeed * Time.deltaTime);
            AchievementsSlider.value = Mathf.Lerp(AchievementsSlider.value, DesiredAchievementsValue, SlidersSpeed * Time.deltaTime);
            // The total bar chases the average of the other four sliders' current values,
            // recomputed below each frame, so it trails them as they fill.
            TotalProgressSlider.value = Mathf.Lerp(TotalProgressSlider.value, DesiredTotalProgressValue, SlidersSpeed * Time.deltaTime);
            // Fill color blends from MinimumColor at 0 to MaximumColor at 1 by the slider's
            // current value.
            VehiclesSlider.fillRect.GetComponent<Image>().color = Color.Lerp(MinimumColor, MaximumColor, VehiclesSlider.value);
            RacesSlider.fillRect.GetComponent<Image>().color = Color.Lerp(MinimumColor, MaximumColor, RacesSlider.value);
            AchievementsSlider.fillRect.GetComponent<Image>().color = Color.Lerp(MinimumColor, MaximumColor, AchievementsSlider.value);
            GearsSlider.fillRect.GetComponent<Image>().color = Color.Lerp(MinimumColor, MaximumColor, GearsSlider.value);
            TotalProgressSlider.fillRect.GetComponent<Image>().color = Color.Lerp(MinimumColor, MaximumColor, TotalProgressSlider.value);
            // Shows one decimal place, so a value of 0.4567 reads 45.7%.
            TotalProgressLabel.text = (TotalProgressSlider.value * 100).ToString("F1") + "%";
            //Progress
            DesiredTotalProgressValue = (RacesSlider.value + VehiclesSlider.value + GearsSlider.value + AchievementsSlider.value) / 4;
        }
    }

    /// <summary>
    /// AchievementsColors and AchievementsBackgrounds must be at least as long as Achievements,
    /// since all three are indexed by i.
    /// </summary>
    public void UpdateAchievements()
    {
        for (int i = 0; i < Achievements.Length; i++)
        {
            if (PlayerPrefs.GetInt("Achievement " + i + " Complete") == 1)
            {
                Achievements[i].color = AchievementsColors[i];
                AchievementsBackgrounds[i].color = AchievementsColors[i];
            }
            else
            {
                Achievements[i].color = UncompletedColor;
                AchievementsBackgrounds[i].color = UncompletedColor;
            }
        }
    }

    public void UpdateVehicles()
    {
        for (int i = 0; i < Vehicles.Length; i++)
        {
            //Buttons
            if (PlayerPrefs.GetInt(Vehicles[i].name + "Bought") == 1)
            {
                Buttons[i].SetActive(false);
                ButtonCovers[i].SetActive(true);
                Vehicles[i].SetActive(true);
            }
            else
            {
                Buttons[i].SetActive(true);
                ButtonCovers[i].SetActive(false);
                Vehicles[i].SetActive(false);
            }

            //Manager
            if (PlayerPrefs.GetInt(Vehicles[i].name + "Bought") == 1)
            {
                VehicleManagerCovers[i].SetActive(false);
                VehicleManagerItems[i].SetActive(true);
            }
            else
            {
                VehicleManagerCovers[i].SetActive(true);
                VehicleManagerItems[i].SetActive(false);
            }

            // A Price of 2500, for example, reads $2500.
            PriceTags[i].text = "$" + Vehicles[i].GetComponent<Vehicle>().Price;
        }
    }

    public void UpdateGears()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never saved.
        GearsCollected = PlayerPrefs.GetInt("GearsCollected");
    }

    /// <summary>
    /// The last matching name wins. An unknown name leaves the index at 0, so the first achievement
    /// is used.
    /// </summary>
    public void CompleteAchievement(string Name)
    {
        int AchievementValue = 0;
        for (int i = 0; i < Achievements.Length; i++)
        {
            if (Name == AchievementsNames[i])
            {
                AchievementValue = i;
            }
        }

        // Saving and the pop-up happen only the first time, so calling this again for a completed
        // achievement does nothing.
        if (PlayerPrefs.GetInt("Achievement " + AchievementValue + " Complete") == 0)
        {
            PlayerPrefs.SetInt("Achievement " + AchievementValue + " Complete", 1);
            AchievementPopUp.GetComponent<Image>().color = AchievementsColors[AchievementValue];
            AchievementPopUpImage.sprite = Achievements[AchievementValue].sprite;
            AchievementPopUpImage.color = AchievementsColors[AchievementValue];
            AchievementPopUp.GetComponent<Animator>().Play("PopUp");
            AchievementPopUpText.text = Name;
        }
    }

    /// <summary>
    /// Racer needs every race in Races to have its finished key set, which is true at once when
    /// Races is empty. First Race is granted by the first call, and FinishedFirstRace is saved so
    /// that branch runs only once.
    /// </summary>
    public void VerifyRacesProgress()
    {
        //Verify Racer Achievement
        int AmountRacesFinished = 0;
        for (int i = 0; i < Races.Length; i++)
        {
            if (PlayerPrefs.GetInt("Race " + Races[i].GetComponent<Race>().RaceID + " Finished") == 1)
            {
                AmountRacesFinished += 1;
            }
        }
        if (AmountRacesFinished == Races.Length)
        {
            CompleteAchievement("Racer");
        }

        //Verify First Race
        if (PlayerPrefs.GetInt("FinishedFirstRace") == 0)
        {
            PlayerPrefs.SetInt("FinishedFirstRace", 1);
            CompleteAchievement("First Race");
        }
    }

    /// <summary>
    /// This uses the cached GearsCollected, not PlayerPrefs, so it reflects the last UpdateGears
    /// call or a direct assignment.
    /// </summary>
    public void VerifyGearsProgress()
    {
        //Verify Gears!
        if (GearsCollected == TotalGears)
        {
            CompleteAchievement("Gears!");
        }
    }

    /// <summary>
    /// Each ratio divides a count by its total; for example, 3 of 8 vehicles gives 0.375. Every
    /// slider is set back to 0 so Update animates each bar up from empty.
    /// </summary>
    public void CalculateProgress()
    {
        //Vehicles
        int Amount = 0;
        for (int i = 0; i < Vehicles.Length; i++)
        {
            if (PlayerPrefs.GetInt(Vehicles[i].name + "Bought") == 1)
            {
                Amount += 1;
            }
        }

        DesiredVehiclesValue = (float)Amount / Vehicles.Length;
        VehiclesSlider.value = 0;
        VehiclesLabel.text = Amount + "/" + Vehicles.Length;

        //Races
        int AmountRacesFinished = 0;
        for (int i = 0; i < Races.Length; i++)
        {
            if (PlayerPrefs.GetInt("Race " + Races[i].GetComponent<Race>().RaceID + " Finished") == 1)
            {
                AmountRacesFinished += 1;
            }
        }

        DesiredRacesValue = (float)AmountRacesFinished / Races.Length;
        RacesSlider.value = 0;
        RacesLabel.text = AmountRacesFinished + "/" + Races.Length;

        //Achievements
        int AmountAchievementsCompleted = 0;
        for (int i = 0; i < Achievements.Length; i++)
        {
            if (PlayerPrefs.GetInt("Achievement " + i + " Complete") == 1)
            {
                AmountAchievementsCompleted += 1;
            }
        }

        DesiredAchievementsValue = (float)AmountAchievementsCompleted / Achievements.Length;
        AchievementsSlider.value = 0;
        AchievementsLabel.text = AmountAchievementsCompleted + "/" + Achievements.Length;

        //Gears
        DesiredGearsValue = (float)GearsCollected / TotalGears;
        GearsSlider.value = 0;
        GearsLabel.text = GearsCollected + "/" + TotalGears;
        TotalProgressSlider.value = 0;
    }

    #region Buying
    public void Buy(int Index)
    {
        // Affordability is checked before anything changes. On success the vehicle is shown and
        // bought, its button is covered and cash is deducted. PurchasedFirstVehicle is also set,
        // which Minigame.Activate requires.
        if(UserInterface.Cash >= Vehicles[Index].GetComponent<Vehicle>().Price)
        {
            Vehicles[Index].SetActive(true);
            Vehicles[Index].GetComponent<Vehicle>().Buy();
            Buttons[Index].SetActive(false);
            ButtonCovers[Index].SetActive(true);
            ShowFeedBack("Success!");
            UserInterface.RemoveCash(Vehicles[Index].GetComponent<Vehicle>().Price);
            PlayerPrefs.SetInt("PurchasedFirstVehicle", 1);
            CompleteAchievement("First Purchase");
        }
        else
        {
            ShowFeedBack("Insufficient Cash!");
        }

        //Verify Collector Achievement
        int Amount = 0;
        // Collector is rechecked after every attempt, even a failed one. The count reads
        // PlayerPrefs, so a just-bought vehicle counts only once its Bought flag is saved.
        for (int i = 0; i < Vehicles.Length; i++)
        {
            if (PlayerPrefs.GetInt(Vehicles[i].name + "Bought") == 1)
            {
                Amount += 1;
            }
        }
        if (Amount == Vehicles.Length)
        {
            CompleteAchievement("Collector");
        }
    }
    #endregion

    #region Vehicle Manager
    /// <summary>
    /// The feedback is shown whether or not the vehicle is owned.
    /// </summary>
    public void BringVehicleToGarage(int Index)
    {
        if (PlayerPrefs.GetInt(Vehicles[Index].name + "Bought") == 1)
        {
            Vehicles[Index].GetComponent<Vehicle>().BackToGarage();
        }
        ShowFeedBack("Success!");
    }

    /// <summary>
    /// Selling needs at least two owned vehicles, so one always remains. The quoted price is half
    /// of Price, and focus goes to the object named No after either outcome.
    /// </summary>
    public void OpenSellMenu(int Index)
    {
        int Amount = 0;
        for (int i = 0; i < Vehicles.Length; i++)
        {
            if (PlayerPrefs.GetInt(Vehicles[i].name + "Bought") == 1)
            {
                Amount += 1;
            }
        }
        if (Amount > 1)
        {
            SellMenu.SetActive(true);
            SellMenuPriceText.text = "$" + Vehicles[Index].GetComponent<Vehicle>().Price / 2;
            VehicleToSell = Index;
        }
        else
        {
            ShowFeedBack("You can not sell the only vehicle you own.");
        }
        GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("No")); 
    }

    /// <summary>
    /// Ownership is checked again, so a second Sell on the same index pays nothing. Selling refunds
    /// half the price and resets customization, then UpdateVehicles hides the vehicle and restores
    /// its buy button.
    /// </summary>
    public void Sell()
    {
        if (PlayerPrefs.GetInt(Vehicles[VehicleToSell].name + "Bought") == 1)
        {
            PlayerPrefs.SetInt(Vehicles[VehicleToSell].name + "Bought", 0);
            UserInterface.AddCash(Vehicles[VehicleToSell].GetComponent<Vehicle>().Price / 2);
            Vehicles[VehicleToSell].GetComponent<Vehicle>().ResetCustomization(); 
        }
        UpdateVehicles();
    }
    #endregion

    #region Page Manager
    public void ChangePageName(string str)
    {
        PageName.text = str;
    }

    public void ChangeURL(string str)
    {
        URL.text = str;
    }
    #endregion

    #region FeedBack
    /// <summary>
    /// Opens the shared feedback screen that Buy, BringVehicleToGarage and OpenSellMenu report
    /// through, focusing the object named OK.
    /// </summary>
    public void ShowFeedBack(string Text)
    {
        FeedBackScreen.SetActive(true);
        FeedBackText.text = Text;
        GameObject.Find("UserInterface").GetComponent<UserInterface>().SelectButton(GameObject.Find("OK"));
    }
    #endregion

    #region In-App Purchase and Store

    /// <summary>
    /// Purchase is attempted only when a non-empty product list comes back. On success every
    /// vehicle gets its Price added as cash and Buy called, through the static
    /// UserInterface.instance. The global:: prefix tells that type apart from the UserInterface
    /// field of the same name.
    /// </summary>
    public void BuyProductIAP(string id)
    {
        //Get all products from windows store for the given IAP
        WSANativeStore.GetProductListings(products =>
        {
            //Check if we get any products back or not
            if (products != null && products.Count > 0)
            {
                //Purchase product from listings
                WSANativeStore.PurchaseProduct(id, (WSAPurchaseResult result) =>
                {
                    //Check if purchase successful
                    if (result.Status == WSAPurchaseResultStatus.Succeeded)
                    {
                        WSANativeDialog.ShowDialog("Purchased", "YAY");

                        foreach (GameObject Veh in Vehicles)
                        {
                            global::UserInterface.instance.AddCash(Veh.GetComponent<Vehicle>().Price);
                            Veh.GetComponent<Vehicle>().Buy();
                        }
                    }
                    else
                    {
                        WSANativeDialog.ShowDialog("Not Purchased", "NAY");
                    }
                });
            }
        });
    }

    #endregion
}
