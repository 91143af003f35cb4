using UnityEngine;

public class OceanSoundCenter : MonoBehaviour
{
    public Transform CameraCenter;

    // Update is called once per frame
    void Update()
    {
        // Keeps this object's forward pointed at the camera center every frame.
        transform.LookAt(CameraCenter);
    }
}
