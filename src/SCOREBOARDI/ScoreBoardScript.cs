/*
 * Builds a level's results screen: a top three fetched from a score server, and a scrollable
 * ranking of the player and friends sorted by score, plus share and ranking buttons. Start begins
 * the top-three download and then picks a path by login state. Aloita (logged in) loads or waits
 * for the player's stored scores, clones one row per friend who has a score and hands off to
 * BuildUpTheScoreBoardFirstTime. AloitaKaksi fills only the player's own row. Both read a
 * persistent object tagged PicStorage whose ScoreStore, DontDestroy and Image components hold the
 * scores, the name and the profile sprite. BuildUpTheScoreBoard or BuildUpTheScoreBoardNOLOGIN
 * later merges the player's venypituusfloat into the rows, and lower values rank higher because
 * every sort is ascending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public class ScoreBoardScript : MonoBehaviour
{
    /// <summary>
    /// Object whose Text holds the player's name; that text is passed to makeMe for the own row.
    /// </summary>
    public GameObject FBIndicator;
    public Image ProfilePicture;
    public GameObject sharebutton;
    /// <summary>
    /// Found by name in Start and kept fully transparent until one of the build methods makes it
    /// opaque.
    /// </summary>
    private GameObject bileet;
    public void SetShareActive()
    {
        // The share button is hidden in Start, so the share prompts in PickTopThree can only fire
        // after this has run.
        sharebutton.SetActive(true);
        // In the OldBoss scene MainButtoni is hidden as well; GameObject.Find only returns active
        // objects, so it must be active when this runs.
        if (SceneManager.GetActiveScene().name == "OldBoss")
        {
            GameObject.Find("MainButtoni").SetActive(false);
        }
        
    }

    /// <summary>
    /// Scroll content whose height is set to 170 units per row as friend rows are added.
    /// </summary>
    public GameObject nayttoreika;
    /// <summary>
    /// Ranking rows in display order after each sort; index 0 is rank 1 (the lowest score), and the
    /// player's own row is FriendShowSpace.
    /// </summary>
    public List<GameObject> positiotaulukko = new List<GameObject>();

    public GameObject FriendShowSpace;
    /// <summary>
    /// Persistent score holder found by the PicStorage tag in Start.
    /// </summary>
    public GameObject ScoreStorageSystem;
    ScoreStore ScoreStore1;
    public Image PauseProfileImage;
    public Text PauseProfileName;

    public string metrit;
    /// <summary>
    /// The pause image's sprite captured before it is replaced; later reused as the picture on
    /// every friend row.
    /// </summary>
    public Sprite storestore;
    /// <summary>
    /// Set true whenever BuildUpTheScoreBoard adds or lowers the player's own score.
    /// </summary>
    private bool saajakaa;
    /// <summary>
    /// The player's own row; it keeps pointing at that row even after the row is hidden and removed
    /// from the list.
    /// </summary>
    public GameObject myScoreKohta;

    private void Start()
    {
        // Started first so the top-three request is already in flight. The three top rows are then
        // blanked and their pictures made fully transparent until the response fills them.
        Pikkaa();
        firstTop.GetComponent<FriendTaulu>().scorete.text = string.Empty;
        firstTop.GetComponent<FriendTaulu>().nimite.text = string.Empty;
        firstTop.GetComponent<FriendTaulu>().profiilikuva.color = new Color(1f, 1f, 1f, 0f);
        secondTop.GetComponent<FriendTaulu>().scorete.text = string.Empty;
        secondTop.GetComponent<FriendTaulu>().nimite.text = string.Empty;
        secondTop.GetComponent<FriendTaulu>().profiilikuva.color = new Color(1f, 1f, 1f, 0f);
        thirdTop.GetComponent<FriendTaulu>().scorete.text = string.Empty;
        thirdTop.GetComponent<FriendTaulu>().nimite.text = string.Empty;
        thirdTop.GetComponent<FriendTaulu>().profiilikuva.color = new Color(1f, 1f, 1f, 0f);

        // Unit suffix shown after the score in the pause panel: language 1 gets a Latin letter,
        // languages 2 and 3 a CJK character, and any other value gets nothing.
        if (PlayerPrefs.GetInt("Language") == 1)
        {
            metrit = "M";
        }
        else if (PlayerPrefs.GetInt("Language") == 2 || PlayerPrefs.GetInt("Language") == 3)
        {
            metrit = "米";
        }
        else
        {
            metrit = string.Empty;
        }

        // Both branches hide the share button and find the storage object before starting their
        // coroutine; only the coroutine differs.
        if (FB.IsLoggedIn)
        {
            sharebutton.SetActive(false);
            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");

            // When MyInfo already holds scores, Aloita reaches no yield and runs to completion
            // inside this call, before bileet is assigned.
            StartCoroutine(Aloita());
            bileet = GameObject.Find("Bileet!");
            bileet.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }
        else if (!FB.IsLoggedIn)
        {
            sharebutton.SetActive(false);
            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");

            StartCoroutine(AloitaKaksi());
            bileet = GameObject.Find("Bileet!");
            bileet.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }
    }
    /// <summary>
    /// Not-logged-in path: shows the stored name and picture and fills only the player's own row,
    /// with no friend rows.
    /// </summary>
    private IEnumerator AloitaKaksi()
    {
        // The storage components are read only after the first frame has ended.
        yield return new WaitForEndOfFrame();
        // MyInfo holds one score string per level, indexed by build index minus 11, e.g. build
        // index 14 reads MyInfo[3]. A value above zero counts as a recorded score and is shown on
        // a second line with the unit suffix.
        if (float.Parse(ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0)
        {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi + "\n" + ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] + metrit;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;

            PauseProfileName.lineSpacing = 1f;
        }
        else
        {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
        }


        ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();

        FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
        ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;

        // The own row becomes entry 0 and therefore also myScoreKohta below.
        positiotaulukko.Add(FriendShowSpace);

        // The rank number stays blank because this path never sorts or numbers the rows.
        FriendShowSpace.GetComponent<FriendTaulu>().positio.text = string.Empty;

        if (float.Parse(ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0)
        {
            FriendShowSpace.GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, ScoreStore1.MyInfo[SceneManager.GetActiveScene().buildIndex - 11]);
        }
        else
        {
            // With no recorded score the row shows a dash; BuildUpTheScoreBoardNOLOGIN replaces
            // the dash later.
            FriendShowSpace.GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, "-");
        }

        myScoreKohta = positiotaulukko[0];
        // Moves the single row to x 80 and keeps its height.
        myScoreKohta.GetComponent<RectTransform>().anchoredPosition = new Vector3(80, myScoreKohta.GetComponent<RectTransform>().anchoredPosition.y);
    }
    /// <summary>
    /// Logged-in path: makes sure the player's scores, friends and picture are loaded, then adds
    /// one row per friend who has a score for this level and builds the ranking.
    /// </summary>
    private IEnumerator Aloita()
    {
        // An empty MyInfo means nothing has been loaded yet. The code then requests the player's
        // scores by user ID and the friend IDs (answered in APICallBackS), and downloads a 210 by
        // 210 profile picture into a new Image on the storage object.
        if (ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo.Length == 0)
        {
            ScoreStorageSystem.GetComponent<GetPlayerScores>().GetPlayerScoret(long.Parse(AccessToken.CurrentAccessToken.UserId));
            FB.API("/me/friends?fields=id", HttpMethod.GET, APICallBackS);

            ScoreStorageSystem.AddComponent<Image>();

            string stringToDownload = "https://graph.facebook.com/" + AccessToken.CurrentAccessToken.UserId + "/picture?type=square&height=210&width=210";
            WWW url = new WWW(stringToDownload);

            yield return url;
            // The sprite covers the whole texture with its pivot at the bottom-left corner.
            Sprite picture = Sprite.Create(url.texture, new Rect(0, 0, url.texture.width, url.texture.height), new Vector2(0, 0));
            ProfilePicture.sprite = picture;
            ScoreStorageSystem.GetComponent<Image>().sprite = picture;
        }
        {
            // Polls every 0.1 s, up to 50 times (about 5 s), for the score request to fill MyInfo.
            int laskuri = 0;
            while (ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo.Length == 0 && laskuri < 50)
            {
                yield return new WaitForSeconds(0.1f);
                laskuri++;
                // On the 50th poll the login is given up. A numeric ID is built from the digits of
                // the device identifier and cut to 18 digits so it fits in a long. Scores are then
                // made locally under that ID and the session is logged out. The loop ends after
                // this poll either way.
                if (laskuri == 50)
                {
                    string deviceid = System.Text.RegularExpressions.Regex.Replace(SystemInfo.deviceUniqueIdentifier, "[^0-9]+", string.Empty);
                    if (deviceid.Length > 18)
                    {
                        deviceid = deviceid.Substring(0, 18);
                    }
                    long deviceidenklo = long.Parse(deviceid);
                    ScoreStorageSystem.GetComponent<ScoreStore>().MakeOnFly(ScoreStorageSystem.GetComponent<DontDestroy>().nimi, deviceidenklo);
                    FB.LogOut();
                }
            }
        }
        // Refreshes the friend data the store already holds.
        if (ScoreStorageSystem.GetComponent<ScoreStore>().FriendList.Count > 0)
        {
            ScoreStorageSystem.GetComponent<ScoreStore>().UpdateFriends();
        }

        // The pause panel is set up the same way as in AloitaKaksi.
        if (float.Parse(ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0)
        {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi + "\n" + ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] + metrit;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;

            PauseProfileName.lineSpacing = 1f;
        }
        else
        {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
        }


        ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();

        FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
        ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;

        // The own row goes in first at index 0; BuildUpTheScoreBoardFirstTime removes it again if
        // the player has no score.
        positiotaulukko.Add(FriendShowSpace);

        // The check is on FriendStrings, but the loop walks FriendList. Each entry gives [0] and
        // [1] to makeFriend and is read for its score at the same per-level index as MyInfo.
        if (ScoreStorageSystem.GetComponent<ScoreStore>().FriendStrings.Length > 0)
        {
            for (int i = 0; i < ScoreStorageSystem.GetComponent<ScoreStore>().FriendList.Count; i++)
            {
                if (float.Parse(ScoreStore1.FriendList[i][SceneManager.GetActiveScene().buildIndex - 11]) > 0)
                {


                    // Each friend row is a clone of the own row under the same parent. It is
                    // stacked on the last row's position for now, and final positions come from
                    // the build step.
                    GameObject friendRow = Instantiate(FriendShowSpace, FriendShowSpace.transform.parent, true);
                    friendRow.GetComponent<FriendTaulu>().makeFriend(ScoreStore1.FriendList[i][0], ScoreStore1.FriendList[i][1], ScoreStore1.FriendList[i][SceneManager.GetActiveScene().buildIndex - 11]);
                    friendRow.transform.localPosition = new Vector3(positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.x, positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.y);
                    // With only the own row in the list, the first friend row is named F2.
                    friendRow.name = "F" + (positiotaulukko.Count + 1);
                    friendRow.GetComponent<FriendTaulu>().profiilikuva.sprite = storestore;
                    positiotaulukko.Add(friendRow);
                    RectTransform content = nayttoreika.GetComponent<RectTransform>();
                    // Content height follows the row count at 170 per row, e.g. three rows give
                    // 510.
                    content.sizeDelta = new Vector2(content.sizeDelta.x, 170 * positiotaulukko.Count);
                }
            }
        }

        BuildUpTheScoreBoardFirstTime();
    }
    /// <summary>
    /// Reveals bileet and destroys the object named Handle. If the own row still shows the dash, it
    /// writes venypituusfloat divided by 100 there with up to two decimals, e.g. 1234 becomes
    /// 12.34. Nothing is sorted.
    /// </summary>
    public void BuildUpTheScoreBoardNOLOGIN()
    {
        bileet.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        Destroy(GameObject.Find("Handle"));
        if (FriendShowSpace.GetComponent<FriendTaulu>().scorete.text == "-")
        {
            FriendShowSpace.GetComponent<FriendTaulu>().scorete.text = (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100.0f).ToString("#.##");
        }
    }

    /// <summary>
    /// Merges the player's current venypituusfloat value (divided by 100, e.g. 1234 gives 12.34)
    /// into the ranking, then re-sorts and renumbers all rows.
    /// </summary>
    public void BuildUpTheScoreBoard()
    {
        bileet.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        // An inactive own row means the player had no stored score and the row was dropped in
        // BuildUpTheScoreBoardFirstTime. It is shown again, added back and filled with the current
        // value.
        if (!myScoreKohta.activeSelf)
        {
            myScoreKohta.SetActive(true);
            positiotaulukko.Add(FriendShowSpace);
            positiotaulukko[positiotaulukko.Count - 1].GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100.0f).ToString("#.##"));
            saajakaa = true;
        }
        else if ((GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100.0f) < float.Parse(myScoreKohta.GetComponent<FriendTaulu>().scorete.text))
        {
            // Otherwise the row is changed only when the new value is lower than the one shown,
            // since lower ranks higher.
            saajakaa = true;
            myScoreKohta.GetComponent<FriendTaulu>().scorete.text = (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100.0f).ToString("#.##");
        }

        // The top row's spot is saved before sorting and given to whichever row sorts first, so
        // the list stacks down from the same place.
        Vector3 firstPosition = positiotaulukko[0].transform.localPosition;
        positiotaulukko.Sort((x, y) => float.Parse(x.GetComponent<FriendTaulu>().scorete.text).CompareTo(float.Parse(y.GetComponent<FriendTaulu>().scorete.text)));
        positiotaulukko[0].transform.localPosition = firstPosition;


        if (positiotaulukko.Count > 0)
        {
            // Ranks 1 to 3 get their own highlight colours; the loop below sets rank 4 onward to
            // white.
            positiotaulukko[0].GetComponent<FriendTaulu>().positio.color = new Color32(241, 216, 53, 255);
        }
        if (positiotaulukko.Count > 1)
        {
            positiotaulukko[1].GetComponent<FriendTaulu>().positio.color = new Color32(179, 183, 186, 255);
        }
        if (positiotaulukko.Count > 2)
        {
            positiotaulukko[2].GetComponent<FriendTaulu>().positio.color = new Color32(205, 153, 95, 255);
        }
        for (int i = 0; i < positiotaulukko.Count; i++)
        {
            // Ranks 1 to 9 (i up to 8) use font size 90, and ranks 10 and above use 60.
            if (i <= 8)
            {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 90;
            }
            else
            {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 60;
            }
            if (i >= 3)
            {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.color = new Color(1f, 1f, 1f, 1f);
            }
            positiotaulukko[i].GetComponent<FriendTaulu>().positio.text = (i + 1).ToString();
            if (i != 0)
            {
                // Each row sits 170 units below the one before it, which matches the content
                // height per row.
                positiotaulukko[i].transform.localPosition = new Vector3(positiotaulukko[i - 1].transform.localPosition.x, positiotaulukko[i - 1].transform.localPosition.y - 170);
            }
        }
    }

    /// <summary>
    /// First layout after the rows are made. It fills or drops the own row depending on whether a
    /// stored score exists, then sorts and numbers the rows as BuildUpTheScoreBoard does. Here the
    /// first row keeps its own current position rather than the pre-sort top spot.
    /// </summary>
    public void BuildUpTheScoreBoardFirstTime()
    {
        if (float.Parse(ScoreStore1.MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0)
        {
            positiotaulukko[0].GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, ScoreStore1.MyInfo[SceneManager.GetActiveScene().buildIndex - 11]);
            myScoreKohta = positiotaulukko[0];
        }
        else
        {
            // The hidden own row stays reachable through myScoreKohta so BuildUpTheScoreBoard can
            // bring it back.
            myScoreKohta = positiotaulukko[0];
            positiotaulukko[0].SetActive(false);
            positiotaulukko.RemoveAt(0);
        }
        positiotaulukko.Sort((x, y) => float.Parse(x.GetComponent<FriendTaulu>().scorete.text).CompareTo(float.Parse(y.GetComponent<FriendTaulu>().scorete.text)));

        if (positiotaulukko.Count > 0)
        {
            positiotaulukko[0].GetComponent<FriendTaulu>().positio.color = new Color32(241, 216, 53, 255);
        }
        if (positiotaulukko.Count > 1)
        {
            positiotaulukko[1].GetComponent<FriendTaulu>().positio.color = new Color32(179, 183, 186, 255);
        }
        if (positiotaulukko.Count > 2)
        {
            positiotaulukko[2].GetComponent<FriendTaulu>().positio.color = new Color32(205, 153, 95, 255);
        }
        for (int i = 0; i < positiotaulukko.Count; i++)
        {
            if (i <= 8)
            {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 90;
            }
            else
            {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 60;
            }
            if (i >= 3)
            {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.color = new Color(1f, 1f, 1f, 1f);
            }
            positiotaulukko[i].GetComponent<FriendTaulu>().positio.text = (i + 1).ToString();
            if (i != 0)
            {
                positiotaulukko[i].transform.localPosition = new Vector3(positiotaulukko[i - 1].transform.localPosition.x, positiotaulukko[i - 1].transform.localPosition.y - 170);
            }
        }
    }

    public void Pikkaa()
    {
        StartCoroutine(PickTopThree());
    }

    /// <summary>
    /// Entries of the top-three reply, one per ranked player.
    /// </summary>
    public string[] toparray;
    public GameObject firstTop, secondTop, thirdTop;
    /// <summary>
    /// Friend IDs gathered in APICallBackS; entries accumulate across callbacks.
    /// </summary>
    public List<string> IDT;

    string topURL = "http://scores.example/gettopthree.php";

    /// <summary>
    /// Posts the level tag and a count of 3 to the score server. It splits the reply on ';' into
    /// entries and each entry on ':' into TopInfo for the matching top row.
    /// </summary>
    IEnumerator PickTopThree()
    {
        WWWForm form = new WWWForm();
        // The level tag is L plus build index minus 13, e.g. build index 15 sends L2.
        form.AddField("levelnumber", "L" + (SceneManager.GetActiveScene().buildIndex - 13));
        form.AddField("numberof", 3);

        WWW download = new WWW(topURL, form);
        yield return download;

        // An empty reply gives zero entries. Split keeps empty pieces, so a trailing ';' adds one
        // more entry.
        if (download.text != string.Empty)
        {
            toparray = download.text.Split(';');
        }
        else
        {
            toparray = new string[0];
        }
        


        // Slots beyond the entry count are hidden; with no entries at all, the first slot is
        // filled by makeRetardedTop instead.
        if (toparray.Length == 0)
        {
            secondTop.SetActive(false);
            thirdTop.SetActive(false);
            firstTop.GetComponent<FriendTaulu>().makeRetardedTop();
        }
        else if (toparray.Length == 1)
        {
            secondTop.SetActive(false);
            thirdTop.SetActive(false);
        }
        else if (toparray.Length == 2)
        {
            thirdTop.SetActive(false);
        }

        for (int i = 0; i < toparray.Length; i++)
        {
            if (i == 0 && toparray.Length > 0)
            {
                firstTop.SetActive(true);
                firstTop.GetComponent<FriendTaulu>().TopInfo = toparray[0].Split(':');
                firstTop.GetComponent<FriendTaulu>().makeTop();
            }
            if (i == 1 && toparray.Length > 1)
            {
                secondTop.SetActive(true);
                secondTop.GetComponent<FriendTaulu>().TopInfo = toparray[1].Split(':');
                secondTop.GetComponent<FriendTaulu>().makeTop();
            }
            if (i == 2 && toparray.Length > 2)
            {
                thirdTop.SetActive(true);
                thirdTop.GetComponent<FriendTaulu>().TopInfo = toparray[2].Split(':');
                thirdTop.GetComponent<FriendTaulu>().makeTop();
            }

            // These checks run once per entry. If the third row is active and the current value is
            // at or below its score, ShareSpamL is highlighted and the local reference is cleared,
            // so the rank prompt below is skipped for that entry.
            GameObject shareSpam = GameObject.Find("ShareSpamL");
            if (thirdTop.activeSelf && sharebutton.activeSelf && shareSpam != null && GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100.0f <= float.Parse(thirdTop.GetComponent<FriendTaulu>().scorete.text))
            {
                shareSpam.GetComponent<Image>().sprite = Resources.Load("Sprites/tausta1", typeof(Sprite)) as Sprite;
                shareSpam.GetComponent<Animator>().SetTrigger("getu");
                shareSpam = null;
            }
            
            if (GameObject.Find("ShareSpamRank") && shareSpam != null && sharebutton.activeSelf)
            {
                // ShareSpamRank is highlighted only when the levelselect preference equals this
                // level's number, build index minus 13.
                if (PlayerPrefs.GetInt("levelselect") == SceneManager.GetActiveScene().buildIndex - 13)
                {
                    GameObject.Find("ShareSpamRank").GetComponent<Image>().sprite = Resources.Load("Sprites/tausta1", typeof(Sprite)) as Sprite;
                    GameObject.Find("ShareSpamRank").GetComponent<Animator>().SetTrigger("getu");
                }
            }
        }
    }

    /// <summary>
    /// Highlights Poppaa if it exists, plays this object's godo trigger, and has the Screenshotti
    /// object take a screenshot and play its getu trigger.
    /// </summary>
    public void Shareta()
    {
        if (GameObject.Find("Poppaa"))
        {
            GameObject.Find("Poppaa").GetComponent<Image>().sprite = Resources.Load("Sprites/tausta1", typeof(Sprite)) as Sprite;
        }
        gameObject.GetComponent<Animator>().SetTrigger("godo");
        GameObject screenshottaja = GameObject.Find("Screenshotti");
        screenshottaja.GetComponent<DoScreenshotnings>().TakeAnotherPieceOfMyScreenshotsBaby();
        screenshottaja.GetComponent<Animator>().SetTrigger("getu");
    }

    public void SharetaRank()
    {
        gameObject.GetComponent<Animator>().SetTrigger("godo");
        StartCoroutine(menerankingiin());
    }

    private IEnumerator menerankingiin()
    {
        // Half a second passes after the godo trigger before the player's escape runs and the
        // Ranking scene loads.
        yield return new WaitForSeconds(0.5f);
        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();
        SceneManager.LoadScene("Ranking");
    }

    /// <summary>
    /// Counts failed friend requests. The post-increment lets the values 0, 1 and 2 through, so at
    /// most three retries follow the first failure.
    /// </summary>
    private int friendRetries;
    void APICallBackS(IGraphResult result)
    {
        if (result.Error != null)
        {
            if (friendRetries++ < 3)
            {
                FB.API("/me/friends?fields=id", HttpMethod.GET, APICallBackS);
            }
            return;
        }

        // Each item in data is a dictionary whose id is stored as a string.
        List<object> list = result.ResultDictionary["data"] as List<object>;
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> dict = list[i] as Dictionary<string, object>;
            IDT.Add(dict["id"].ToString());
        }
        // Unity's object truth test skips the hand-off when the storage object is missing or
        // destroyed.
        if (ScoreStorageSystem)
        {
            ScoreStorageSystem.GetComponent<ScoreStore>().AddFriends(IDT);
        }
    }
}
