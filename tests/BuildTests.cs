using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Music across scenes, the level select pages and the review and nickname dialogs.
public class BuildTests : EngineTest
{
    static void MusicScene(string name, int index, string tune, string ambient = null)
    {
        Host.RegisterScene(name, index, () =>
        {
            if (ambient != null)
            {
                OldBossScene.Make(ambient, null, "Ambient");
            }
            GameObject music = Make("MusicScript", typeof(SoundScript));
            music.GetComponent<SoundScript>().gamemusic = OldBossScene.Sound("GameMusic", music.transform, tune);
        });
    }

    [Fact]
    public void MusicCarriesOnAndAnotherTuneReplacesIt()
    {
        MusicScene("Baby1", 14, "Kids");
        MusicScene("Baby2", 15, "Kids");
        MusicScene("School1", 33, "Teens", "Birds");
        Host.Load("Baby1");
        SoundScript first = SoundScript.instance;
        first.MusicOn();
        first.MusicFade();
        Assert.Equal(0.25f, first.gamemusic.volume);
        SceneManager.LoadScene("Baby2");
        Host.Frame();
        Host.Frame();
        Assert.Same(first, SoundScript.instance);
        Assert.True(first.gamemusic.isPlaying);
        Assert.Equal(1f, first.gamemusic.volume);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "MusicScript");
        SceneManager.LoadScene("School1");
        Host.Frame();
        Host.Frame();
        Assert.NotSame(first, SoundScript.instance);
        Assert.True(first == null);
        Assert.Equal("Teens", SoundScript.instance.gamemusic.clip.name);
        Assert.True(SoundScript.instance.gamemusic.isPlaying);
        Assert.Same(SoundScript.instance.transform, GameObject.Find("Birds").transform.parent);
    }

    [Fact]
    public void NextPageButtonShowsOnlyWhenThePagesLevelsAreOpenAndTakesClicksInsideItsCollider()
    {
        Host.RegisterScene("Levels1-6", 2, () =>
        {
            Make("BackToMenuButton", typeof(Button));
            Make("Kenttanappi3", typeof(Button));
            GameObject next = Make("SeuraavaSivu", typeof(Button), typeof(CircleCollider2D), typeof(ButtonHitbox));
            next.transform.position = new Vector3(100, 50, 0);
            next.GetComponent<CircleCollider2D>().radius = 20;
        });
        PlayerPrefs.SetInt("levelselect", 5);
        Host.Load("Levels1-6");
        Assert.Null(GameObject.Find("SeuraavaSivu"));
        PlayerPrefs.SetInt("levelselect", 6);
        Host.Load("Levels1-6");
        GameObject page = GameObject.Find("SeuraavaSivu");
        Navigation nav = GameObject.Find("BackToMenuButton").GetComponent<Button>().navigation;
        Assert.Equal(Navigation.Mode.Explicit, nav.mode);
        Assert.Same(page.GetComponent<Button>(), nav.selectOnRight);
        Assert.Same(GameObject.Find("Kenttanappi3").GetComponent<Button>(), nav.selectOnUp);
        ButtonHitbox hitbox = page.GetComponent<ButtonHitbox>();
        Assert.True(hitbox.IsRaycastLocationValid(new Vector2(110, 55), null));
        Assert.False(hitbox.IsRaycastLocationValid(new Vector2(125, 65), null));
    }

    [Fact]
    public void NicknameContinueNeedsANameAndReviewOpensTheStorePage()
    {
        GameObject dialog = Make("Poppaa2", typeof(Animator), typeof(ReviewScript));
        ReviewScript review = dialog.GetComponent<ReviewScript>();
        review.contbut = Make("Continue", typeof(Button)).GetComponent<Button>();
        review.teksti = Make("Name", typeof(Text)).GetComponent<Text>();
        review.NAPPIPAALLE();
        Assert.False(review.contbut.interactable);
        review.teksti.text = "Aino";
        review.NAPPIPAALLE();
        Assert.True(review.contbut.interactable);
        review.review();
        Assert.Equal("market://details?id=YOUR_APP_ID", Host.openedURL);
        GameObject shot = Make("Screenshotti", typeof(Animator), typeof(DoScreenshotnings));
        review.GoDown();
        Assert.Contains("godo", dialog.GetComponent<Animator>().triggers);
        Assert.Contains("godo", shot.GetComponent<Animator>().triggers);
    }
}
