/*
 * Shows a comic page in front of the camera and waits for any key before closing it. Show handles
 * the in-level page: on a key press it records startanimation, plays the page-end animation and
 * then starts the player's vainamoinen coroutine. showENDCREDITS shows a second page after a
 * delay. Once that page is dismissed, it removes the sound and key binding objects and loads the
 * tutorial screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SarjakuvaScripti : MonoBehaviour
{
    public bool showing;
    public bool seenalready;
    public GameObject teksti;
    public GameObject tektsi2;
    public SpriteRenderer sarjis;
    public GameObject sarjis2;

    private void Awake()
    {
        // Centres the object on the camera, 0.3 units higher; showENDCREDITS repeats this at z
        // 0.3.
        gameObject.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.3f, 0);

        // Languages 2, 3 and 4 swap in their own prompt sprite, and any other value keeps the one
        // set in the scene. The Japanese prompt is scaled to 80%.
        if (PlayerPrefs.GetInt("Language") == 2)
        { teksti.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_china", typeof(Sprite)) as Sprite; }
        else if (PlayerPrefs.GetInt("Language") == 3)
        { teksti.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_traditional", typeof(Sprite)) as Sprite; }
        else if (PlayerPrefs.GetInt("Language") == 4)
        {
            teksti.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_japanese", typeof(Sprite)) as Sprite;
            teksti.transform.localScale = teksti.transform.localScale * 0.8f;
        }
    }

    public void showENDCREDITS()
    {
        gameObject.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.3f, 0.3f);
        StartCoroutine(waitforpress2());
    }

    private IEnumerator waitforpress2()
    {
        SoundScript.instance.MusicOff();
        // The player component is fetched before the waits, so it is ready once the page closes.
        RollBackPositions roll = GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>();

        yield return new WaitForSeconds(1.5f);

        showing = true;
        sarjis2.SetActive(true);
        tektsi2.SetActive(true);
        // GameObject.Find returns only active objects, so Clear must be active at this point.
        GameObject.Find("Clear").SetActive(false);

        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageStart");
        SoundScript.instance.startsounds[0].GetComponent<AudioSource>().Play();

        // Keys are not read until 0.85 s after the page starts opening.
        yield return new WaitForSeconds(0.85f);

        while (showing)
        {
            // A zero-second wait resumes on a later frame, so the key is checked about once per
            // frame.
            yield return new WaitForSeconds(0f);

            if (Input.anyKey)
            {
                showing = false;
            }
        }
        // Saved immediately so the flag persists across the scene change below.
        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();

        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");

        yield return new WaitForSeconds(0.85f);

        // escape runs before the sound object and KeybindingManager are destroyed and the tutorial
        // scene loads.
        roll.escape();
        Destroy(SoundScript.instance.gameObject);
        Destroy(GameObject.Find("KeybindingManager"));
        SceneManager.LoadScene("TutorialScreen");
    }


    public void Show()
    {
        showing = true;
        sarjis.enabled = true;
        teksti.SetActive(true);

        StartCoroutine(waitforpress());
    }

    private IEnumerator waitforpress()
    {
        // In the OldBoss scene the page plays its own audio and stops the music.
        if (SceneManager.GetActiveScene().name == "OldBoss")
        {
            gameObject.GetComponent<AudioSource>().Play();
            SoundScript.instance.MusicOff();
        }

        // The loop also ends if showing is cleared elsewhere, and then none of the closing steps
        // below run.
        while (showing)
        {
            yield return new WaitForSeconds(0f);

            if (Input.anyKey)
            {
                seenalready = true;

                PlayerPrefs.SetInt("startanimation", 1);
                PlayerPrefs.Save();

                SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();

                // Shows the player's page sprite and hides the collectible indicator while the
                // page-end animation plays.
                GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().pagepage.GetComponent<SpriteRenderer>().enabled = true;
                PointsScript.instance.collectibleindicator.gameObject.SetActive(false);

                Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");

                yield return new WaitForSeconds(0.85f);

                // vainamoinen starts only after the 0.85 s wait, and the comic sprite and prompt
                // stay visible until then.
                StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().vainamoinen());

                sarjis.enabled = false;
                showing = false;
                teksti.SetActive(false);
                break;
            }
        }
    }
}
