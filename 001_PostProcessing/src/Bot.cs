/*
 * Runs an AI car in one of two modes, chosen by the length of RaceToFollow. With no race, it
 * steers away from obstacles using left and right raycast sensors. With exactly one race, it
 * steers toward that race's checkpoints in order. Each physics step, both modes feed
 * FakeHorizontalInput into the front wheel steer angle, drive the wheels at a constant random
 * torque, and move the hands onto their anchor points. Collision callbacks build up a stuck timer,
 * and trigger callbacks reset the car or open and close garage doors.
 */
using UnityEngine;

public class Bot : MonoBehaviour
{
    public Race[] RaceToFollow;
    public int CurrentCheckpoint;

    public float Speed;
    public float MinSpeed;
    public float MaxSpeed;
    public float SteerAngle;
    public float FakeHorizontalInput;
    public float FakeAccelerateInput;

    public Transform LeftSensor;
    public Transform FrontSensor;
    public Transform RightSensor;
    public float SensorMaxDistance;

    private RaycastHit LeftHit;
    private RaycastHit RightHit;

    public WheelCollider[] WheelColliders;
    public Transform[] WheelMeshes;

    public Vector3 CenterOfMass;
    public float LeftDetection;
    public float RightDetection;

    public Vector3 StartPosition;
    public Quaternion StartRotation;

    /// <summary>
    /// Radius within which a checkpoint counts as reached.
    /// </summary>
    public float CheckpointDistance = 3;
    /// <summary>
    /// Seconds spent in contact with anything other than streets or vehicles. After more than 5 it
    /// clears, and in free-roam mode it also resets the car.
    /// </summary>
    public float CollisionTime;

    public GameObject[] SteeringWheel;
    public Transform Hand0Position;
    public Transform Hand1Position;
    public Transform Hand0;
    public Transform Hand1;
    public bool CanUseHat = true;
    public Animator CharacterAnimator;

    private void Awake()
    {
        GetComponent<Rigidbody>().centerOfMass = CenterOfMass;
        StartPosition = transform.position;
        StartRotation = transform.rotation;
        // The speed is picked once per bot and used as the motor torque on every wheel.
        Speed = Random.Range(MinSpeed, MaxSpeed);
        CharacterAnimator.gameObject.GetComponent<CharacterManager>().CanUseHat = CanUseHat;
    }
    
    private void FixedUpdate()
    {
        UpdateWheelMeshes();
        Hand0.position = Hand0Position.position;
        Hand0.rotation = Hand0Position.rotation;
        Hand1.position = Hand1Position.position;
        Hand1.rotation = Hand1Position.rotation;

        CharacterAnimator.SetBool("Sit", true);

        if (RaceToFollow.Length == 0)
        {
            if (Physics.Raycast(LeftSensor.position, LeftSensor.forward, out LeftHit, SensorMaxDistance))
            {
                // Closeness maps linearly from 1 at the sensor to 0 at the maximum range. For
                // example, with a range of 10, a hit at 4 gives 0.6.
                LeftDetection = Mathf.Lerp(1, 0, LeftHit.distance / SensorMaxDistance);
            }

            if (Physics.Raycast(RightSensor.position, RightSensor.forward, out RightHit, SensorMaxDistance))
            {
                RightDetection = Mathf.Lerp(1, 0, RightHit.distance / SensorMaxDistance);

            }

            if (Physics.Raycast(RightSensor.position, RightSensor.forward, SensorMaxDistance))
            {

            }
            else
            {
                // Only when neither sensor hits are the input and both detections cleared.
                // Otherwise the last detection values persist.
                if (Physics.Raycast(LeftSensor.position, LeftSensor.forward, SensorMaxDistance))
                {

                }
                else
                {
                    FakeHorizontalInput = 0;
                    LeftDetection = 0;
                    RightDetection = 0;
                }
            }

            // The closer side wins: a left hit gives positive input and a right hit gives negative
            // input. When both are equal, the previous input is kept.
            if (LeftDetection > RightDetection)
            {
                FakeHorizontalInput = LeftDetection;
            }

            if (RightDetection > LeftDetection)
            {
                FakeHorizontalInput = -RightDetection;
            }

            // The wheel's z angle eases toward 90 + 90 × input. An input of 1 targets 180 and an
            // input of -1 targets 0.
            if (SteeringWheel.Length > 0)
                SteeringWheel[0].transform.localEulerAngles = Vector3.Lerp(
                    SteeringWheel[0].transform.localEulerAngles,
                    new Vector3(SteeringWheel[0].transform.localEulerAngles.x, SteeringWheel[0].transform.localEulerAngles.y, 90 + 90 * FakeHorizontalInput),
                    3 * Time.deltaTime);
        }

        if (RaceToFollow.Length == 1)
        {
            // Lateral offset divided by distance gives a value in [-1, 1]. A checkpoint 3 units to
            // the right at a distance of 5 gives 0.6.
            FakeHorizontalInput = transform.InverseTransformPoint(RaceToFollow[0].Checkpoints[CurrentCheckpoint].transform.position).x / Vector3.Distance(transform.position, RaceToFollow[0].Checkpoints[CurrentCheckpoint].transform.position);

            if (Vector3.Distance(transform.position, RaceToFollow[0].Checkpoints[CurrentCheckpoint].transform.position) < CheckpointDistance)
            {
                // At the last checkpoint the index stays put, and only the race's RaceTime is
                // zeroed.
                if (CurrentCheckpoint < RaceToFollow[0].Checkpoints.Length - 1) CurrentCheckpoint++;
                else
                    RaceToFollow[0].RaceTime = 0;
            }
        }

        // Only the first two wheel colliders steer.
        WheelColliders[0].steerAngle = FakeHorizontalInput * SteerAngle;
        WheelColliders[1].steerAngle = FakeHorizontalInput * SteerAngle;

        if (CollisionTime > 5)
        {
            if (RaceToFollow.Length == 0)
            {
                transform.position = StartPosition;
                transform.rotation = StartRotation;
            }
            CollisionTime = 0;
        }
    }
    /// <summary>
    /// WheelColliders needs at least as many entries as WheelMeshes, because both arrays are
    /// indexed together.
    /// </summary>
    private void UpdateWheelMeshes()
    {
        Vector3 _pos;
        Quaternion _quat;
        for (int i = 0; i < WheelMeshes.Length; i++)
        {
            WheelColliders[i].GetWorldPose(out _pos, out _quat);
            WheelMeshes[i].position = _pos;
            WheelMeshes[i].rotation = _quat;
            WheelColliders[i].motorTorque = Speed;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Leaving the trigger named BotArea snaps the bot back to its spawn pose.
        if (other.gameObject.name == "BotArea")
        {
            transform.position = StartPosition;
            transform.rotation = StartRotation;
        }

        if (other.gameObject.GetComponent<GarageDoor>())
        {
            other.gameObject.GetComponent<GarageDoor>().Opened = false;
        }
    }
    private void OnCollisionStay(Collision col)
    {
        // Contact with street-tagged objects or objects carrying a Vehicle component does not
        // count toward being stuck.
        if (col.gameObject.tag != "Streets" && col.gameObject.GetComponent<Vehicle>() == false) CollisionTime += Time.deltaTime;
    }
    private void OnCollisionExit(Collision col)
    {
        // Ending any collision clears the timer, even one that was counted.
        CollisionTime = 0;
    }
    private void OnTriggerStay(Collider other)
    {
        // The door is held open for as long as the bot stays in its trigger. OnTriggerExit closes
        // it again.
        if (other.gameObject.GetComponent<GarageDoor>())
        {
            other.gameObject.GetComponent<GarageDoor>().Opened = true;
        }
    }
}
