/*
 * Drives the level scene named by OldBossScene through the Host stepping helpers, and checks the
 * hand, points, hitpoints, pause and finish flow against PlayerPrefs, the ScoreStore on the
 * "PicStorage" object and the UI texts. Each test starts from PlayLevel, or from Storage plus
 * Host.Load, then advances time with RunFor, RunUntil or Frame before asserting, so the scripts
 * have had frames to act. The shared Hand and PointsScript.instance are read directly, and some
 * tests write their fields first to force a case such as a single hitpoint or a lower points goal.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Starting, steering, grabbing, points, losing, pausing and finishing a level, through the example's final level.
public class LevelTests : EngineTest
{
    /// <summary>
    /// Home position of the hand; tests compare against it after the arm rolls back, both as the
    /// transform position and as the last trail point.
    /// </summary>
    static readonly Vector3 start = new Vector3(0, -3, 0);

    [Fact]
    public void LevelWaitsForPlayThenAKeyThenTheArmComesOut()
    {
        Storage();
        Host.Load(OldBossScene.Name);
        Host.RunFor(2f);
        Assert.Equal("Play!    >", GameObject.Find("TextNext").GetComponent<Text>().text);
        // The intro text must be showing first; this NextSceneGo only brings up the ready object,
        // and movement stays off until a key is pressed.
        PointsScript.instance.NextSceneGo();
        Host.RunFor(3f);
        Assert.True(PointsScript.instance.ready.activeSelf);
        Assert.False(Hand.movement.movementon);
        Tap(KeyCode.Space);
        // RunUntil returns false on timeout, so this fails if Space does not turn movement on
        // within 2 s; the half second after lets the arm rise above start.
        Assert.True(Host.RunUntil(() => Hand.movement.movementon, 2f));
        Host.RunFor(0.5f);
        Assert.True(Hand.transform.position.y > start.y);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void StretchGrowsAndLeftTurnsTheHand()
    {
        PlayLevel();
        float stretch = Hand.venypituusfloat;
        Host.Press(KeyCode.LeftArrow);
        Host.RunFor(0.3f);
        Host.Release(KeyCode.LeftArrow);
        Assert.True(Hand.venypituusfloat > stretch);
        // Dist shows venypituusfloat divided by 100 with "0.##", so 1234 reads "12.34" and 0 reads
        // "0".
        Assert.Equal((Hand.venypituusfloat / 100).ToString("0.##"), GameObject.Find("Dist").GetComponent<Text>().text);
        float turned = Hand.transform.rotation.zAngle;
        Assert.True(turned > 10);
        AndroidMouseScript buttons = PointsScript.instance.GetComponent<AndroidMouseScript>();
        buttons.TurnLeft();
        Host.RunFor(0.3f);
        // The on-screen TurnLeft keeps turning for as long as it is held, like the arrow key;
        // after releaseLeft the angle must stay the same to three decimals.
        Assert.True(Hand.transform.rotation.zAngle > turned + 10);
        buttons.releaseLeft();
        turned = Hand.transform.rotation.zAngle;
        Host.RunFor(0.3f);
        Assert.Equal(turned, Hand.transform.rotation.zAngle, 3);
    }

    [Fact]
    public void GrabRollsTheArmBackWithTheObjectDropsItAndComesOutAgain()
    {
        PlayLevel();
        // The cup gets the "CollusionObject" tag and a 2D body and collider, and sits 0.2 units
        // above the hand, so the pull grabs it.
        GameObject cup = OldBossScene.Make("Cup", null, "CollusionObject", typeof(Rigidbody2D), typeof(CircleCollider2D));
        cup.transform.position = Hand.transform.position + new Vector3(0, 0.2f, 0);
        PullHome(cup);
        Assert.Equal(start, Hand.transform.position);
        // After the roll back the cup lies within 0.3 units of start and has no parent, and
        // movement must start again within a second.
        Assert.True((cup.transform.position - start).magnitude < 0.3f);
        Assert.Null(cup.transform.parent);
        Assert.True(Host.RunUntil(() => Hand.movement.movementon, 1f));
    }

    [Fact]
    public void AllPointsUnlockTheBottleAndLosingOneLocksItAgain()
    {
        Storage();
        Host.Load(OldBossScene.Name);
        // Lowering neededPoints to 2 before the first frames makes the second addPoints the
        // unlocking one: at 1/2 the bottle stays "NotYetPullo", at 2/2 it becomes "Pullo" with
        // glow and the success sound, and removePoints back to 1 reverses both tag and glow.
        PointsScript.instance.neededPoints = 2;
        Host.RunFor(0.5f);
        GameObject bottle = GameObject.Find("Bottle");
        PointsScript.instance.addPoints();
        Host.RunFor(0.1f);
        Assert.Equal("NotYetPullo", bottle.tag);
        PointsScript.instance.addPoints();
        Host.RunFor(0.1f);
        Assert.Equal("Pullo", bottle.tag);
        Assert.True(bottle.GetComponent<TagChange>().glow.activeSelf);
        Assert.Equal("2/2", PointsScript.instance.collectibleamount.text);
        Assert.True(Hand.sounds.success.isPlaying);
        PointsScript.instance.removePoints();
        Host.RunFor(0.1f);
        Assert.Equal("NotYetPullo", bottle.tag);
        Assert.False(bottle.GetComponent<TagChange>().glow.activeSelf);
    }

    [Fact]
    public void HazardCostsAHitpointAndTheLastOneRestartsTheLevelAndRetryZeroesTheStretch()
    {
        PlayLevel();
        Host.Trigger("Enter", GameObject.Find("Ballero"), Hand.gameObject);
        // Hitpoints start at 3, as the restart check below shows, so one hit leaves 2; a second
        // hit while deathrollingback is set costs nothing.
        Assert.Equal(2, PointsScript.instance.hitpoints);
        Assert.True(Hand.deathrollingback);
        Host.Trigger("Enter", GameObject.Find("Ballero"), Hand.gameObject);
        Assert.Equal(2, PointsScript.instance.hitpoints);
        Assert.True(Host.RunUntil(() => Hand.movement.movementon));
        // Once the roll back ends and movement resumes, the trail ends at the start position.
        Assert.Equal(start, Hand.trailrender.centerPositions.Last.Value);

        // Forcing one hitpoint makes the next hit the last one: one frame later both death
        // counters are 1, and half a second on the level has restarted with 3 hitpoints while
        // venypituusfloat has not dropped below its value before the hit.
        PointsScript.instance.hitpoints = 1;
        float stretch = Hand.venypituusfloat;
        Host.Trigger("Enter", GameObject.Find("Ballero"), Hand.gameObject);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Leveldeaths"));
        Assert.Equal(1, PlayerPrefs.GetInt("Totaldeaths"));
        Host.RunFor(0.5f);
        Assert.Equal(3, PointsScript.instance.hitpoints);
        Assert.True(Hand.venypituusfloat >= stretch);

        // Retry, unlike the restart above, clears the stored "Venypituus" to 0 and the Dist text
        // to "0", and counts as a second level death.
        PointsScript.instance.GetComponent<AndroidMouseScript>().Retry();
        Host.Frame();
        Host.RunFor(0.5f);
        Assert.Equal(0f, PlayerPrefs.GetFloat("Venypituus"));
        Assert.Equal("0", GameObject.Find("Dist").GetComponent<Text>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("Leveldeaths"));
    }

    [Fact]
    public void PauseStopsTimeAndTheHandContinueResumesAndExitGoesToTheWorldsLevelSelect()
    {
        PlayLevel();
        PointsScript.instance.PauseGame();
        // Pausing sets timeScale to 0, so a full second of RunFor leaves both position and
        // venypituusfloat unchanged.
        Host.Frame();
        Assert.True(PointsScript.instance.Paused);
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = Hand.transform.position;
        float stretch = Hand.venypituusfloat;
        Host.RunFor(1f);
        Assert.Equal(at, Hand.transform.position);
        Assert.Equal(stretch, Hand.venypituusfloat);
        PointsScript.instance.StartGoBack();
        // StartGoBack takes up to 1.5 s before timeScale is 1 again; StartGoToMenu then loads
        // "Levels43-45", and no "Player"-tagged object is left.
        Host.RunFor(1.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(at, Hand.transform.position);
        PointsScript.instance.StartGoToMenu();
        Host.RunFor(1f);
        Assert.Equal("Levels43-45", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void BottleBroughtHomeStoresTheStretchShowsTheScoreboardAndNextGoesOn()
    {
        PlayLevel();
        ScoreStore store = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ScoreStore>();
        PullHome(GameObject.Find("Bottle"));
        // The finish is detected by levelselect reaching 45; MyInfo[47] stores the stretch with
        // "#.##", so 4825 becomes "48.25".
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("levelselect") == 45));
        Host.RunFor(0.2f);
        string stretch = (Hand.venypituusfloat / 100).ToString("#.##");
        Assert.Equal(stretch, store.MyInfo[47]);
        Assert.Equal(0, PlayerPrefs.GetInt("OldBossdeaths"));
        Assert.Equal(stretch, GameObject.Find("F1").GetComponent<FriendTaulu>().scorete.text);
        Assert.Equal(1f, GameObject.Find("Bileet!").GetComponent<Image>().color.a);
        // The "Bileet!" image at full alpha marks the finish screen, and NextSceneGo must reach
        // the next build index within 5 s.
        PointsScript.instance.NextSceneGo();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().buildIndex == OldBossScene.BuildIndex + 1, 5f));
    }

    [Fact]
    public void ABetterStretchAlreadyKeptIsNotOverwritten()
    {
        PlayLevel();
        ScoreStore store = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ScoreStore>();
        // A kept "1.5" counts as better here and must survive the finish; OldBossdeaths stays 0
        // even with Leveldeaths set to 2, and VoittoKotiin ends false.
        store.MyInfo[47] = "1.5";
        PlayerPrefs.SetInt("OldBossdeaths", 0);
        PlayerPrefs.SetInt("Leveldeaths", 2);
        PullHome(GameObject.Find("Bottle"));
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("levelselect") == 45));
        Assert.Equal("1.5", store.MyInfo[47]);
        Assert.Equal(0, PlayerPrefs.GetInt("OldBossdeaths"));
        Assert.False(Hand.handcollide.VoittoKotiin);
    }
}
