/*
 * Awake stores the start position. moveCamera moves to the Player-tagged hand, clamped to plus or
 * minus offsetX and offsetY and keeping its own z, so with offsetX 5 a hand at x 8 gives x 5.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public float offsetX;
    public float offsetY;
    public Vector3 camerapospos;

    void Awake()
    {
        camerapospos = transform.position;
    }

    public void moveCamera()
    {
        Vector3 hand = GameObject.FindGameObjectWithTag("Player").transform.position;
        transform.position = new Vector3(Mathf.Clamp(hand.x, -offsetX, offsetX), Mathf.Clamp(hand.y, -offsetY, offsetY), transform.position.z);
    }

    public bool CheckMap()
    {
        return offsetX > 0 || offsetY > 0;
    }
}
