/*
 * Sets the speed of the object tagged HeavyBallero and turns it, depending on which named trigger
 * object calls tinaTurneri. The name checks pick a speed, a sound and, for one object, a crocodile
 * jump. Every object except "1 (28)" then starts a coroutine that rotates the tagged object in ten
 * equal steps across physics updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrocoTurner : MonoBehaviour
{
    /// <summary>
    /// Total rotation in degrees about z, which turnmeon spreads over ten steps.
    /// </summary>
    public float howmuch; 
    /// <summary>
    /// Needs an Animator with a JUMP trigger; it is used only by the object named "1 (24)".
    /// </summary>
    public GameObject krokotiilikrokotiili; 

    public void tinaTurneri() { 
         
        if (this.gameObject.name == "1 (22)") {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0.136f; 
            this.gameObject.GetComponent<AudioSource>().Play();
        }
        if (this.gameObject.name == "1 (24)") {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0.2f;
            krokotiilikrokotiili.GetComponent<Animator>().SetTrigger("JUMP");
            this.gameObject.GetComponent<AudioSource>().Play();
        }
        // This else belongs to this check alone, so "1 (22)", "1 (24)" and any other name also
        // turn the object, while "1 (28)" only sets the speed.
        if (this.gameObject.name == "1 (28)") {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0.22f;
        } else {
            StartCoroutine(turnmeon()); 
        }
    }

    IEnumerator turnmeon() {
        // Ten rotations of howmuch/10 with nine physics-step waits between them; for howmuch = 90,
        // each step turns 9 degrees. The tagged object is looked up again on every step.
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f); 
        yield return new WaitForFixedUpdate(); 
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f); 
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f); 
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f); 
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f); 
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f); 
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10f);
    }
}
