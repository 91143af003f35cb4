/*
 * Toggles a menu by firing the animator's Open trigger when the menu's scale is zero and Close
 * otherwise, and opens given URLs.
 */
using UnityEngine;

public class SocialLinks : MonoBehaviour
{
    public Animator animator;
    public GameObject socialLinksMenu;

    public void SwitchMenu()
    {
        if (socialLinksMenu.transform.localScale == Vector3.zero)
        {
            animator.SetTrigger("Open");
        }
        else
        {
            animator.SetTrigger("Close");
        }
    }

    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
