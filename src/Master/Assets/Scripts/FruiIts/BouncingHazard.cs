/*
 * Bounces off anything it hits with an impulse in a random direction, its strength rerolled each
 * frame between 30 and 59.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BouncingHazard : MonoBehaviour
{
    private int random;
    // Update is called once per frame
    void Update()
    {
        random = Random.Range(30, 60);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        GetComponent<Rigidbody2D>().AddForce(Random.insideUnitCircle * random, ForceMode2D.Impulse);
    }
}
