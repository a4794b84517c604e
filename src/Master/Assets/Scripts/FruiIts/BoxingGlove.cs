/*
 * Ties glove help to one level by storing a scene name under HelpLevelName in PlayerPrefs. Start
 * and CheckImprinted switch PointsScript's GloveHelpOn on only when that name matches the active
 * scene. ImprintSceneName binds the help to the current scene, FinalGloveOff clears the binding,
 * and helplevelname mirrors the stored value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BoxingGlove : MonoBehaviour
{
    public string helplevelname;
    // Use this for initialization
    void Start()
    {
        if ((PlayerPrefs.HasKey("HelpLevelName")) != true)
        {
            // Seeds the key so every later GetString call compares against a stored string.
            PlayerPrefs.SetString("HelpLevelName", "EMTPTY");
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetString("HelpLevelName") == SceneManager.GetActiveScene().name)
        {
            PointsScript.instance.GloveHelpOn = true;

        }
        else
        {
            PointsScript.instance.GloveHelpOn = false;
        }
        helplevelname = PlayerPrefs.GetString("HelpLevelName");
    }

    public void CheckImprinted()
    {
        if ((PlayerPrefs.HasKey("HelpLevelName")) != true)
        {
            PlayerPrefs.SetString("HelpLevelName", "EMTPTY");
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetString("HelpLevelName") == SceneManager.GetActiveScene().name)
        {
            PointsScript.instance.GloveHelpOn = true;
        }
        else
        {
            // Unlike Start, a mismatch here also resets hitpoints to 2.
            PointsScript.instance.hitpoints = 2;
            PointsScript.instance.GloveHelpOn = false;
        }
        helplevelname = PlayerPrefs.GetString("HelpLevelName");
    }
    public void ImprintSceneName()
    {
        // Right after this write the stored name equals the active scene, so GloveHelpOn becomes
        // true.
        PlayerPrefs.SetString("HelpLevelName", SceneManager.GetActiveScene().name);
        PlayerPrefs.Save();
        if (PlayerPrefs.GetString("HelpLevelName") == SceneManager.GetActiveScene().name)
        {
            PointsScript.instance.GloveHelpOn = true;
        }
        else
        {
            PointsScript.instance.hitpoints = 2;
            PointsScript.instance.GloveHelpOn = false;
        }
        helplevelname = PlayerPrefs.GetString("HelpLevelName");
    }

    public void SetGloveOn(HandCollide handcollide)
    {
        // Raises hitpoints to 9999 without changing GloveHelpOn.
        PointsScript.instance.hitpoints = 9999;
    }
    public void SetGloveOff()
    {
        PointsScript.instance.GloveHelpOn = false;
    }
    public void FinalGloveOff()
    {
        PlayerPrefs.SetString("HelpLevelName", "EMTPTY");
        PlayerPrefs.Save();
        PointsScript.instance.GloveHelpOn = false;
    }
}
