/*
 * Spins the object about its local forward axis at Speed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class LightHouse : MonoBehaviour {
	public float Speed = 1;
	public virtual void Update () 
	{	
		transform.Rotate(Vector3.forward * Speed * Time.deltaTime);
	}
}
