/*
 * Drives a car forward along its own facing each frame and keeps its four visual wheels matched to
 * their wheel colliders. It turns at trigger zones carrying its ID and returns to its spawn pose
 * when it leaves the border zone.
 */
using UnityEngine;

[System.Serializable]
public class AICar : MonoBehaviour
{
	public float Speed = 1;		
	public int ID = 1;
	/// <summary>
	/// Captured in Start so that leaving the border trigger can put the car back where it spawned.
	/// </summary>
	public Vector3 StartPosition;
	public Quaternion StartRotation;
	public GameObject BLM;
	public GameObject BRM;
	public GameObject FLM;
	public GameObject FRM;
	public GameObject BLC;
	public GameObject BRC;
	public GameObject FLC;
	public GameObject FRC;	
	/// <summary>
	/// Scratch output for GetWorldPose, overwritten for each wheel in turn.
	/// </summary>
	public Vector3 Pos;
	public Quaternion Quat;
	
	public virtual void Start()
	{
		StartPosition = transform.position;
		StartRotation = transform.rotation;
		// Lowers the centre of mass a quarter unit below the body origin, making the rigidbody
		// less prone to tipping.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.25f, 0);		
	}

	public virtual void Update ()
	{	
		BLC.GetComponent<WheelCollider>().GetWorldPose(out Pos, out Quat);
		BLM.transform.position = Pos;
		BLM.transform.rotation = Quat;
		
		BRC.GetComponent<WheelCollider>().GetWorldPose(out Pos, out Quat);
		BRM.transform.position = Pos;
		BRM.transform.rotation = Quat;
		
		FLC.GetComponent<WheelCollider>().GetWorldPose(out Pos, out Quat);
		FLM.transform.position = Pos;
		FLM.transform.rotation = Quat;		
		
		FRC.GetComponent<WheelCollider>().GetWorldPose(out Pos, out Quat);
		FRM.transform.position = Pos;
		FRM.transform.rotation = Quat;
				
		// Moves along the car's local forward axis; at Speed 1 this covers one unit per second
		// regardless of frame rate.
		transform.Translate(Vector3.forward * Speed * Time.deltaTime);		
	}
		
	public virtual void OnTriggerEnter(Collider other)
	{
		// Zone names are suffixed with the ID, so a car with ID 2 turns only at TurnRight2 or
		// TurnLeft2.
		if(other.gameObject.name == "TurnRight" + ID)
			transform.Rotate(0, 90, 0);
		
		if(other.gameObject.name == "TurnLeft" + ID)
			transform.Rotate(0, -90, 0);
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name == "BotBorderLimit")
		{
			transform.position = StartPosition;
			transform.rotation =StartRotation; 
		}
	}
	
}
