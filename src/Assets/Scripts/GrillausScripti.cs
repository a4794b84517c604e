/*
 * Grills up to three food items while they lie on this trigger. Entering locks an item and
 * highlights it, leaving makes it draggable again, and NYRILLATAAN starts a loop that scores each
 * item still on the grill. The three bool flags are the state shared by the trigger handlers and
 * the rillaaja coroutine. The coroutine clears an item's flag and its reference once that item has
 * been scored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrillausScripti : MonoBehaviour
{
    public GameObject maissi;
    public GameObject varras;
    public GameObject kana;
    public bool kanabool;
    public bool varrasbool;
    public bool maissibool;
    public bool grillausvoima;
    public void NYRILLATAAN() {
        // Set before StartCoroutine, because the coroutine runs at once up to its first yield and
        // yields only inside the grillausvoima branch. Enabling the Animator after the start still
        // comes before the first SetTrigger, which follows a 0.25 s wait.
        grillausvoima = true;
        StartCoroutine(rillaaja());
        gameObject.GetComponent<Animator>().enabled = true;
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject == maissi) {
            maissibool = true;
            // Removing DraggableObjects stops the item from being dragged while it sits on the
            // grill; the exit handler adds a fresh one.
            Destroy(maissi.GetComponent<DraggableObjects>());
            maissi.GetComponent<ToolFickle>().StopAllCoroutines();
            maissi.GetComponent<AudioSource>().Play();
            maissi.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            maissi.GetComponent<ToolFickle>().canTake = true;
            maissi.GetComponent<Outline>().enabled = true;
            maissi.GetComponent<Outline>().ColorChanger(1);
            maissi.GetComponent<Outline>().ObjectFickles = false;
        }
        if (collision.gameObject == varras) {
            varrasbool = true;
            Destroy(varras.GetComponent<DraggableObjects>());
            varras.GetComponent<ToolFickle>().StopAllCoroutines();
            varras.GetComponent<AudioSource>().Play();
            varras.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            varras.GetComponent<ToolFickle>().canTake = true;
            varras.GetComponent<Outline>().enabled = true;
            varras.GetComponent<Outline>().ColorChanger(1);
            varras.GetComponent<Outline>().ObjectFickles = false;
        }
        if (collision.gameObject == kana) {
            kanabool = true;
            Destroy(kana.GetComponent<DraggableObjects>());
            kana.GetComponent<ToolFickle>().StopAllCoroutines();
            kana.GetComponent<AudioSource>().Play();
            kana.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            kana.GetComponent<ToolFickle>().canTake = true;
            kana.GetComponent<Outline>().enabled = true;
            kana.GetComponent<Outline>().ColorChanger(1);
            kana.GetComponent<Outline>().ObjectFickles = false;
        }
    }
    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject == maissi) {
            maissibool = false;
            maissi.GetComponent<Outline>().ColorChanger(0);
            // Re-adds dragging and resets the outline colour, so the item can be taken off the
            // grill again before it is scored.
            maissi.AddComponent<DraggableObjects>();
        }
        if(collision.gameObject == varras) {
            varrasbool = false;
            varras.GetComponent<Outline>().ColorChanger(0);
            varras.AddComponent<DraggableObjects>();
        }
        if (collision.gameObject == kana) {
            kanabool = false;
            kana.GetComponent<Outline>().ColorChanger(0);
            kana.AddComponent<DraggableObjects>();
        }
    }
    IEnumerator rillaaja() {
        while (true) {
            if (grillausvoima) {
                yield return new WaitForSeconds(0.25f);
                // Items are handled in the order maissi, varras, kana, each taking 0.9 s after its
                // animation trigger. With all three present, one pass takes 0.25 + 2.7 = 2.95 s
                // and calls addPoints three times.
                if (maissibool) {
                    if (!gameObject.GetComponent<AudioSource>().isPlaying) {
                        gameObject.GetComponent<AudioSource>().Play();
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("RILLAAMORE");
                    yield return new WaitForSeconds(0.9f);
                    // The tint set after the 0.9 s wait marks the item as grilled.
                    Color32 myColor = new Color32(214, 176, 0, 255); //PISTE
                    maissi.GetComponent<SpriteRenderer>().color = myColor;
                    GameObject.Find("RuokaTappaja").GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    // Clearing the flag and nulling the reference stop later enter and exit events
                    // from matching this item. It cannot be scored again, and it stays without
                    // DraggableObjects.
                    maissibool = false;
                    maissi = null;
                }
                if (varrasbool) {
                    if (!gameObject.GetComponent<AudioSource>().isPlaying) {
                        gameObject.GetComponent<AudioSource>().Play();
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("RILLAAMORE");
                    yield return new WaitForSeconds(0.9f);
                    Color32 myColor = new Color32(206, 206, 206, 255); //PISTE
                    varras.GetComponent<SpriteRenderer>().color = myColor;
                    GameObject.Find("RuokaTappaja").GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    varrasbool = false;
                    varras = null;

                }
                if (kanabool) {
                    if (!gameObject.GetComponent<AudioSource>().isPlaying) {
                        gameObject.GetComponent<AudioSource>().Play();
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("RILLAAMORE");
                    yield return new WaitForSeconds(0.9f);
                    Color32 myColor = new Color32(151, 165, 141, 255); //PISTE
                    kana.GetComponent<SpriteRenderer>().color = myColor;
                    GameObject.Find("RuokaTappaja").GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    kanabool = false;
                    kana = null;
                }
            }
        }
    }
}
