/*
 * Shows a random hint and cross-fades random background images while scene 1 loads in the
 * background, feeding the load progress into a slider. Update times the image swaps, RandomImage
 * fades the images through each one's Animator, and the LoadScene coroutine runs alongside until
 * the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    public GameObject[] BackgroundImages;
    public float ImageDuration;
    private float CurrentDuration;
    public int CurrentImage;
    public Slider LoadingSlider;
    public Text HintText;
    public string[] Hints;

    // Start is called before the first frame update
    void Start()
    {
        HintText.text = Hints[Random.Range(0, Hints.Length)];
        StartCoroutine(LoadScene(1));
    }

    // Update is called once per frame
    void Update()
    {
        // CurrentDuration starts at 0, so the first frame shows an image at once; after that a
        // swap happens every ImageDuration seconds.
        if (CurrentDuration <= 0)
        {
            CurrentDuration = ImageDuration;
            RandomImage();
        }
        CurrentDuration -= Time.deltaTime;
    }

    void RandomImage()
    {
        int RandomValue = Random.Range(0, BackgroundImages.Length);
        // Rerolls while the pick matches the shown image; with a single image the check is
        // skipped, so it cannot recurse endlessly.
        if (RandomValue == CurrentImage && BackgroundImages.Length > 1)
        {
            RandomImage();
        }
        else
        {
            for (int i = 0; i < BackgroundImages.Length; i++)
            {
                BackgroundImages[i].GetComponent<Animator>().Play("BackgroundImageFadeOut");
            }
            BackgroundImages[RandomValue].GetComponent<Animator>().Play("BackgroundImageFadeIn");
            CurrentImage = RandomValue;
        }
    }

    IEnumerator LoadScene(int Index)
    {
        AsyncOperation Operation = SceneManager.LoadSceneAsync(Index);
        while (!(Operation.isDone))
        {
            LoadingSlider.value = Operation.progress;
            yield return null;
        }
    }
}
