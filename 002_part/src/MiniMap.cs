using UnityEngine;

[System.Serializable]
public class MiniMap : MonoBehaviour {
	
	public Transform CameraWorks;
	
	public virtual void LateUpdate()
	{
		// Height is fixed at 160 while x and z track the target.
		transform.position = new Vector3 (CameraWorks.position.x, 160, CameraWorks.position.z);
		transform.rotation = CameraWorks.rotation;
		
		int orto = 90;
		int zera = 0;
		
		Vector3 euler = transform.eulerAngles;
		// Pitch is forced to 90 to look straight down and roll cleared, keeping only the target's
		// yaw.
		euler.x = orto;
		transform.eulerAngles = euler;
		euler = transform.eulerAngles;
		euler.z = zera;
		transform.eulerAngles = euler;		
	}
}
