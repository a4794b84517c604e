/*
 * Fills one scoreboard row. makeMe also sets the picture, and makeFriend makes the picture opaque
 * white and writes the name and score. makeTop uses TopInfo[0] as the name and TopInfo[1] as the
 * score, so it needs two entries; the last method writes dashes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendTaulu : MonoBehaviour
{
    public Text positio;
    public Image profiilikuva;
    public Text nimite;
    public Text scorete;
    public string[] TopInfo;

    public void makeMe(Sprite kuva, string nimi, string score)
    {
        profiilikuva.sprite = kuva;
        makeFriend(string.Empty, nimi, score);
    }

    public void makeFriend(string id, string nimi, string score)
    {
        profiilikuva.color = new Color(1f, 1f, 1f, 1f);
        nimite.text = nimi;
        scorete.text = score;
    }

    public void makeTop()
    {
        makeFriend(string.Empty, TopInfo[0], TopInfo[1]);
    }

    public void makeRetardedTop()
    {
        makeFriend(string.Empty, "-", "-");
    }
}
