using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Strategy help, glove help and gloves, comic pages.
public class HelpTests : EngineTest
{
    static GameObject Thing(string name, float x) 
    {
        GameObject thing = Tagged(name, "CollusionObject", typeof(Rigidbody2D), typeof(CircleCollider2D));
        thing.transform.position = new Vector3(x, 1, 0);
        return thing;
    }

    static string Sprite(GameObject thing, string child) => thing.transform.Find(child).GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void StrategyHelpNumbersTheOrderMovesThePointerOnAndStopsOutOfTurnGrabs()
    {
        Host.RegisterScene("Eldercare1", 56, () =>
        {
            OldBossScene.Build();
            PointsScript points = GameObject.Find("Points").GetComponent<PointsScript>();
            points.numero = Host.Prefab("Numero");
            points.numero.AddComponent<SpriteRenderer>();
            points.osoitin = Host.Prefab("Osoitin");
            points.osoitin.tag = "tahtain";
            GameObject cup = Thing("Cup", -1);
            points.numeroitavat = new[] { cup, Thing("Plate", 1), cup };
        });
        Storage();
        Host.Load("Eldercare1");
        Host.RunFor(0.5f);
        PointsScript.instance.StrategyOn();
        Host.Frame();
        Host.RunFor(1f);
        GameObject cupNow = GameObject.Find("Cup"), plate = GameObject.Find("Plate");
        Assert.True(PointsScript.instance.HelpIsOn);
        Assert.Equal(new[] { "1", "3", "2" }, new[] { Sprite(cupNow, "XXX0"), Sprite(cupNow, "XXX1"), Sprite(plate, "tekstixyz") });
        Assert.Same(cupNow, PointsScript.instance.nextKerattava);

        PointsScript.instance.NextSceneGo();
        Host.RunFor(2.5f);
        Tap(KeyCode.Space);
        Assert.True(Host.RunUntil(() => Hand.movement.movementon));
        Host.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Apunumero"));
        Assert.Equal(cupNow.transform, GameObject.FindGameObjectWithTag("tahtain").transform.parent);

        Host.Trigger("Enter", Hand.gameObject, plate);
        Tap(KeyCode.Z);
        Assert.Null(plate.transform.parent);
        Assert.True(Host.RunUntil(() => Hand.movement.movementon));

        PullHome(cupNow);
        Host.Frame();
        Assert.Same(plate, PointsScript.instance.nextKerattava);
        Assert.Equal(plate.transform, Assert.Single(GameObject.FindGameObjectsWithTag("tahtain")).transform.parent);
    }

    [Fact]
    public void AGloveUsedOnALevelGivesTheGloveHandThereAndNotElsewhere()
    {
        Host.RegisterResource("Prefabs/PivotGloveSenior", OldBossScene.HandPrefab("PivotGloveSenior"));
        Host.RegisterScene("Eldercare2", 57, OldBossScene.Build);
        PlayerPrefs.SetInt("GloveAmount", 2);
        PlayLevel();
        PointsScript.instance.GloveOn();
        Assert.Equal(1, PlayerPrefs.GetInt("GloveAmount"));
        Assert.Equal("1", GameObject.Find("GloveIcon (1)").GetComponentInChildren<Image>().sprite.name);
        Host.RunFor(1.2f);
        Assert.Equal("PivotGloveSenior(Clone)", Hand.name);
        Assert.Equal(9999, PointsScript.instance.hitpoints);

        Hand.escape();
        SceneManager.LoadScene("Eldercare2");
        Host.Frame();
        Host.Frame();
        Assert.Equal("PivotSenior(Clone)", Hand.name);
        Assert.Equal(3, PointsScript.instance.hitpoints);
        Assert.False(PointsScript.instance.GloveHelpOn);
    }

    [Fact]
    public void WithNoGlovesLeftThePopupWaitsAndCancelGivesTheDialogBack()
    {
        GameObject popup = Host.Prefab("HANSKAOSTO");
        popup.AddComponent<Animator>();
        popup.AddComponent<ChangeGloveNumber>();
        Host.RegisterResource("Prefabs/HANSKAOSTO", popup);
        GameObject help = Host.Prefab("APUA");
        help.AddComponent<AudioSource>();
        foreach (string child in new[] { "Strategy", "Glove", "NoHelp" })
        {
            OldBossScene.Make(child, help.transform, "Untagged", typeof(Button));
        }
        OldBossScene.Make("Image", help.transform, "Untagged", typeof(Image), typeof(ChangeGloveNumber));
        help.AddComponent<Avunkyselija>();
        Storage();
        Host.Load(OldBossScene.Name);
        Avunkyselija dialog = Object.Instantiate(help, GameObject.Find("Canvas").transform, false).GetComponent<Avunkyselija>();
        Host.RunFor(1f);

        dialog.HanskaApu();
        Host.RunFor(2f);
        GameObject shown = GameObject.Find("HANSKAOSTO(Clone)");
        Assert.Contains("getu", shown.GetComponent<Animator>().triggers);
        Assert.False(dialog.b2.enabled);
        shown.GetComponent<ChangeGloveNumber>().CANCEL();
        Host.RunFor(1f);
        Assert.Contains("godo", shown.GetComponent<Animator>().triggers);
        Assert.True(dialog.b2.enabled);
        dialog.StrategiaApu();
        Assert.True(dialog.jatka);
        Assert.Equal(1, PlayerPrefs.GetInt("StrategiaApu"));
    }

    [Fact]
    public void TheComicHoldsTheStartUntilAKeyAndTheEndCreditsLoadTheTutorialScreen()
    {
        Host.RegisterScene("Eldercare1", 56, () =>
        {
            OldBossScene.Build();
            SarjakuvaScripti comic = Make("Sarjis", typeof(SarjakuvaScripti)).GetComponent<SarjakuvaScripti>();
            comic.teksti = Make("PressAnyKey");
            comic.sarjis = Make("Comic", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            comic.sarjis.enabled = false;
        });
        Storage();
        Host.Load("Eldercare1");
        Host.RunFor(1f);
        PointsScript.instance.NextSceneGo();
        Host.RunFor(5f);
        SarjakuvaScripti shown = GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>();
        Assert.True(shown.showing);
        Assert.False(PointsScript.instance.ready.activeSelf);
        Tap(KeyCode.Space);
        Host.RunFor(3f);
        Assert.True(shown.seenalready);
        Assert.True(PointsScript.instance.ready.activeSelf);
        Tap(KeyCode.Space);
        Assert.True(Host.RunUntil(() => Hand.movement.movementon));

        SarjakuvaScripti credits = Make("Credits", typeof(SarjakuvaScripti)).GetComponent<SarjakuvaScripti>();
        credits.sarjis2 = Make("CreditsPage");
        credits.tektsi2 = Make("CreditsText");
        Make("Clear");
        credits.showENDCREDITS();
        Host.RunFor(3f);
        Assert.True(credits.showing);
        Tap(KeyCode.Space);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "TutorialScreen", 2f));
    }
}
