/*
 * Flies toward the current waypoint each frame and advances to the next on entering any
 * waypoint-tagged trigger.
 */
using UnityEngine;

[System.Serializable]
public class AirShip : MonoBehaviour {
	public float Speed = 1;
	public GameObject[] Points;
	public int ActualPoint;
	
	public virtual void Update()
	{
		transform.LookAt(Points[ActualPoint].transform);		
		transform.Translate(Vector3.forward * Speed * Time.deltaTime);
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "AirShipPoint")
		{
			ActualPoint++;
			// With 4 points, index 3 steps to 4 and wraps to 0.
			if(ActualPoint > Points.Length-1)
				ActualPoint = 0;
		}
	}
}
