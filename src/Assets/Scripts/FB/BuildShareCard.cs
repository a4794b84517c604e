/*
 * Fills a share card's name, score text and picture; a score of "100%" leaves the card's existing
 * score text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildShareCard : MonoBehaviour
{
    public Text namem, percentti; public Image foto;


    public void Buildaa(string percent, string nimi, Image fotoni)
    {
        namem.text = nimi;

        if (percent != "100%")
        {
            percentti.text = percent;
        }
        foto.sprite = fotoni.sprite;
    }
}
