/*
 * Third-person character controller. While CanMove, each frame sets Animator parameters from input
 * and grounding, then moves the Rigidbody by assigning its velocity along the camera-relative
 * input direction. Vertical velocity is kept so gravity and jumps still act, and while Ferry holds
 * an object that object's horizontal velocity is added so the character rides along. The
 * first-person camera anchor follows the head bone's pitch every frame, even when movement is off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour
{
    public float Speed;
    public float RotationSpeed;
    /// <summary>
    /// Recorded once at Start from the spawn position.
    /// </summary>
    public Vector3 StartPosition;
    public Vector3 DesiredDirection;
    public float JumpForce;
    public Transform FPVCameraPosition;
    public Transform HeadBone;
    /// <summary>
    /// Only the first element is read, for its horizontal Rigidbody velocity.
    /// </summary>
    public List<GameObject> Ferry;
    public CameraManagement CameraManagement;

    public bool CanMove = true;

    void Start()
    {
        StartPosition = transform.position;
    }

    void Update()
    {
        if (CanMove)
        {
            ControlAnimations();
            Control();
        }

        // Only pitch is copied from the head bone; the anchor's own yaw and roll are kept.
        FPVCameraPosition.localEulerAngles = new Vector3(HeadBone.localEulerAngles.x, FPVCameraPosition.localEulerAngles.y, FPVCameraPosition.localEulerAngles.z);
    }

    void ControlAnimations()
    {
        if (CrossPlatformInputManager.GetAxis("Horizontal") != 0 || CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            // Sprint (left shift or joystick button 8) scales the Walk parameter by 1.5. Example:
            // Speed 4 with full diagonal input, magnitude about 1.41, gives about 8.49.
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.JoystickButton8))
                GetComponent<Animator>().SetFloat("Walk", Speed * 1.5f * (new Vector2(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical")).magnitude));
            else
                GetComponent<Animator>().SetFloat("Walk", Speed * (new Vector2(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical")).magnitude));
        }
        else
            GetComponent<Animator>().SetFloat("Walk", 0);

        // Jump is set while airborne and also whenever world height is at or below 1.5.
        if (!Grounded() || transform.position.y <= 1.5f)
            GetComponent<Animator>().SetBool("Jump", true);
        else
            GetComponent<Animator>().SetBool("Jump", false);
    }

    void Control()
    {
        Vector3 CameraDirectionV = Camera.main.transform.forward * CrossPlatformInputManager.GetAxis("Vertical");
        Vector3 CameraDirectionH = Camera.main.transform.right * CrossPlatformInputManager.GetAxis("Horizontal");
        // Flattening keeps camera pitch from tilting movement; the vector is not renormalised, so
        // a pitched camera shortens the forward component.
        CameraDirectionV.y = 0;
        CameraDirectionH.y = 0;
        DesiredDirection = CameraDirectionV + CameraDirectionH;
        // Rotates only with input, so the character keeps its facing instead of looking along a
        // zero vector.
        if (CrossPlatformInputManager.GetAxis("Horizontal") != 0 || CrossPlatformInputManager.GetAxis("Vertical") != 0)
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(DesiredDirection), RotationSpeed * Time.deltaTime);
        // Sprinting doubles movement speed, while the animation parameter uses 1.5.
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.JoystickButton8))
        {
            if (Ferry.Count == 0)
                GetComponent<Rigidbody>().velocity = DesiredDirection * Speed * 2 + new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
            else
                GetComponent<Rigidbody>().velocity = DesiredDirection * Speed * 2 + new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0) + new Vector3(Ferry[0].GetComponent<Rigidbody>().velocity.x, 0, Ferry[0].GetComponent<Rigidbody>().velocity.z);
        }
        else
        {
            if (Ferry.Count == 0)
                GetComponent<Rigidbody>().velocity = DesiredDirection * Speed + new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
            else
                GetComponent<Rigidbody>().velocity = DesiredDirection * Speed + new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0) + new Vector3(Ferry[0].GetComponent<Rigidbody>().velocity.x, 0, Ferry[0].GetComponent<Rigidbody>().velocity.z);
        }

        // The timeScale check blocks jumps while the game is paused.
        if (Grounded() && Time.timeScale != 0)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0))
                GetComponent<Rigidbody>().AddForce(Vector3.up * JumpForce);
        }
    }

    public bool Grounded()
    {
        // The ray starts 0.3 above the pivot and reaches 0.35 down, so ground within 0.05 below
        // the pivot counts.
        return Physics.Raycast(transform.position + new Vector3(0, 0.3f, 0), -Vector3.up, 0.35f);
    }

    public void Sit(bool Value)
    {
        GetComponent<Animator>().SetBool("Sit", Value);
    }
}
