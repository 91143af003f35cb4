using UnityEngine;

/// <summary>
/// Drives local height toward Positions[CurrentPosition]; Positions must be non-empty, as it is
/// indexed directly.
/// </summary>
public class Elevator : MonoBehaviour
{
    public float[] Positions;
    public int CurrentPosition;
    public string CurrentDirection;
    public Transform CameraCenter;
    /// <summary>
    /// Snap band; a step of Speed times frame time wider than twice this can jump over it and
    /// oscillate.
    /// </summary>
    public float MinimumDistance;
    public float Speed = 1;
    // Update is called once per frame
    void Update()
    {
        //If the current position hasn't been reached by going down, go down
        if (transform.localPosition.y > Positions[CurrentPosition])
            transform.Translate(Vector3.up * -Speed * Time.deltaTime);

        //If the current position hasn't been reached by going up, go up
        if (transform.localPosition.y < Positions[CurrentPosition])
            transform.Translate(Vector3.up * Speed * Time.deltaTime);

        //If the elevevator is close to the target level
        if (transform.localPosition.y > Positions[CurrentPosition] - MinimumDistance && transform.localPosition.y < Positions[CurrentPosition] + MinimumDistance)
        {
            //Set position
            transform.localPosition = new Vector3(transform.localPosition.x, Positions[CurrentPosition], transform.localPosition.z);

            //If the camera is below the level height, go to the level beneath
            if (transform.position.y > CameraCenter.position.y + 2)
                CurrentPosition -= 1;

            //If the camera is above the level height, go to the level above
            if (transform.position.y < CameraCenter.position.y - 2)
                CurrentPosition += 1;

            //Set the target level
            if (CurrentPosition < 0)
                CurrentPosition = 0;

            // Keeps the index valid when following the camera past the top or bottom floor.
            if (CurrentPosition > Positions.Length - 1)
                CurrentPosition = Positions.Length - 1;

        }
    }

    /// <summary>
    /// Moves one floor along CurrentDirection, reversing at the ends; only two or three floors are
    /// handled.
    /// </summary>
    public void SwitchPosition()
    {
        if (Positions.Length == 3)
        {
            if (CurrentDirection == "up")
            {
                if (CurrentPosition == 0)
                    CurrentPosition = 1;
                else if (CurrentPosition == 1)
                    CurrentPosition = 2;
                else if (CurrentPosition == 2)
                    CurrentDirection = "down";
            }
            // Not an else, so flipping to "down" at the top still moves down in this call.
            if (CurrentDirection == "down")
            {
                if (CurrentPosition == 0)
                {
                    // Flip and recurse once so a call at the bottom still moves up.
                    CurrentDirection = "up";
                    SwitchPosition();
                }
                else if (CurrentPosition == 1)
                    CurrentPosition = 0;
                else if (CurrentPosition == 2)
                    CurrentPosition = 1;
            }
        }
        if (Positions.Length == 2)
        {
            if (CurrentDirection == "up")
            {
                if (CurrentPosition == 0)
                    CurrentPosition = 1;
                else if (CurrentPosition == 1)
                    CurrentDirection = "down";
            }
            if (CurrentDirection == "down")
            {
                if (CurrentPosition == 0)
                {
                    CurrentDirection = "up";
                    SwitchPosition();
                }
                else if (CurrentPosition == 1)
                    CurrentPosition = 0;
            }
        }
    }
}
