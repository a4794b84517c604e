/*
 * Checks the scoreboard built in the level scene, the server round trips of GetPlayerScores and
 * ScoreStore, and the Ranking page. Scores come from OldBossScene.server or from handlers given to
 * Host.Serve, and a handler that returns null for every path stands for a server with no answer.
 * Row and Text turn a board row into a "name score" string, so a whole board compares as one
 * sequence. RegisterRanking and LoggedInWithFriends are internal so that ShareTests can build the
 * same Ranking page and the same logged-in store with friends.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The level scoreboard, online player scores and the ranking page.
public class ScoreTests : EngineTest
{
    /// <summary>
    /// Colour of the first place number; the asserts check that the top row keeps it after my row
    /// moves into first place.
    /// </summary>
    static Color Gold => new Color32(241, 216, 53, 255);

    static GameObject Row(string name) => GameObject.Find(name);

    /// <summary>
    /// Joins the row's name and score texts with one space, for example "Väinö 48.25";
    /// GameObject.Find returns null for a missing row, so missing rows are checked with Assert.Null
    /// on Row and not through Text.
    /// </summary>
    static string Text(GameObject row) => row.GetComponent<FriendTaulu>().nimite.text + " " + row.GetComponent<FriendTaulu>().scorete.text;

    [Fact]
    public void LevelScoreboardShowsTheServersTopThreeOrNobodyYet()
    {
        Storage();
        Host.Load(OldBossScene.Name);
        Host.RunFor(0.2f);
        // The server's three scores show in ascending order, with the lowest in Top1.
        Assert.Equal(new[] { "Väinö 48.25", "Aino 61.5", "Ilmari 75" }, new[] { "Top1", "Top2", "Top3" }.Select(n => Text(Row(n))));

        // The same scene builder, registered as "Eldercare2" at build index 57, gets no server
        // scores, and the board then has a single "- -" row with no Top2 or Top3.
        Host.RegisterScene("Eldercare2", 57, OldBossScene.Build);
        Host.Load("Eldercare2");
        Host.RunFor(0.2f);
        Assert.Equal("- -", Text(Row("Top1")));
        Assert.Null(Row("Top2"));
        Assert.Null(Row("Top3"));
    }

    [Fact]
    public void LoggedInTheBoardSortsMyRowAndMyFriendsAndABetterStretchMovesMeUp()
    {
        // My server row is seeded with 45 entries, 44 of them "0" and the last "55", and the board
        // shows 55 as my score between Väinö and Aino.
        OldBossScene.server.Seed("1005", "Minä", 45, Enumerable.Repeat("0", 44).Append("55").ToArray());
        FB.SignIn("1005", "1001", "1002", "1004");
        OldBossScene.Make("ScoreStorage", null, "PicStorage", typeof(ScoreStore), typeof(DontDestroy), typeof(Image), typeof(GetPlayerScores), typeof(ShareFBScript)).GetComponent<DontDestroy>().nimi = "Minä";
        Host.Load(OldBossScene.Name);
        Host.RunFor(0.5f);
        ScoreBoardScript board = GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>();
        // positiotaulukko holds the board rows in rank order, with position texts 1 to 3.
        Assert.Equal(new[] { "Väinö 48.25", "Minä 55", "Aino 61.5" }, board.positiotaulukko.Select(Text));
        Assert.Equal(new[] { "1", "2", "3" }, board.positiotaulukko.Select(r => r.GetComponent<FriendTaulu>().positio.text));
        Assert.Equal(Gold, board.positiotaulukko[0].GetComponent<FriendTaulu>().positio.color);

        // Setting venypituusfloat to 4000 and running GetFacebookData on the /me answer puts "Minä
        // 40" (4000 / 100) ahead of 48.25, so the lower value ranks higher; the gold stays on the
        // first row and the second row reads 2.
        Hand.venypituusfloat = 4000;
        FB.API("/me?fields=id", HttpMethod.GET, Hand.handcollide.GetFacebookData);
        Assert.Equal("Minä 40", Text(board.positiotaulukko[0]));
        Assert.Equal(Gold, board.positiotaulukko[0].GetComponent<FriendTaulu>().positio.color);
        Assert.Equal("2", board.positiotaulukko[1].GetComponent<FriendTaulu>().positio.text);
    }

    [Fact]
    public void WithoutARowFromTheServerTheBoardMakesOneOfflineAndLogsOut()
    {
        // A handler that answers null for every path leaves the board without my row; after 6 s
        // the login state is false, and the store holds an offline MyInfo of 48 entries, whose
        // last index, 47, is where a finished level's stretch is stored.
        Host.Serve("scores.example", (path, form) => null);
        FB.SignIn("1005");
        OldBossScene.Make("ScoreStorage", null, "PicStorage", typeof(ScoreStore), typeof(DontDestroy), typeof(Image), typeof(GetPlayerScores), typeof(ShareFBScript));
        Host.Load(OldBossScene.Name);
        Host.RunFor(6f);
        Assert.False(FB.IsLoggedIn);
        Assert.Equal(48, GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ScoreStore>().MyInfo.Length);
        Assert.Equal("123400074589012345", GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ScoreStore>().MyInfo[0]);
    }

    [Fact]
    public void PlayerScoresFriendsAndNameChangesGoThroughTheServer()
    {
        GameObject storage = Storage();
        PlayerPrefs.SetString("nimimerkki", "Pelaaja");
        GetPlayerScores scores = storage.GetComponent<GetPlayerScores>();
        // GetPlayerScoret for id 1004 fills MyInfo with the id, the "nimimerkki" name and "44",
        // copies 44 into levelselect and writes the name to the server row.
        scores.GetPlayerScoret(1004);
        Host.Frame();
        ScoreStore store = storage.GetComponent<ScoreStore>();
        Assert.Equal(new[] { "1004", "Pelaaja", "44" }, store.MyInfo.Take(3));
        Assert.Equal(44, PlayerPrefs.GetInt("levelselect"));
        Assert.Equal("Pelaaja", OldBossScene.server.Row("1004")[1]);

        // Friend ids are joined with ":", and each friend arrives in FriendList with the name at
        // index 1; an empty array added to a fresh store leaves FriendList empty.
        scores.GetFriendScoret("1001:1002");
        Host.Frame();
        Assert.Equal(new[] { "Aino", "Väinö" }, store.FriendList.Select(f => f[1]));
        ScoreStore empty = Make("EmptyStore", typeof(ScoreStore)).GetComponent<ScoreStore>();
        empty.AddSingleFriend(new string[0]);
        Assert.Empty(empty.FriendList);

        // A name change needs two frames before the server row, "nimimerkki" and the switch to
        // Options all show it.
        scores.StartNameChange("Uusi", 1001);
        Host.Frame();
        Host.Frame();
        Assert.Equal("Uusi", OldBossScene.server.Row("1001")[1]);
        Assert.Equal("Uusi", PlayerPrefs.GetString("nimimerkki"));
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
        // A hand-made changename request for another name, with its matching hash, must come back
        // with an error and leave the row at "Uusi".
        Assert.NotNull(new WWW("http://scores.example/changename.php?name=X&id=1001&hash=" + MD5Test.Md5Sum("X1001")).error);
        Assert.Equal("Uusi", OldBossScene.server.Row("1001")[1]);

        // With a server that answers null, the next change leaves "nimimerkki" at the previous
        // name.
        Host.Serve("scores.example", (path, form) => null);
        Storage().GetComponent<GetPlayerScores>().StartNameChange("Kolmas", 1001);
        Host.Frame();
        Host.Frame();
        Assert.Equal("Uusi", PlayerPrefs.GetString("nimimerkki"));
    }

    /// <summary>
    /// Registers "Ranking" at build index 5 with a builder that creates the camera page, a
    /// RankingManager on "Scripts" with its fields filled, and one FriendLevelRanking row under the
    /// scroll content. The objects made at the end get no RankingManager field, so tests look them
    /// up by name, such as "CardName". sharetext starts inactive, so ShareTests can see it turn on
    /// after a share.
    /// </summary>
    internal static void RegisterRanking()
    {
        Host.RegisterScene("Ranking", 5, () =>
        {
            GameObject camera = OldBossScene.Make("Main Camera", null, "MainCamera", typeof(Camera));
            OldBossScene.Make("Page", camera.transform, "Untagged", typeof(Animator));
            RankingManager ranking = Make("Scripts", typeof(RankingManager)).GetComponent<RankingManager>();
            ranking.taikakuva = Make("Taikakuva", typeof(Image)).GetComponent<Image>();
            ranking.pageSounds = new[] { Make("PageSound", typeof(AudioSource)) };
            ranking.sharetext = Make("ShareText");
            ranking.sharetext.SetActive(false);
            ranking.FBIndicator = Make("FBIndicator", typeof(Text));
            ranking.ProfilePicture = Make("ProfilePicture", typeof(Image)).GetComponent<Image>();
            ranking.taustakuva = Make("Tausta");
            ranking.sharebut = Make("ShareButton", typeof(Button));
            ranking.menubut = Make("MenuButton", typeof(Button));
            ranking.rektumi = Make("ScrollView", typeof(ScrollRect)).GetComponent<ScrollRect>();
            ranking.nayttoreika = OldBossScene.Make("Content", ranking.rektumi.transform, "Untagged", typeof(RectTransform));
            ranking.FriendShowSpace = OldBossScene.Make("F1", ranking.nayttoreika.transform, "Untagged", typeof(FriendLevelRanking));
            FriendLevelRanking row = ranking.FriendShowSpace.GetComponent<FriendLevelRanking>();
            row.scoreteksti = OldBossScene.Make("Percent", row.transform, "Untagged", typeof(Text)).GetComponent<Text>();
            row.nametus = OldBossScene.Make("Name", row.transform, "Untagged", typeof(Text)).GetComponent<Text>();
            row.profpic = OldBossScene.Make("Picture", row.transform, "Untagged", typeof(Image)).GetComponent<Image>();
            Make("levelranktext", typeof(Text));
            GameObject card = Make("ShareCard100", typeof(Animator), typeof(BuildShareCard));
            card.GetComponent<BuildShareCard>().namem = Make("CardName", typeof(Text)).GetComponent<Text>();
            card.GetComponent<BuildShareCard>().percentti = Make("CardPercent", typeof(Text)).GetComponent<Text>();
            card.GetComponent<BuildShareCard>().foto = Make("CardPhoto", typeof(Image)).GetComponent<Image>();
            Make("Poppaa", typeof(Image), typeof(Animator));
            Make("Successtext", typeof(Text), typeof(LevelSelectTextScript));
        });
    }

    /// <summary>
    /// With FB.SignIn for 1005, 1001 and 1004, names the store "Minä" and sets MyInfo[2] to "45";
    /// each friend entry has the form "id:name:value".
    /// </summary>
    internal static ScoreStore LoggedInWithFriends()
    {
        FB.SignIn("1005", "1001", "1004");
        ScoreStore store = Storage().GetComponent<ScoreStore>();
        store.GetComponent<DontDestroy>().nimi = "Minä";
        store.MyInfo[2] = "45";
        store.AddSingleFriend(new[] { "1004:Kullervo:20", "1001:Aino:30" });
        return store;
    }

    [Fact]
    public void RankingPageListsMeAndMyFriendsBestFirstWithTheirPercent()
    {
        RegisterRanking();
        LoggedInWithFriends();
        Host.Load("Ranking");
        Host.Frame();
        RankingManager ranking = GameObject.Find("Scripts").GetComponent<RankingManager>();
        // Percent is the value over 45, cut to a whole number: 45 gives 100%, Aino's 30 gives 66%
        // (66.7) and Kullervo's 20 gives 44% (44.4); rows run from highest to lowest, and my own
        // row is yellow.
        Assert.Equal(new[] { "Minä 100%", "Aino 66%", "Kullervo 44%" }, ranking.positiotaulukko.Select(r => r.GetComponent<FriendLevelRanking>().nametus.text + " " + r.GetComponent<FriendLevelRanking>().scoreteksti.text));
        Assert.Equal(Color.yellow, ranking.FriendShowSpace.GetComponent<FriendLevelRanking>().nametus.color);
        ranking.BackToMenu();
        Host.RunFor(1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoggedOutTheRankingPageShowsMyRowAloneAndShareGoesToOptions()
    {
        RegisterRanking();
        // Logged out with an empty MyInfo, the list stays empty and my row uses levelselect, so 9
        // of 45 gives 20%; sharing from here leads to Options.
        PlayerPrefs.SetInt("levelselect", 9);
        Storage().GetComponent<ScoreStore>().MyInfo = new string[0];
        Host.Load("Ranking");
        Host.Frame();
        RankingManager ranking = GameObject.Find("Scripts").GetComponent<RankingManager>();
        Assert.Empty(ranking.positiotaulukko);
        Assert.Equal("20%", ranking.FriendShowSpace.GetComponent<FriendLevelRanking>().scoreteksti.text);
        ranking.StarttaaRektumi();
        ranking.Shareta();
        Host.RunFor(1f);
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
    }
}
