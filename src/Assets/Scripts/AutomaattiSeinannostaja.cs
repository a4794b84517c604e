/*
 * Lowers a platform when either of two nuts or a bolt enters its trigger, and raises it back when
 * that piece leaves. Separately, it lifts a second object in one go: once on the first nut
 * landing, and once more when both nuts are down. Trigger enter and exit set a direction for each
 * piece, but start that piece's coroutine only when its step counter rests at an end, so a
 * coroutine already moving just reverses on its next frame. The counters, the directions and the
 * 'laskee' flags are state shared by the trigger handlers and the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AutomaattiSeinannostaja : MonoBehaviour {
    public GameObject gear1;
    public GameObject gear2;
    public GameObject gear3;
    public GameObject nut1;
    public GameObject nut2;
    public GameObject bolt;
    public GameObject hissitama;
    public GameObject hissituo;
    /// <summary>
    /// True while that piece is inside the trigger, so a repeated enter or exit for the same piece
    /// does not restart its motion.
    /// </summary>
    private bool boltlaskee;
    private bool nut1laskee;
    private bool nut2laskee;
    /// <summary>
    /// Step counters for each piece, from 0 (platform up) to until (platform down); a lowering
    /// coroutine keeps looping only while its counter is strictly between the two.
    /// </summary>
    private int dothisN1;
    private int dothisN2;
    private int dothisB;
    /// <summary>
    /// One-shot flags, so each lift of hissituo happens at most once per instance.
    /// </summary>
    private bool nostatot1 = true; 
    private bool nostatot2 = true; 
    private int until = 20;
    /// <summary>
    /// +1 lowers and -1 raises; the coroutines read it on every step, so changing it reverses a
    /// motion already running.
    /// </summary>
    private int suuntaN1 = 1; 
    private int suuntaN2 = 1;
    private int suuntaB = 1;
    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject == nut1 && !nut1laskee) {
            nut1.transform.SetParent(hissitama.transform);
            nut1laskee = true;
            suuntaN1 = 1;
            // A coroutine is started only from rest at the top; if one is still rising, the
            // direction change above reverses it, and starting another would move the platform
            // twice per frame.
            if (dothisN1 == 0) {
                dothisN1++;
                StartCoroutine(lasketataN1());
            }
        } else if (collision.gameObject == nut2 && !nut2laskee) {
            nut2.transform.SetParent(hissitama.transform);
            nut2laskee = true;
            suuntaN2 = 1;
            if (dothisN2 == 0) {
                dothisN2++;
                StartCoroutine(lasketataN2());
            }
        } else if (collision.gameObject == bolt && !boltlaskee) {
            bolt.transform.SetParent(hissitama.transform);
            boltlaskee = true;
            suuntaB = 1;
            if (dothisB == 0) {
                dothisB++;
                StartCoroutine(lasketataB());
            }
        }

        // Bolt contacts are excluded, so only nuts trigger lifts: the first nut down starts the
        // first lift, and the second nut down while the first is still down starts the second.
        if (nut1laskee || nut2laskee) {
            if (nostatot1 && collision.gameObject != bolt) {
                StartCoroutine(nostatota1());
            }
        }
        if (nut1laskee && nut2laskee && nostatot2 && collision.gameObject != bolt) { 
            StartCoroutine(nostatota2());
        }
    }
    IEnumerator nostatota1() {
        hissituo.GetComponent<AudioSource>().Play();
        // The flag is cleared before the first yield, and StartCoroutine runs code up to that
        // yield at once, so a second trigger in the same frame sees it false.
        nostatot1 = false;          //ALLA OLEVAT ON RUUVINPYÖRITYS ANIMAATIOT
        gear1.GetComponent<Animator>().SetTrigger("SPINME");
        gear2.GetComponent<Animator>().SetTrigger("SPINME");
        gear3.GetComponent<Animator>().SetTrigger("SPINME");
        yield return new WaitForEndOfFrame();
        // 45 steps of 0.095 raise hissituo by 4.275 units in total, one step per frame.
        for (int i = 0; i < 45; i++) {
            hissituo.transform.Translate(Vector3.up * 0.095f);
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator nostatota2() {
        hissituo.GetComponent<AudioSource>().Play();
        gear1.GetComponent<Animator>().SetTrigger("SPINME");
        gear2.GetComponent<Animator>().SetTrigger("SPINME");
        gear3.GetComponent<Animator>().SetTrigger("SPINME");
        nostatot2 = false;
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < 45; i++) {
            hissituo.transform.Translate(Vector3.up * 0.095f);
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator lasketataN1() {
        // Trace: on enter the counter goes from 0 to 1 with direction +1, so 19 frames move 0.05
        // down each (0.95 units) until it reaches 20. On exit it is set to 19 with direction -1,
        // and 19 frames move back up until it reaches 0.
        while (dothisN1 < until && dothisN1 > 0) {
            yield return new WaitForEndOfFrame();
            hissitama.transform.Translate(Vector3.down * (0.05f * suuntaN1));
            dothisN1 = dothisN1 + suuntaN1;
        }
    }
    IEnumerator lasketataN2() {
        while (dothisN2 < until && dothisN2 > 0) {
            yield return new WaitForEndOfFrame();
            hissitama.transform.Translate(Vector3.down * (0.05f * suuntaN2));
            dothisN2 = dothisN2 + suuntaN2;
        }
    }
    IEnumerator lasketataB() {
        while (dothisB < until && dothisB > 0) {
            yield return new WaitForEndOfFrame();
            // The bolt moves the platform much less: 19 steps of 0.006 give 0.114 units.
            hissitama.transform.Translate(Vector3.down * (0.006f * suuntaB));
            dothisB = dothisB + suuntaB;
        }
    } 
    public void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject == nut1 && nut1laskee) {
            suuntaN1 = -1;
            nut1laskee = false;
            // Restart only when fully down, because the lowering coroutine has already ended
            // there; mid-way, the running coroutine picks up the -1 direction and reverses. The
            // decrement puts the counter back inside the loop's range.
            if (dothisN1 == until) {
                dothisN1--;
                StartCoroutine(lasketataN1());
            }
        }
        else if (collision.gameObject == nut2 && nut2laskee) {
            suuntaN2 = -1;
            nut2laskee = false;
            if (dothisN2 == until) {
                dothisN2--;
                StartCoroutine(lasketataN2());
            }
        }
        else if (collision.gameObject == bolt && boltlaskee) {
            suuntaB = -1;
            boltlaskee = false;
            if (dothisB == until) {
                dothisB--;
                StartCoroutine(lasketataB());
            }
        }
    }
}
