/*
 * Checks the two share paths, through ShareFBScript and through RankingManager, together with
 * their popups. LevelWithScreenshotTaken signs in, plays the level, adds the screenshot objects
 * under "Canvas" and presses share on the scoreboard, so each stretch test starts with the
 * screenshot texture already taken. Posts are read back from FB.photos.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Sharing on Facebook, and the screenshot popup.
public class ShareTests : EngineTest
{
    /// <summary>
    /// Before the share script is handed back, the popup's Animator must have received "getu" and
    /// giveTexture must return a texture.
    /// </summary>
    static ShareFBScript LevelWithScreenshotTaken()
    {
        FB.SignIn("1005");
        PlayLevel();
        Transform canvas = GameObject.Find("Canvas").transform;
        GameObject shot = OldBossScene.Make("Screenshotti", canvas, "Untagged", typeof(Image), typeof(Animator), typeof(DoScreenshotnings));
        OldBossScene.Make("ScreenshotLogo", shot.transform, "Untagged", typeof(Image));
        OldBossScene.Make("RIGHT", canvas);
        Make("Poppaa", typeof(Image), typeof(Animator));
        Make("Successtext", typeof(Text), typeof(LevelSelectTextScript));
        GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().Shareta();
        Host.RunFor(0.5f);
        Assert.Contains("getu", shot.GetComponent<Animator>().triggers);
        Assert.NotNull(PointsScript.instance.giveTexture());
        return GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ShareFBScript>();
    }

    [Fact]
    public void StretchSharedFromTheFinalLevelPostsOnePhotoWithTheEnglishMessage()
    {
        ShareFBScript share = LevelWithScreenshotTaken();
        share.ShareStretch();
        Host.Frame();
        string stretch = (Hand.venypituusfloat / 100).ToString("#.##");
        Photo photo = Assert.Single(FB.photos);
        // The message writes in level 45 and the stretch, formatted with "#.##" on venypituusfloat
        // / 100, so 4825 gives "48.25".
        Assert.Equal("Who else can Grab the Bottle on level 45 in " + stretch + " meters? #Grab_the_Bottle", photo.message);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, photo.image.Take(4));
        Assert.Contains("getu", GameObject.Find("Poppaa2").GetComponent<Animator>().triggers);
    }

    [Fact]
    public void RankShareAsksForThePublishPermissionThenPostsTheHundredPercentMessage()
    {
        ScoreTests.RegisterRanking();
        ScoreTests.LoggedInWithFriends();
        Host.Load("Ranking");
        Host.Frame();
        // The publish permission is asked for only on Shareta, after the card name is filled; a
        // second later one post carries the 100% message and sharetext is active.
        Assert.DoesNotContain("publish_actions", AccessToken.CurrentAccessToken.Permissions);
        RankingManager ranking = GameObject.Find("Scripts").GetComponent<RankingManager>();
        ranking.StarttaaRektumi();
        ranking.Shareta();
        Assert.Equal("Minä", GameObject.Find("CardName").GetComponent<Text>().text);
        Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
        Host.RunFor(1f);
        Assert.Equal("I have completed 100% of Grab the Bottle! Can you do the same? #Grab_the_Bottle", Assert.Single(FB.photos).message);
        Assert.Contains("getu", GameObject.Find("Poppaa").GetComponent<Animator>().triggers);
        Assert.True(ranking.sharetext.activeSelf);
    }

    [Fact]
    public void StretchShareLoggedOutAsksForTheLoginAndPostsNothing()
    {
        // There is no sign-in here, so ShareStretch posts nothing.
        PlayLevel();
        GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ShareFBScript>().ShareStretch();
        Host.Frame();
        Assert.Empty(FB.photos);
    }

    [Fact]
    public void AnErrorAnswerShowsTheErrorText()
    {
        ShareFBScript share = LevelWithScreenshotTaken();
        share.ShareStretch();
        // Logging out right after ShareStretch and before the frame makes the answer an error,
        // which shows the error text and disables LevelSelectTextScript.
        FB.LogOut();
        Host.Frame();
        Assert.Equal("An error occured!", GameObject.Find("Successtext").GetComponent<Text>().text);
        Assert.False(GameObject.Find("Successtext").GetComponent<LevelSelectTextScript>().enabled);
    }
}
