/*
 * Adds buoyancy to the Rigidbody. Below WaterLevel it pushes the body up in proportion to depth
 * and mass, switches to the heavier underwater drag and applies a torque against tilt. Above the
 * water it uses the lighter drag. Random upward wave impulses are added at random intervals.
 */
using UnityEngine;

public class FloatingPhysics : MonoBehaviour
{
    public float WaterLevel = 1.5f;
    public float FloatForce = 1500;
    public float RotationForce = -1;
    public float OverWaterDrag;
    public float OverWaterAngularDrag = 0.05f;
    public float UnderWaterDrag = 1;
    public float UnderWaterAngularDrag = 1;
    public float AngleX, AngleZ;
    public float WaveTime;
    public float MinWaveTime, MaxWaveTime;
    public float MinWaveForce, MaxWaveForce;
    void FixedUpdate()
    {
        // Nothing is applied while time is stopped.
        if(Time.timeScale > 0)
        {
            if (transform.position.y <= WaterLevel)
            {
                // Upward force = FloatForce * depth * mass / 50. For example, 1500 * 0.5 m * 1000
                // kg / 50 gives 15000.
                GetComponent<Rigidbody>().AddForce(Vector3.up * FloatForce * (WaterLevel - transform.position.y) * GetComponent<Rigidbody>().mass / 50);
                GetComponent<Rigidbody>().drag = UnderWaterDrag;
                GetComponent<Rigidbody>().angularDrag = UnderWaterAngularDrag;
                // Euler angles from 0 to 360 are mapped to −180..180, so 350 becomes −10. With the
                // default RotationForce of −1, the torque then works against the tilt in either
                // direction.
                if (transform.localEulerAngles.x > 180)
                {
                    AngleX = transform.localEulerAngles.x - 360;
                }
                else
                {
                    AngleX = transform.localEulerAngles.x;
                }
                if (transform.localEulerAngles.z > 180)
                {
                    AngleZ = transform.localEulerAngles.z - 360;
                }
                else
                {
                    AngleZ = transform.localEulerAngles.z;
                }
                GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(AngleX, 0, AngleZ) * RotationForce / 50);
            }
            else
            {
                GetComponent<Rigidbody>().drag = OverWaterDrag;
                GetComponent<Rigidbody>().angularDrag = OverWaterAngularDrag;
            }
            // WaveTime counts down by the physics step; when it reaches zero a random upward push
            // is applied and a new random wait is drawn.
            if(WaveTime <= 0)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up * Random.Range(MinWaveForce, MaxWaveForce));
                WaveTime = Random.Range(MinWaveTime, MaxWaveTime);
            }
            else
            {
                WaveTime -= Time.deltaTime;
            }
        }
    }
}
