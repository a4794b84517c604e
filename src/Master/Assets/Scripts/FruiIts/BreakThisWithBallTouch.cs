/*
 * Burns an object away when a ball tagged Ballero touches it, and can set a linked object alight
 * at the same time. canStart ensures the breaksoon coroutine runs only once per object. Over
 * twenty steps it fades the sprite and a set of flame sprites, then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BreakThisWithBallTouch : MonoBehaviour
{
    private Transform boo;
    public GameObject[] flames;
    public GameObject ThisBurnsToo;
    public bool canStart = true;
    public bool breakingbad = true;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D ballsy)
    {

        if (ballsy.gameObject.tag == "Ballero")
        {
            breakingbad = false;
            // The linked object is started here only if it has not started on its own. Its
            // canStart is then cleared so that its own trigger cannot start it again.
            if (ThisBurnsToo != null && ThisBurnsToo.GetComponent<BreakThisWithBallTouch>().canStart)
            {
                ThisBurnsToo.GetComponent<BreakThisWithBallTouch>().StartCoroutine(ThisBurnsToo.GetComponent<BreakThisWithBallTouch>().breaksoon());
                ThisBurnsToo.GetComponent<BreakThisWithBallTouch>().canStart = false;
            }
            if (canStart)
            {
                canStart = false;
                StartCoroutine(breaksoon());
            }

        }
    }
    IEnumerator breaksoon()
    {
        if (gameObject.GetComponent<Outline>())
        {
            gameObject.GetComponent<Outline>().StartDying();
        }
        canStart = false;
        gameObject.GetComponent<AudioSource>().Play();
        // Twenty steps of 0.086 seconds take about 1.7 seconds, and each even step lights one
        // inactive flame, ten in total.
        for (int i = 20; i > 0; i--)
        {
            if (i % 2 == 0)
            {
                bool searching = true;
                while (searching)
                {
                    int index = Random.Range(0, flames.Length);
                    if (flames[index].activeSelf == false)
                    {
                        // Each flame gets a random offset within a 0.235 radius and a scale from 1
                        // to 1.4. Its animation type is 1 or 2, because the integer Random.Range
                        // excludes its upper bound.
                        flames[index].transform.localPosition = Random.insideUnitCircle * .235f;
                        float scale = Random.Range(1, 1.4f);
                        flames[index].transform.localScale = new Vector3(scale, scale, 0);
                        int flameType = Random.Range(1, 3);
                        flames[index].SetActive(true);
                        flames[index].GetComponent<Animator>().SetInteger("Flame", flameType);
                        searching = false;
                    }
                    else
                    {
                        index = Random.Range(0, flames.Length);
                    }
                }
            }
            if (i == 17)
            {
                Destroy(transform.GetChild(0).gameObject);
            }
            // Alpha falls by 0.05 a step, from 1.0 at i = 20 down to 0.05 at i = 1, on the object
            // and on its flames.
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, .05f * i);
            for (int o = 0; o < 10; o++)
            {
                if (flames[o] != null)
                {
                    flames[o].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, .05f * i);
                }
            }
            yield return new WaitForSeconds(.086f);
        }
        Destroy(gameObject);
    }

}
