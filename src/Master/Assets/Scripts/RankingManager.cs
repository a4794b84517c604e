/*
 * Builds the ranking screen from the ScoreStore found by the PicStorage tag, showing the player's
 * name and picture. When logged in to Facebook, it clones the player's row for each friend, sorts
 * all rows by score from highest down and stacks them 60 units apart; when logged out, only the
 * player's row appears. Shareta builds a language-specific share card and posts the rank through
 * ShareFBScript. Each scene change plays a page sound and a PageChange animation, then waits 0.56
 * seconds before loading.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RankingManager : MonoBehaviour
{
    public Image taikakuva;
    public GameObject[] pageSounds;
    public GameObject sharetext;
    private GameObject ScoreStorageSystem;
    public ScoreStore ScoreStore1;
    public GameObject FBIndicator;
    public Image ProfilePicture;
    public GameObject taustakuva;
    public GameObject sharebut, menubut, FriendShowSpace, nayttoreika;
    bool CanShare;
    public ScrollRect rektumi;
    /// <summary>
    /// Sharing stays disabled until this is called, together with enabling the scroll view.
    /// </summary>
    public void StarttaaRektumi()
    {
        rektumi.enabled = true;
        CanShare = true;
    }
    /// <summary>
    /// When logged in, the player's own row is added first and friend clones follow.
    /// </summary>
    public List<GameObject> positiotaulukko = new List<GameObject>();
    public void restartthis()
    {
        StartCoroutine(backtothis());
    }
    IEnumerator backtothis()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        yield return new WaitForSeconds(.56f);
        SceneManager.LoadScene("Ranking");
    }
    public void Shareta()
    {

        if (CanShare)
        {
            if (FB.IsLoggedIn)
            {
                GameObject shareCard = GameObject.Find("ShareCard");

                // Languages 1 to 4 each pick their own card, and a level value of "45" picks the
                // 100 variant. For example, language 2 with "45" finds ShareCard100K, while any
                // other language keeps ShareCard.
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        shareCard = GameObject.Find("ShareCard100");
                    }
                    else
                    {
                        shareCard = GameObject.Find("ShareCard");
                    }
                }
                if (PlayerPrefs.GetInt("Language") == 2)
                {
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        shareCard = GameObject.Find("ShareCard100K");
                    }
                    else
                    {
                        shareCard = GameObject.Find("ShareCardK");
                    }
                }
                if (PlayerPrefs.GetInt("Language") == 3)
                {
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        shareCard = GameObject.Find("ShareCard100K2");
                    }
                    else
                    {
                        shareCard = GameObject.Find("ShareCardK2");
                    }
                }
                if (PlayerPrefs.GetInt("Language") == 4)
                {
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        shareCard = GameObject.Find("ShareCard100J");
                    }
                    else
                    {
                        shareCard = GameObject.Find("ShareCardJ");
                    }
                }
                // GameObject.Find returns only active objects, so the chosen card must be active
                // in the scene for these calls to reach it.
                shareCard.GetComponent<Animator>().SetTrigger("getu");
                // The card copies the score text, name and picture from the player's own row.
                shareCard.GetComponent<BuildShareCard>().Buildaa(FriendShowSpace.GetComponent<FriendLevelRanking>().scoreteksti.text, FriendShowSpace.GetComponent<FriendLevelRanking>().nametus.text, FriendShowSpace.GetComponent<FriendLevelRanking>().profpic);
                GameObject.Find("levelranktext").SetActive(false);
                GameObject.Find("ScrollView").SetActive(false);
                sharebut.SetActive(false);
                menubut.SetActive(false);
                StartCoroutine(ShowShareTextSoon());
                taustakuva.SetActive(false);
                ScoreStore1.GetComponent<ShareFBScript>().ShareRank(FriendShowSpace.GetComponent<FriendLevelRanking>().scoreteksti.text);
            }
            else
            {
                // Without a login, Varoitettu is reset to 0 before leaving for the Options scene.
                PlayerPrefs.SetInt("Varoitettu",0);
                StartCoroutine(BackToOptions());
            }


        }



    }

   
    IEnumerator ShowShareTextSoon()
    {
        yield return new WaitForSeconds(0.75f);
        sharetext.SetActive(true);
    }
    void Start()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        StartCoroutine(TeePisteet());
        if (FB.IsLoggedIn)
        {
            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");
            ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();
            FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
            // MyInfo[2] is parsed as a float to become the player's score.
            FriendShowSpace.GetComponent<FriendLevelRanking>().MakeMyScore(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, float.Parse(ScoreStore1.MyInfo[2]));
            positiotaulukko.Add(FriendShowSpace);
            // When AddSingleFriend got no friends, FriendStrings holds one entry while FriendList
            // is empty, so the loop below runs zero times.
            if (ScoreStorageSystem.GetComponent<ScoreStore>().FriendStrings.Length > 0)
            {
                for (int i = 0; i < ScoreStorageSystem.GetComponent<ScoreStore>().FriendList.Count; i++)
                {
                    // Each clone starts at the previous row's position, which is the player's row
                    // position, and is laid out again after sorting.
                    GameObject friendRow = Instantiate(FriendShowSpace, FriendShowSpace.transform.parent, worldPositionStays: true);
                    friendRow.GetComponent<FriendLevelRanking>().MakeScore(ScoreStore1.FriendList[i][0], ScoreStore1.FriendList[i][1], float.Parse(ScoreStore1.FriendList[i][2]));
                    friendRow.transform.localPosition = new Vector3(positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.x, positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.y);
                    // Names count from F2, because the player's row is already in the list when
                    // the first friend is named.
                    friendRow.name = "F" + (positiotaulukko.Count + 1);
                    // Every friend row gets taikakuva's sprite as its picture.
                    friendRow.GetComponent<FriendLevelRanking>().profpic.sprite = taikakuva.sprite;
                    positiotaulukko.Add(friendRow);
                    RectTransform content = nayttoreika.GetComponent<RectTransform>();
                    // Content height grows with each row: the player plus three friends gives 60 ×
                    // 4 + 60 = 300.
                    content.sizeDelta = new Vector2(content.sizeDelta.x, 60 * positiotaulukko.Count + 60);
                }
            }
            // Sorts by scoretus from highest to lowest. The top row keeps its position, and each
            // following row is placed 60 units below the one before.
            positiotaulukko.Sort((x, y) => y.GetComponent<FriendLevelRanking>().scoretus.CompareTo(x.GetComponent<FriendLevelRanking>().scoretus));
            for (int i = 1; i < positiotaulukko.Count; i++)
            {
                positiotaulukko[i].transform.localPosition = new Vector3(positiotaulukko[i - 1].transform.localPosition.x, positiotaulukko[i - 1].transform.localPosition.y-60f);
            }
            for (int i = 0; i < positiotaulukko.Count; i++)
            {
                positiotaulukko[i].GetComponent<FriendLevelRanking>().aloita();
            }

            // Highlights the player's own row in yellow, wherever the sort placed it.
            FriendShowSpace.GetComponent<FriendLevelRanking>().nametus.color = Color.yellow;
        }
        else if (!FB.IsLoggedIn)
        {
            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");
            ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();
            FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
            // Falls back to the levelselect preference as the score when MyInfo holds no entries.
            if (ScoreStore1.MyInfo.Length > 0)
            {
                FriendShowSpace.GetComponent<FriendLevelRanking>().MakeMyScore(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, float.Parse(ScoreStore1.MyInfo[2]));
            }
            else
            {
                FriendShowSpace.GetComponent<FriendLevelRanking>().MakeMyScore(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, PlayerPrefs.GetInt("levelselect"));
            }
            FriendShowSpace.GetComponent<FriendLevelRanking>().aloita();
        }
    }
    IEnumerator TeePisteet()
    {
        yield return new WaitForSeconds(.5f);
        // Triggers the camera fade half a second after the scene starts.
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("Feidaa");
    }
    public void BackToMenu()
    {
        StartCoroutine(BackToMenuJuu());
    }
    IEnumerator BackToMenuJuu()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        yield return new WaitForSeconds(.56f);
        SceneManager.LoadScene("MainMenu");
    }
    IEnumerator BackToOptions()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        yield return new WaitForSeconds(.56f);
        SceneManager.LoadScene("Options");
    }
}
