/*
 * Tints the Keyboard image a random opaque colour on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class RGBKeyboard : MonoBehaviour
{
    public Image Keyboard;

    public void RandomColor()
    {
        Keyboard.color = new Color(Random.value, Random.value, Random.value, 1);
    }
}
