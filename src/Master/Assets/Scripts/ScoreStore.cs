/*
 * Holds the player's record and the friends' score data. MyInfo is a string array with an id at 0,
 * a name at 1 and a level value at 2, and FriendList splits each friend string on colons.
 * AddFriends and UpdateFriends send the colon-joined friend ids to GetPlayerScores. GetFriendPics
 * caches friend pictures as named child objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class ScoreStore : MonoBehaviour
{
    public string[] MyInfo;
    public string[] FriendStrings;
    public List<string> friendIDt;
    string FriendString;
    public List<List<string>> FriendList = new List<List<string>>();
    public void AddMe(string[] arr)
    {
        MyInfo = arr;
        // Keeps only the digits of the id, so "id:123" becomes "123".
        MyInfo[0] = Regex.Replace(MyInfo[0], "[^0-9]+", string.Empty);
    }
    public void MakeOnFly(string nimi, long code)
    {
        MyInfo = new string[48];
        MyInfo[0] = code.ToString();
        MyInfo[1] = nimi;
        MyInfo[2] = PlayerPrefs.GetInt("levelselect").ToString();
        // Fills indices 3 to 47, forty-five entries, with "0,00".
        for (int i = 3; i <= 47; i++)
        {
            MyInfo[i] = "0,00";

        }
        MyInfo[0] = Regex.Replace(MyInfo[0], "[^0-9]+", string.Empty);
    }
    public void AddSingleFriend(string[] arr)
    {
        if (arr.Length > 0)
        {
            FriendStrings = arr;
        }
        else
        {
            // An empty input still leaves one entry in FriendStrings, while FriendList stays
            // empty.
            FriendStrings = new string[] { "llll" };
        }
        FriendList = new List<List<string>>();
        for (int i = 0; i < arr.Length; i++)
        {
            string[] noh = arr[i].Split(':');
            // Only the first friend's first field is reduced to digits.
            if (i == 0)
            {
                noh[0] = Regex.Replace(noh[0], "[^0-9]+", string.Empty);

            }
            FriendList.Add(noh.ToList());
        }

    }
    public void AddFriends(List<string> yarr)
    {

        friendIDt = yarr;
        FriendString = string.Join(":", friendIDt.ToArray());
        GetComponent<GetPlayerScores>().GetFriendScoret(FriendString);
    }
    public void UpdateFriends()
    {

        // Reuses the ids from the last AddFriends call, so AddFriends must have run first.
        FriendString = string.Join(":", friendIDt.ToArray());
        GetComponent<GetPlayerScores>().GetFriendScoret(FriendString);
    }
    IEnumerator GetFriendPics()
    {
        for (int i = 0; i < friendIDt.Count; i++)
        {
            // A child named after the id already holds that friend's picture, so each picture is
            // downloaded once.
            if (gameObject.transform.Find(friendIDt[i]) == null)
            {
                string stringToDownload = "https://graph.facebook.com/" + friendIDt[i] + "/picture?type=square&height=128&width=128";

                WWW url = new WWW(stringToDownload);
                yield return url;
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                Sprite sprite = Sprite.Create(url.texture, new Rect(0, 0, url.texture.width, url.texture.height), new Vector2(0, 0));
                GameObject spritestore = new GameObject(friendIDt[i]);
                spritestore.transform.SetParent(gameObject.transform);
                spritestore.AddComponent<Image>();
                spritestore.GetComponent<Image>().sprite = sprite;
            }
        }


    }
}
