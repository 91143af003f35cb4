/*
 * Bobs the object between bounds set around its starting height while spinning it about its
 * vertical axis.
 */
using UnityEngine;

[System.Serializable]
public class CaraLindo : MonoBehaviour {
	public float FloatLevel = 1;
	public float Speed = 1;
	public float RotationSpeed = 1;
	public float Bottom;
	public float Top;
	public bool Up = true;
		
	public virtual void Start()
	{
		// With FloatLevel 1 and a start height of 5, the object moves between 4 and 6.
		Bottom = transform.position.y - FloatLevel;
		Top = transform.position.y + FloatLevel;
	}

	public virtual void Update ()
	{
		// Direction changes only after a bound is crossed, so the object overshoots by up to one
		// frame's step.
		if (transform.position.y > Top)
			Up = false;
		if (transform.position.y < Bottom)
			Up = true;
		
		if (Up == true)	
			transform.Translate(Vector3.up * Speed * Time.deltaTime);
		
		if (Up == false)
			transform.Translate(Vector3.down * Speed * Time.deltaTime);
		
		transform.Rotate(Vector3.up * RotationSpeed * Time.deltaTime);
	}
}
