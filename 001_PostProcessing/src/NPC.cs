/*
 * Walks a pedestrian through a graph of NPCWalkPoint objects found by name. Each frame it turns
 * smoothly toward its target, moves forward at a random speed and jumps at random intervals.
 * Reaching the target picks one of that point's NextOptions. Being stuck against anything but
 * streets or terrain for five seconds sends it back to its start with a fresh random target.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public GameObject Target;
    public float Speed;
    public float TurningSpeed;
    public Transform TargetPointer;
    public Vector3 StartPosition;
    public float CollisionTime;
    public float CurrentJumpTime;
    public float MinimumJumpForce = 1500;
    public float MaximumJumpForce = 5000;
    public float MinimumJumpTime = 10;
    public float MaximumJumpTime = 30;
    // Start is called before the first frame update
    void Start()
    {
        Speed = Random.Range(0.6f, 3f); 
        StartPosition = transform.position;
        // Random.Range with ints excludes the max, so only points 1 to 29 are chosen.
        Target = GameObject.Find("NPCWalkPoint (" + Random.Range(1, 30) + ")");
    }

    // Update is called once per frame
    void Update()
    {
        TargetPointer.LookAt(Target.transform);
        transform.rotation = Quaternion.Lerp(transform.rotation, TargetPointer.rotation, TurningSpeed * Time.deltaTime);
        transform.Translate(Vector3.forward * Speed * Time.deltaTime);
        GetComponent<Animator>().SetFloat("Walk", Speed);
        CurrentJumpTime -= Time.deltaTime;
        // With CurrentJumpTime at zero, the first jump fires on the first frame; later jumps wait
        // 10 to 30 seconds by default.
        if (CurrentJumpTime <= 0)
        {
            CurrentJumpTime = Random.Range(MinimumJumpTime, MaximumJumpTime);
            GetComponent<Rigidbody>().AddForce(Vector3.up * Random.Range(MinimumJumpForce, MaximumJumpForce));
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Target)
        {
            // Only the current target counts, so passing through other walk points does not change
            // the route.
            Target = other.gameObject.GetComponent<NPCWalkPoint>().NextOptions[Random.Range(0, other.gameObject.GetComponent<NPCWalkPoint>().NextOptions.Length)];
        }
    }

    private void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag != "Streets" && col.gameObject.name != "Terrain")
        {
            CollisionTime += Time.deltaTime;
            if(CollisionTime >= 5)
            {
                transform.position = StartPosition;
                Target = GameObject.Find("NPCWalkPoint (" + Random.Range(1, 30) + ")");
                CollisionTime = 0;
            }
        }
    }

    private void OnCollisionExit(Collision col)
    {
        // Leaving any collider resets the timer, including streets and terrain.
        CollisionTime = 0;
    }
}
