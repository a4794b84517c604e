/*
 * Holds the hand's movement settings. The stop and start methods only switch movementon, and each
 * turn call rotates about z by turnspeed degrees, 3.5 by default, positive for left.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour
{
    public float speed = 0.05f;
    public float turnspeed = 3.5f;
    public float kertoin = 1f;
    public float kertoin1 = 1f;
    public bool movementon;

    public void SetVelocityZero()
    {
        movementon = false;
    }

    public void StartTheDamnThing()
    {
        movementon = true;
    }

    public void TurnLeft()
    {
        transform.Rotate(0, 0, turnspeed);
    }

    public void TurnRight()
    {
        transform.Rotate(0, 0, -turnspeed);
    }
}
