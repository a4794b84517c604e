/*
 * Shows the saved "GloveAmount" count as a sprite from Resources "Sprites/HelpNumbers/", named
 * after the number. Buy raises that count, refreshes the displayed number, plays any attached
 * sound and sets jatka, which CANCEL also sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeGloveNumber : MonoBehaviour {

    public bool jatka;

    // Use this for initialization
    void Start()
    {
        if(this.gameObject.name.Contains("Image"))
            this.gameObject.GetComponent<Image>().sprite = Resources.Load("Sprites/HelpNumbers/"+PlayerPrefs.GetInt("GloveAmount"), typeof(Sprite)) as Sprite;
    }

    public void Buy(int amount)
    {
        PlayerPrefs.SetInt("GloveAmount", PlayerPrefs.GetInt("GloveAmount") + amount);
        if (GameObject.Find("APUA(Clone)"))
        {
            GameObject.Find("APUA(Clone)").transform.Find("Image").gameObject.GetComponent<ChangeGloveNumber>().CHANGENOW();
        }
        else
        {
            GameObject.Find("GloveIcon (1)").GetComponentInChildren<ChangeGloveNumber>().CHANGENOW();
        }
        if (this.gameObject.GetComponent<AudioSource>())
        {
            this.gameObject.GetComponent<AudioSource>().Play();
        }
        jatka = true;
    }

    public void CANCEL()
    {
        jatka = true;
    }

    public void CHANGENOW()
    {
        // A count with no sprite of that name gives a null sprite, because the as cast turns a
        // failed load into null.
        this.gameObject.GetComponent<Image>().sprite = Resources.Load("Sprites/HelpNumbers/" + PlayerPrefs.GetInt("GloveAmount"), typeof(Sprite)) as Sprite;
    }
}
