/*
 * MakeMyScore also sets the picture, and MakeScore sets the name and stores levels. aloita shows
 * levels as a truncated percentage of 45, so 30 shows 66%, then activates the entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendLevelRanking : MonoBehaviour
{
    public Text scoreteksti;
    public Text nametus;
    public Image profpic;
    public float scoretus;

    public void MakeMyScore(Sprite kuva, string nimi, float levels)
    {
        profpic.sprite = kuva;
        MakeScore(string.Empty, nimi, levels);
    }

    public void MakeScore(string id, string nimi, float levels)
    {
        nametus.text = nimi;
        scoretus = levels;
    }

    public void aloita()
    {
        scoreteksti.text = (int)(scoretus * 100 / 45) + "%";
        gameObject.SetActive(true);
    }
}
