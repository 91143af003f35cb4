/*
 * Dresses a character by showing the selected object from each of seven outfit arrays and hiding
 * the rest. Start either randomizes the selection or loads saved indices from PlayerPrefs, then
 * applies it with UpdateClothes and sets the Animator's Sit flag. The Change methods step one
 * index forward or backward with wraparound and reapply the outfit. Save writes all seven indices
 * back and completes an achievement. Face, glasses and hat are shown only when ShowFaceStuff is
 * true, and the hat also depends on the vehicle that CameraManagement reports.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
    public bool RandomStyle;
    public bool Sit;
    /// <summary>
    /// Closet sets this to false in first-person camera mode, and UpdateClothes then hides the
    /// face, glasses and hat.
    /// </summary>
    public bool ShowFaceStuff = true;
    /// <summary>
    /// When this is false, Randomize keeps the current hat index instead of picking a new one.
    /// </summary>
    public bool CanUseHat = true;

    public GameObject[] Faces;
    public GameObject[] Glasses;
    public GameObject[] Sweaters;
    public GameObject[] Pants;
    public GameObject[] Shoes;
    public GameObject[] Hats;
    public GameObject[] Skins;

    /// <summary>
    /// Each index must lie within its matching array before UpdateClothes runs, since that method
    /// indexes every array directly.
    /// </summary>
    public int CurrentFace;
    public int CurrentGlasses;
    public int CurrentSweater;
    public int CurrentPants;
    public int CurrentShoes;
    public int CurrentHat;
    public int CurrentSkin;

	void Start ()
    {
        if (RandomStyle == true)
        {
            Randomize();
        }

        else
        {
            // Missing keys read as 0, so a first run shows the first item of every array. Saved
            // values are used here without any range check.
            CurrentFace = PlayerPrefs.GetInt("CharacterFace");
            CurrentGlasses = PlayerPrefs.GetInt("CharacterGlasses");
            CurrentSweater = PlayerPrefs.GetInt("CharacterSweater");
            CurrentPants = PlayerPrefs.GetInt("CharacterPants");
            CurrentShoes = PlayerPrefs.GetInt("CharacterShoes");
            CurrentHat = PlayerPrefs.GetInt("CharacterHat");
            CurrentSkin = PlayerPrefs.GetInt("CharacterSkin");
        }

        UpdateClothes();

        // The Animator needs a bool parameter named Sit, and this flag is set only once here.
        GetComponent<Animator>().SetBool("Sit", Sit);
    }

    public void Save()
    {
        PlayerPrefs.SetInt("CharacterFace", CurrentFace);
        PlayerPrefs.SetInt("CharacterGlasses", CurrentGlasses);
        PlayerPrefs.SetInt("CharacterHat", CurrentHat);
        PlayerPrefs.SetInt("CharacterSweater", CurrentSweater);
        PlayerPrefs.SetInt("CharacterPants", CurrentPants);
        PlayerPrefs.SetInt("CharacterShoes", CurrentShoes);
        PlayerPrefs.SetInt("CharacterSkin", CurrentSkin);

        // Every save also reports the achievement through the PCUI on the object named Notebook.
        GameObject.Find("Notebook").GetComponent<PCUI>().CompleteAchievement("Looking Good!");
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so each pick is a valid index from
    /// 0 to Length-1.
    /// </summary>
    public void Randomize()
    {
        CurrentFace = Random.Range(0, Faces.Length);
        CurrentGlasses = Random.Range(0, Glasses.Length);
        CurrentSweater = Random.Range(0, Sweaters.Length);
        CurrentPants = Random.Range(0, Pants.Length);
        CurrentShoes = Random.Range(0, Shoes.Length);
        CurrentSkin = Random.Range(0, Skins.Length);

        if(CanUseHat == true)
        {
            CurrentHat = Random.Range(0, Hats.Length);
        }

        UpdateClothes();
    }

    /// <summary>
    /// Steps the face index and wraps it. With three faces, Next from 2 goes to 0 and Previous from
    /// 0 goes to 2. Any other string leaves the index alone but still wraps an out-of-range value
    /// before reapplying. The other Change methods follow the same pattern.
    /// </summary>
    public void ChangeFace(string Direction)
    {
        if (Direction == "Next")
        {
            CurrentFace += 1;
        }

        if (Direction == "Previous")
        {
            CurrentFace -= 1;
        }

        if (CurrentFace > Faces.Length - 1)
        {
            CurrentFace = 0;
        }

        if (CurrentFace < 0)
        {
            CurrentFace = Faces.Length - 1;
        }

        UpdateClothes();
    }

    public void ChangeGlasses(string Direction)
    {
        if (Direction == "Next")
        {
            CurrentGlasses += 1;
        }

        if (Direction == "Previous")
        {
            CurrentGlasses -= 1;
        }

        if (CurrentGlasses > Glasses.Length - 1)
        {
            CurrentGlasses = 0;
        }

        if (CurrentGlasses < 0)
        {
            CurrentGlasses = Glasses.Length - 1;
        }

        UpdateClothes();
    }

    public void ChangeHat(string Direction)
    {
        if (Direction == "Next")
        {
            CurrentHat += 1;
        }

        if (Direction == "Previous")
        {
            CurrentHat -= 1;
        }

        if (CurrentHat > Hats.Length - 1)
        {
            CurrentHat = 0;
        }

        if (CurrentHat < 0)
        {
            CurrentHat = Hats.Length - 1;
        }

        UpdateClothes();
    }

    public void ChangeSweater(string Direction)
    {
        if (Direction == "Next")
        {
            CurrentSweater += 1;
        }

        if (Direction == "Previous")
        {
            CurrentSweater -= 1;
        }

        if (CurrentSweater > Sweaters.Length - 1)
        {
            CurrentSweater = 0;
        }

        if (CurrentSweater < 0)
        {
            CurrentSweater = Sweaters.Length - 1;
        }

        UpdateClothes();
    }

    public void ChangePants(string Direction)
    {
        if (Direction == "Next")
        {
            CurrentPants += 1;
        }

        if (Direction == "Previous")
        {
            CurrentPants -= 1;
        }

        if (CurrentPants > Pants.Length - 1)
        {
            CurrentPants = 0;
        }

        if (CurrentPants < 0)
        {
            CurrentPants = Pants.Length - 1;
        }

        UpdateClothes();
    }

    public void ChangeShoes(string Direction)
    {
        if (Direction == "Next")
        {
            CurrentShoes += 1;
        }

        if (Direction == "Previous")
        {
            CurrentShoes -= 1;
        }

        if (CurrentShoes > Shoes.Length - 1)
        {
            CurrentShoes = 0;
        }

        if (CurrentShoes < 0)
        {
            CurrentShoes = Shoes.Length - 1;
        }

        UpdateClothes();
    }

    public void ChangeSkin(string Direction)
    {
        if (Direction == "Next")
        {
            CurrentSkin += 1;
        }

        if (Direction == "Previous")
        {
            CurrentSkin -= 1;
        }

        if (CurrentSkin > Skins.Length - 1)
        {
            CurrentSkin = 0;
        }

        if (CurrentSkin < 0)
        {
            CurrentSkin = Skins.Length - 1;
        }

        UpdateClothes();
    }

    /// <summary>
    /// Everything in all seven arrays is hidden first, so only the selected items remain visible
    /// after each change.
    /// </summary>
    public void UpdateClothes()
    {
        for (int ClothItems = 0; ClothItems < Faces.Length; ClothItems++)
        {
            Faces[ClothItems].SetActive(false);
        }

        for (int ClothItems = 0; ClothItems < Glasses.Length; ClothItems++)
        {
            Glasses[ClothItems].SetActive(false);
        }

        for (int ClothItems = 0; ClothItems < Hats.Length; ClothItems++)
        {
            Hats[ClothItems].SetActive(false);
        }

        for (int ClothItems = 0; ClothItems < Sweaters.Length; ClothItems++)
        {
            Sweaters[ClothItems].SetActive(false);
        }

        for (int ClothItems = 0; ClothItems < Pants.Length; ClothItems++)
        {
            Pants[ClothItems].SetActive(false);
        }

        for (int ClothItems = 0; ClothItems < Shoes.Length; ClothItems++)
        {
            Shoes[ClothItems].SetActive(false);
        }

        for (int ClothItems = 0; ClothItems < Skins.Length; ClothItems++)
        {
            Skins[ClothItems].SetActive(false);
        }

        // Body items are shown regardless of ShowFaceStuff.
        Sweaters[CurrentSweater].SetActive(true);
        Pants[CurrentPants].SetActive(true);
        Shoes[CurrentShoes].SetActive(true);
        Skins[CurrentSkin].SetActive(true);
        

        if (ShowFaceStuff == true)
        {
            Faces[CurrentFace].SetActive(true);
            Glasses[CurrentGlasses].SetActive(true);

            // If there is a current vehicle, the first entry of ActualVehicle decides through
            // Vehicle.CanUseHat. With no vehicle, the hat is shown.
            if (GameObject.Find("CameraCenter").GetComponent<CameraManagement>().ActualVehicle.Count > 0)
            {

                if (GameObject.Find("CameraCenter").GetComponent<CameraManagement>().ActualVehicle[0].GetComponent<Vehicle>().CanUseHat == true)
                {
                    Hats[CurrentHat].SetActive(true);
                }

                else
                {
                    Hats[CurrentHat].SetActive(false);
                }
            }

            else
            {
                Hats[CurrentHat].SetActive(true);
            }
        }

        else
        {
            Faces[CurrentFace].SetActive(false);
            Glasses[CurrentGlasses].SetActive(false);
            Hats[CurrentHat].SetActive(false);
        }
    }
}
