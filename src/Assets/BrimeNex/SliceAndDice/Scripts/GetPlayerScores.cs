/*
 * Talks to the score server through coroutines and passes the split replies to ScoreStore on the
 * same GameObject. GetScoret posts a player ID and splits the reply on ':'. When no Facebook login
 * is active, it puts the saved "nimimerkki" in the name field and fires a name-change request. It
 * then raises the local "levelselect" to the server's value if that value is higher.
 * StartNameChange sends the same kind of request and waits for it, saving the name locally only on
 * success. It then removes the "PicStorage" object and loads the "Options" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GetPlayerScores : MonoBehaviour {

    private string[] PlayerInfoArray;
    private string[] temporaryarray;
    string highscoreURL = "http://scores.example/getplayer.php";
    string friendURL = "http://scores.example/getfriends.php";
    string changeURL = "http://scores.example/changename.php?";
    string secretKey = "YOUR_SECRET_KEY";

    public void GetPlayerScoret(long id)
    {
        StartCoroutine(GetScoret(id));
    }

    public void GetFriendScoret(string parturoitavaks)
    {
        StartCoroutine(GetFriendScoreIE(parturoitavaks));
    } // end of method

    /// <summary>
    /// An empty id sends nothing, and a reply is passed to AddSingleFriend only when it contains
    /// ';'.
    /// </summary>
    IEnumerator GetFriendScoreIE(string id)
    {
        if (id != string.Empty)
        {
            WWWForm form = new WWWForm();
            form.AddField("friendIDs", id);
            WWW download = new WWW(friendURL, form);

            yield return download;

            if (download.text.Contains(";"))
            {
                temporaryarray = download.text.Split(';');
                this.gameObject.GetComponent<ScoreStore>().AddSingleFriend(temporaryarray);
            }
        } // end of if
    } // end of enumerator

    IEnumerator GetScoret(long id)
    {
        WWWForm form = new WWWForm();
        form.AddField("playerID", id.ToString());
        WWW download = new WWW(highscoreURL, form);

        yield return download;

        // A failed download leaves ScoreStore and "levelselect" untouched.
        if (string.IsNullOrEmpty(download.error))
        {
            // Split received player_info string by : characters

            PlayerInfoArray = download.text.Split(':');

            if (!FB.IsLoggedIn)
            {
                /*
                 * PlayerInfoArray[0] -> ID
                 * PlayerInfoArray[1] -> NAME
                 * PlayerInfoArray[2] -> Tähdet 
                 * PlayerInfoArray[3] -> Normal Playerpoints
                 * PlayerInfoArray[4] -> Time Playerpoints
                 */

                PlayerInfoArray[1] = PlayerPrefs.GetString("nimimerkki");

                // The hash input joins name, id and secretKey in the same order as in ChangeName,
                // so both requests hash alike for the same name and id.
                string check = PlayerPrefs.GetString("nimimerkki") + id + secretKey;

                string hash = MD5Test.Md5Sum(check);

                string post_url = changeURL + "name=" + WWW.EscapeURL(PlayerPrefs.GetString("nimimerkki")) + "&id=" + id + "&hash=" + hash;
                GameObject.FindGameObjectWithTag("PicStorage").GetComponent<DontDestroy>().nimi = PlayerPrefs.GetString("nimimerkki");

                // this is a GET request, a POST would use a WWWForm
                new WWW(post_url);
            } // end of if

            // The name-change request above is not awaited, so ScoreStore gets the array straight
            // away with the local name already in it.
            this.gameObject.GetComponent<ScoreStore>().AddMe(PlayerInfoArray);
            // Set PlayerPrefs if online points better than offline 
            int x = int.Parse(PlayerInfoArray[2]);
            // For example, a server value of 14 against a saved 10 raises "levelselect" to 14 and
            // saves it at once. A lower server value is ignored.
            if(x > PlayerPrefs.GetInt("levelselect"))
            {
                PlayerPrefs.SetInt("levelselect", x);
                PlayerPrefs.Save();
            }

        } // end of if
    } // end of enumerator

    public void StartNameChange(string nimi, long id)
    {
        StartCoroutine(ChangeName(nimi, id));
    }

    IEnumerator ChangeName(string nametus, long id)
    {
        string check = nametus + id + secretKey;

        string hash = MD5Test.Md5Sum(check);

        string post_url = changeURL + "name=" + WWW.EscapeURL(nametus) + "&id=" + id + "&hash=" + hash;
        GameObject.FindGameObjectWithTag("PicStorage").GetComponent<DontDestroy>().nimi = nametus;

        // this is a GET request, a POST would use a WWWForm
        WWW hs_post = new WWW(post_url);
        yield return hs_post;
        // Whether or not the request failed, PicStorage is destroyed and Options loaded
        // afterwards; only the saved name depends on success.
        if (string.IsNullOrEmpty(hs_post.error))
        {
            PlayerPrefs.SetString("nimimerkki", nametus);
            PlayerPrefs.Save();
        }
        Destroy(GameObject.FindGameObjectWithTag("PicStorage"));
        SceneManager.LoadScene("Options");
    }

} // end of class
