/*
 * Drives a help prompt whose buttons use a strategy hint, spend a boxing glove or continue without
 * help. Presses are ignored until 0.85 seconds after Start, when the muted AudioSource is restored
 * and saaAmpua turns true. Each choice records itself in PlayerPrefs and flags
 * PointsScript.instance. jatka turns true immediately for strategy or no help, and one second
 * later for a glove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Avunkyselija : MonoBehaviour
{
    public UnityEngine.UI.Button b1;
    public UnityEngine.UI.Button b2;
    public UnityEngine.UI.Button b3;
    public bool jatka;
    public bool saaAmpua;

    void Start()
    {

        // Seeds both help keys with -1 so later reads find a stored value.
        if ((PlayerPrefs.HasKey("StrategiaApu")) != true)
        {
            PlayerPrefs.SetInt("StrategiaApu", -1);
            PlayerPrefs.Save();
        }
        if ((PlayerPrefs.HasKey("GloveApu")) != true)
        {
            PlayerPrefs.SetInt("GloveApu", -1);
            PlayerPrefs.Save();
        }

        // Buttons left unassigned in the Inspector are taken from the first three children in
        // order; b3 is read from child 2 in every case.
        if (b1 == null)
        {
            b1 = transform.GetChild(0).gameObject.GetComponent<Button>();
        }
        if (b2 == null)
        {
            b2 = transform.GetChild(1).gameObject.GetComponent<Button>();
        }
        if (b3 == null)
        {
            b3 = transform.GetChild(2).gameObject.GetComponent<Button>();
        }
        b3 = transform.GetChild(2).gameObject.GetComponent<Button>();
        b1.gameObject.SetActive(true);
        b2.gameObject.SetActive(true);
        b3.gameObject.SetActive(true);
        gameObject.GetComponent<AudioSource>().volume = 0;
        StartCoroutine(unmuteAndAllow());
    }
    IEnumerator unmuteAndAllow()
    {
        yield return new WaitForSeconds(.85f);
        gameObject.GetComponent<AudioSource>().volume = 1;
        saaAmpua = true;
    }
    public void StrategiaApu()
    {
        if (saaAmpua)
        {
            PlayerPrefs.SetInt("StrategiaApu", 1);
            PlayerPrefs.Save();
            PointsScript.instance.GloveHelpTarjous = true;
            jatka = true;
            PlayerPrefs.SetInt("LASIT", 1);
            PlayerPrefs.Save();
        }
    }

    public void HanskaApu()
    {
        // A glove is spent only while the count is positive. With exactly zero the purchase flow
        // opens instead, and a negative count does nothing.
        if (PlayerPrefs.GetInt("GloveAmount") > 0)
        {

            if (saaAmpua)
            {
                // Clearing saaAmpua first stops a second press from spending another glove during
                // the one-second wait.
                saaAmpua = false;
                PlayerPrefs.SetInt("GloveAmount", PlayerPrefs.GetInt("GloveAmount") - 1);
                PlayerPrefs.SetInt("GloveApu", 0);
                PlayerPrefs.Save();
                PointsScript.instance.StrategyHelpTarjous = true;
                // Stores the current scene name, which makes BoxingGlove switch glove help on for
                // this level.
                PointsScript.instance.GetComponent<BoxingGlove>().ImprintSceneName();
                gameObject.transform.Find("Image").gameObject.GetComponent<ChangeGloveNumber>().CHANGENOW();
                StartCoroutine(AllowContinue());
                PlayerPrefs.SetInt("HANSKAT", 1);
                PlayerPrefs.Save();
            }
        }
        else if (PlayerPrefs.GetInt("GloveAmount") == 0 && saaAmpua)
        {
            print("GLOVEJA on 0!");
            PointsScript.instance.letmebuy = true;
            saaAmpua = false;
            PointsScript.instance.OSTA();
        }
    }

    public void EiApua()
    {
        if (saaAmpua)
        {
            jatka = true;
        }

    }
    IEnumerator AllowContinue()
    {
        yield return new WaitForSeconds(1);
        jatka = true;
    }
}
