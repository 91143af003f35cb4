/*
 * Keeps a map camera 160 units above the tracked camera, looking straight down and turning with
 * its heading.
 */
using UnityEngine;

[System.Serializable]
public class MiniMap : MonoBehaviour {
	
	public Transform CameraWorks;
	
	public virtual void LateUpdate()
	{
		transform.position = new Vector3 (CameraWorks.position.x, 160, CameraWorks.position.z);
		transform.rotation = CameraWorks.rotation;
		
		Vector3 euler = transform.eulerAngles;
		// Forces pitch to straight down and roll to zero, keeping only the tracked yaw.
		euler.x = 90;
		transform.eulerAngles = euler;
		euler = transform.eulerAngles;
		euler.z = 0;
		transform.eulerAngles = euler;		
	}
}
