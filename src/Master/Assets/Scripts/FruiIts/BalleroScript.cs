/*
 * A ball hazard. Touching the player starts a lose rollback unless one is already running, and
 * SetRikki swaps the ball for its broken version.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BalleroScript : MonoBehaviour
{
    public GameObject rikki;
    public bool balleroGlow = true;
    private void Start()
    {

    }

    public void playSound()
    {
        GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetRikki()
    {
        // The collider is disabled along with the visuals, so the broken ball triggers no further
        // rollbacks.
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        rikki.SetActive(true);
        gameObject.GetComponent<Outline>().enabled = false;
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
    }
    void OnTriggerEnter2D(Collider2D handi)
    {
        if (handi.gameObject.tag == "Player")
        {
            // Both rollback flags must be false, so a hit during any rollback is ignored.
            if (handi.gameObject.GetComponent<RollBackPositions>().rollingback == false && handi.gameObject.GetComponent<RollBackPositions>().deathrollingback == false)
            {
                handi.gameObject.GetComponentInParent<RollBackPositions>().handcollide.StartLoseRollBack(false);
            }
        }
    }

}
