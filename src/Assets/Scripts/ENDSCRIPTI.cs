/*
 * Runs the end-of-level sequence inside one coroutine that endthis starts. It fades the music and
 * a screen overlay, then saves the death count and the best stretch score. Next it fetches end
 * data with or without a Facebook login and waits for the player's HandCollide to allow
 * continuing. Finally it loads the next scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ENDSCRIPTI : MonoBehaviour
{
    public SpriteRenderer STRAIP;
    public float venytys; 
    /// <summary>
    /// Lets the one-time work inside the fade loop run only on the first tick past the threshold.
    /// </summary>
    private bool firstTime = true; 
    public void endthis() {
        StartCoroutine(nyloppuu());
    }
    IEnumerator nyloppuu() {
        AudioSource cloth = GameObject.Find("Cloth").GetComponent<AudioSource>();
        float fade = 1f;
        while (true) {
            // Each tick waits 0.08 s of scaled time, so the fade length follows Time.timeScale,
            // which is set back to 1 only after the loop.
            yield return new WaitForSeconds(0.08f);
            SoundScript.instance.gamemusic.volume -= 0.01f;
            cloth.volume = SoundScript.instance.gamemusic.volume - 0.005f;
            STRAIP.color = new Color(1f, 1f, 1f, STRAIP.color.a + 0.011f); 
            fade -= 0.011f;
            // fade drops 0.011 per tick: from 1 it passes 0.7 on tick 28 (0.692) and -0.2 on tick
            // 110 (-0.21), about 8.8 s in all. The collider is disabled again on every later tick,
            // while the firstTime block runs once.
            if (fade < 0.7f) {
                GameObject.Find("Test_stage2_frames").GetComponent<PolygonCollider2D>().enabled = false;
                if (firstTime) {
                    Destroy(GameObject.Find("HarakanTappaja")); 
                    firstTime = false; 
                    GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().laskepisteita = false;
                    PointsScript.instance.HideButScoret();
                    if (Facebook.Unity.FB.IsLoggedIn) {
                        PointsScript.instance.TakeShot();
                    }
                }
            }       
            if (fade < -0.2f) break;
        }
        Time.timeScale = 1f;
        PointsScript.instance.timetime = 1;
        PointsScript.instance.HideButtons();
        PlayerPrefs.SetInt("levelselect", 45);PlayerPrefs.Save();
        STRAIP.color = new Color(1f, 1f, 1f, 1f);
        // Keeps the lowest death count per scene: the stored "<scene>deaths" value is overwritten
        // only when this run's Leveldeaths is smaller.
        if (PlayerPrefs.GetInt("Leveldeaths") < PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "deaths")) {
            print("Died a total of " + PlayerPrefs.GetInt("Leveldeaths") + " times!");
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "deaths", PlayerPrefs.GetInt("Leveldeaths")); PlayerPrefs.Save();
        }

        if (!FB.IsLoggedIn) { 
            GameObject score = GameObject.FindGameObjectWithTag("PicStorage");
            // ScoreStore keeps one string per level at buildIndex - 11. A stored 0 means no score
            // yet; otherwise a smaller stretch length (venypituusfloat / 100) counts as better,
            // e.g. 345 gives 3.45, saved as "3.45" with at most two decimals.
            float bestScore = float.Parse(score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]);
            if (bestScore == 0 || GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100 < bestScore) {//jos score parempi, tallenna
                venytys = GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100;
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().VoittoKotiin = true;
                score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] = venytys.ToString("#.##");
            }
        }else if(FB.IsLoggedIn) {
            GameObject score = GameObject.FindGameObjectWithTag("PicStorage");
            float bestScore = float.Parse(score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]);
            if (bestScore == 0 || GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100 < bestScore) {//jos score parempi, tallenna
                venytys = GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100;
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().VoittoKotiin = true;
                score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] = venytys.ToString("#.##");
            }
        }
        yield return new WaitForEndOfFrame();
        // Without a login, the ending data comes from HandCollide directly; with one, a Graph API
        // request for the user id passes its result to HandCollide.GetFacebookData.
        if (!FB.IsLoggedIn) { 
            GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().GetEndingData();
        } else
        FB.API("/me?fields=id", HttpMethod.GET, GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().GetFacebookData);//id accesstokenin mukaan
        yield return new WaitForSeconds(0.5f);
        GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0f;
        GameObject.FindGameObjectWithTag("Player").GetComponent<MovementScript>().SetVelocityZero(); //nollaa Määkin liikkeet.
        // Polls about once per frame until HandCollide reports canIContinue; nothing below runs
        // before that.
        while (!GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().canIContinue)  {
        yield return new WaitForSeconds(0f);
    }
        GameObject.Find("ScoreBoard").GetComponent<Animator>().SetTrigger("dissaus");
        yield return new WaitForSeconds(1f);
        GameObject.Find("Canvas").GetComponent<Canvas>().sortingOrder = -1;
        PointsScript.instance.collectibleindicator.gameObject.SetActive(false);
        Destroy(SoundScript.instance.gameObject);
        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetInt("startanimation", 1); PlayerPrefs.Save();
        // LoadScene completes in a later frame, so the player object still exists for the escape
        // call below.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();
    }
}
