/*
 * Turns a map icon each late frame: fixed at DefaultRotation while the map is open, otherwise
 * following the minimap camera's yaw.
 */
using UnityEngine;

public class MapIcon : MonoBehaviour
{
    public Transform MiniMapCamera;
    public GameObject Map;
    public Vector3 DefaultRotation = new Vector3(90, 0, 0);

    void LateUpdate()
    {
        if (Map.activeSelf)
        {
            transform.eulerAngles = DefaultRotation;
        }
        else
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, MiniMapCamera.eulerAngles.y, transform.eulerAngles.z);
        }
    }
}
