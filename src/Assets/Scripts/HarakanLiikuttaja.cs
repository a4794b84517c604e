/*
 * Once startit is called, moves along its own up axis by speed units every frame. Any trigger it
 * enters that has a CrocoTurner gets tinaTurneri called.
 */
using UnityEngine;

public class HarakanLiikuttaja : MonoBehaviour
{
    public float speed = 0.1f;
    private bool started;

    public void startit()
    {
        started = true;
    }

    void Update()
    {
        if (started)
        {
            transform.Translate(Vector3.up * speed);
        }
    }

    void OnTriggerEnter2D(Collider2D waypoint)
    {
        if (waypoint.GetComponent<CrocoTurner>())
        {
            waypoint.GetComponent<CrocoTurner>().tinaTurneri();
        }
    }
}
