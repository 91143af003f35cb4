/*
 * Keeps a sprite facing the camera transform and mirrors it horizontally once per second.
 */
using UnityEngine;

[System.Serializable]
public class CaraBonito : MonoBehaviour {
	
	public float FlipDelay;
	public Transform CameraWorks;
	
	public virtual void Update ()
	{
		transform.LookAt(CameraWorks);
		
		if (FlipDelay > 0)
			FlipDelay -= Time.deltaTime;
		
		if(FlipDelay <= 0)
		{		
			bool sprite = GetComponent<SpriteRenderer>().flipX;
					
			if (sprite == false)
				GetComponent<SpriteRenderer>().flipX = true;
						
			else if (sprite == true)
				GetComponent<SpriteRenderer>().flipX = false;
			
			// Restarts the countdown so the flip repeats every second; the inspector value only
			// delays the first flip.
			FlipDelay = 1;
		}
	}
}
