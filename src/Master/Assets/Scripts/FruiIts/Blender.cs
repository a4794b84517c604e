/*
 * A blender trigger that turns fruit into smoothie points. A matching fruit plays the blend sound
 * and animation, and starts the yellow or red layer's animation by fruit name. It then awards
 * points through PointsScript and is destroyed shortly after.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Blender : MonoBehaviour
{
    public GameObject puna;
    public GameObject kelta;
    AudioSource blenda;
    // Use this for initialization
    void Start()
    {
        blenda = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D fruit)
    {
        StartSomethingSilly(fruit);
    }

    public void StartSomethingSilly(Collider2D fruit)
    {

        // Only objects tagged CollusionFruit with no RollBackPositions above them count, so a
        // fruit still held by the player is not blended.
        if (fruit.gameObject.tag == "CollusionFruit" && !fruit.GetComponentInParent<RollBackPositions>())
        {
            blenda.Play();
            if (fruit.GetComponentInParent<RollBackPositions>())
            {
                fruit.GetComponentInParent<RollBackPositions>().grabber.DropObject();
            }
            gameObject.GetComponent<Animator>().SetTrigger("Blendaa");
            if (fruit.gameObject.name == "banana" || fruit.gameObject.name == "pineapple")
            {
                kelta.GetComponent<Animator>().SetTrigger("blend");
            }
            if (fruit.gameObject.name == "strawberry_box")
            {
                puna.GetComponent<Animator>().SetTrigger("blend");
            }

            PointsScript.instance.SmoothiePoints(fruit.gameObject);
            // Disabling the fruit's collider keeps it from triggering again during the 0.13
            // seconds before it is destroyed, while its own animation plays.
            fruit.GetComponent<Animator>().enabled = true;
            fruit.GetComponent<PolygonCollider2D>().enabled = false;
            Destroy(fruit.gameObject, 0.13f);
        }
    }
}
