using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The level objects, driven by the trigger and collision messages that the physics engine would send.
public class LevelObjectTests : EngineTest
{
    /// <summary>
    /// Loads the level and runs one frame, so the scene's objects are in place before a test adds
    /// its own.
    /// </summary>
    static void LevelLoaded()
    {
        Storage();
        Host.Load(OldBossScene.Name);
        Host.Frame();
    }

    /// <summary>
    /// Fruits carry the "CollusionFruit" tag, and their animator is off.
    /// </summary>
    static GameObject Fruit(string name)
    {
        GameObject fruit = OldBossScene.Make(name, null, "CollusionFruit", typeof(Animator), typeof(PolygonCollider2D));
        fruit.GetComponent<Animator>().enabled = false;
        return fruit;
    }

    /// <summary>
    /// Blending pineapple, strawberry_box and banana in that order scores 3, sends "1", "2", "3" to
    /// the display and removes each fruit within 0.2 s. A fourth fruit out of that order counts one
    /// level death, sets the points back to 0 and removes the blender.
    /// </summary>
    [Fact]
    public void BlenderTakesTheFruitsInOrderAndAWrongOneRestartsTheLevel()
    {
        PlayLevel();
        GameObject blender = Make("Blender", typeof(AudioSource), typeof(Animator), typeof(CircleCollider2D), typeof(Blender));
        blender.GetComponent<Blender>().puna = Make("Puna", typeof(Animator));
        blender.GetComponent<Blender>().kelta = Make("Kelta", typeof(Animator));
        // The frame runs after puna and kelta are set, so the blender starts with both in place.
        Host.Frame();
        Animator display = Tagged("Display", "Finish", typeof(Animator), typeof(AudioSource)).GetComponent<Animator>();
        foreach (string name in new[] { "pineapple", "strawberry_box", "banana" })
        {
            GameObject fruit = Fruit(name);
            Host.Trigger("Enter", blender, fruit);
            Host.RunFor(0.2f);
            Assert.Null(GameObject.Find(name));
        }
        Assert.Equal(3, PointsScript.instance.tellPoints());
        Assert.Equal(new[] { "1", "2", "3" }, display.triggers);

        Host.Trigger("Enter", blender, Fruit("banana"));
        Host.RunFor(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("Leveldeaths"));
        Assert.Equal(0, PointsScript.instance.tellPoints());
        Assert.Null(GameObject.Find("Blender"));
    }

    /// <summary>
    /// Three foods go on the grill and one is taken off before it grills, so the grill gives 2
    /// points, not 3. Food on the grill can be taken but loses DraggableObjects, and leaving the
    /// grill gives it back.
    /// </summary>
    [Fact]
    public void GrillGivesAPointForEachFoodStillOnItWhenItGrills()
    {
        LevelLoaded();
        Make("RuokaTappaja", typeof(AudioSource));
        GrillausScripti grill = Make("Grill", typeof(Animator), typeof(AudioSource), typeof(GrillausScripti)).GetComponent<GrillausScripti>();
        grill.GetComponent<Animator>().enabled = false;
        GameObject[] foods = new[] { "Maissi", "Varras", "Kana" }.Select(n => Make(n, typeof(DraggableObjects), typeof(ToolFickle), typeof(AudioSource), typeof(SpriteRenderer), typeof(Outline))).ToArray();
        grill.maissi = foods[0];
        grill.varras = foods[1];
        grill.kana = foods[2];
        Host.Frame();
        foreach (GameObject food in foods)
        {
            Host.Trigger("Enter", grill.gameObject, food);
        }
        Host.Frame();
        Assert.All(foods, f => Assert.True(f.GetComponent<ToolFickle>().canTake && f.GetComponent<DraggableObjects>() == null));
        Host.Trigger("Exit", grill.gameObject, foods[2]);
        Host.Frame();
        Assert.NotNull(foods[2].GetComponent<DraggableObjects>());
        grill.NYRILLATAAN();
        Host.RunFor(4f);
        Assert.Equal(2, PointsScript.instance.tellPoints());
        // Grilled maissi turns (214, 176, 0) and grilled varras (206, 206, 206). Kana left the
        // grill, so it stays fully opaque.
        Assert.Equal((Color)new Color32(214, 176, 0, 255), foods[0].GetComponent<SpriteRenderer>().color);
        Assert.Equal((Color)new Color32(206, 206, 206, 255), foods[1].GetComponent<SpriteRenderer>().color);
        Assert.Equal(1f, foods[2].GetComponent<SpriteRenderer>().color.a);
    }

    /// <summary>
    /// A nut entering lowers the lift to y = -0.95 and raises the wall to y = 4.275 within 2 s, and
    /// it rides on the lift as its child. When the nut leaves, the lift returns to y = 0.
    /// </summary>
    [Fact]
    public void NutOnTheLiftLowersItAndRaisesTheWallAndTakenOffTheLiftComesBack()
    {
        AutomaattiSeinannostaja machine = Make("Machine", typeof(AutomaattiSeinannostaja)).GetComponent<AutomaattiSeinannostaja>();
        machine.gear1 = Make("Gear1", typeof(Animator));
        machine.gear2 = Make("Gear2", typeof(Animator));
        machine.gear3 = Make("Gear3", typeof(Animator));
        machine.nut1 = Make("Nut1");
        machine.nut2 = Make("Nut2");
        machine.bolt = Make("Bolt");
        machine.hissitama = Make("Lift");
        machine.hissituo = Make("Wall", typeof(AudioSource));
        Host.Trigger("Enter", machine.gameObject, machine.nut1);
        Host.RunFor(2f);
        Assert.Equal(-0.95f, machine.hissitama.transform.position.y, 3);
        Assert.Equal(4.275f, machine.hissituo.transform.position.y, 3);
        Assert.Equal(machine.hissitama.transform, machine.nut1.transform.parent);
        Host.Trigger("Exit", machine.gameObject, machine.nut1);
        Host.RunFor(2f);
        Assert.Equal(0f, machine.hissitama.transform.position.y, 3);
    }

    /// <summary>
    /// No frame runs between the calls, so Stay and Exit change paikoillaan during the trigger call
    /// itself.
    /// </summary>
    [Fact]
    public void WedgeIsInPlaceOnlyInTheHatch()
    {
        GameObject hatch = Make("Hatch", typeof(BlokkaaLuukku));
        GameObject wedge = Make("Kiila", typeof(Kiilaskripti));
        Host.Trigger("Stay", hatch, wedge);
        Assert.True(wedge.GetComponent<Kiilaskripti>().paikoillaan);
        Host.Trigger("Exit", hatch, wedge);
        Assert.False(wedge.GetComponent<Kiilaskripti>().paikoillaan);
    }

    /// <summary>
    /// After startit and one frame, the ball has moved up. Each waypoint sets the speed as it is
    /// entered: 0.136, then 0.2, then 0.22. The turn follows over 0.5 s: +30 degrees, then -30
    /// degrees back to 0. The third waypoint leaves the angle at 0 even though its howmuch is 90.
    /// </summary>
    [Fact]
    public void CrocodileWaypointsChangeTheHeavyBallsSpeedAndTurnIt()
    {
        GameObject ball = Tagged("HeavyBall", "HeavyBallero", typeof(HarakanLiikuttaja));
        GameObject croc = Make("Croco", typeof(Animator));
        GameObject first = Make("1 (22)", typeof(AudioSource), typeof(CrocoTurner));
        first.GetComponent<CrocoTurner>().howmuch = 30;
        GameObject second = Make("1 (24)", typeof(AudioSource), typeof(CrocoTurner));
        second.GetComponent<CrocoTurner>().howmuch = -30;
        second.GetComponent<CrocoTurner>().krokotiilikrokotiili = croc;
        GameObject last = Make("1 (28)", typeof(CrocoTurner));
        last.GetComponent<CrocoTurner>().howmuch = 90;
        ball.GetComponent<HarakanLiikuttaja>().startit();
        Host.Frame();
        Assert.True(ball.transform.position.y > 0);

        Host.Trigger("Enter", ball, first);
        Assert.Equal(0.136f, ball.GetComponent<HarakanLiikuttaja>().speed);
        Host.RunFor(0.5f);
        Assert.Equal(30f, ball.transform.rotation.zAngle, 2);
        Host.Trigger("Enter", ball, second);
        Host.RunFor(0.5f);
        Assert.Equal(0.2f, ball.GetComponent<HarakanLiikuttaja>().speed);
        Assert.Contains("JUMP", croc.GetComponent<Animator>().triggers);
        Assert.Equal(0f, ball.transform.rotation.zAngle, 2);
        Host.Trigger("Enter", ball, last);
        Host.RunFor(0.5f);
        Assert.Equal(0.22f, ball.GetComponent<HarakanLiikuttaja>().speed);
        Assert.Equal(0f, ball.transform.rotation.zAngle, 2);
    }

    /// <summary>
    /// A ticking bomb is frozen in place and the barrier stays for at least 1 s. An object tagged
    /// "Tool" removes the barrier and all four danger zones within 1 s.
    /// </summary>
    [Fact]
    public void ABarrierBreaksForAToolAndHoldsATickingBombStill()
    {
        BlockObjectsUnlessTool barrier = Make("Barrier", typeof(BlockObjectsUnlessTool)).GetComponent<BlockObjectsUnlessTool>();
        GameObject[] zones = Enumerable.Range(1, 4).Select(i => Make("Zone" + i, typeof(SpriteRenderer), typeof(DangerZone))).ToArray();
        barrier.one = zones[0];
        barrier.two = zones[1];
        barrier.three = zones[2];
        barrier.four = zones[3];
        GameObject bomb = Tagged("Bomb", "TickingBomb", typeof(Rigidbody2D));
        Host.Trigger("Enter", barrier.gameObject, bomb);
        Assert.Equal(RigidbodyConstraints2D.FreezePosition, bomb.GetComponent<Rigidbody2D>().constraints);
        Host.RunFor(1f);
        Assert.NotNull(GameObject.Find("Barrier"));

        Host.Trigger("Enter", barrier.gameObject, Tagged("Hammer", "Tool"));
        Host.RunFor(1f);
        Assert.Null(GameObject.Find("Barrier"));
        Assert.All(zones, z => Assert.True(z == null));
    }

    [Fact]
    public void BouncingHazardIsPushedByACollision()
    {
        GameObject hazard = Make("Hazard", typeof(Rigidbody2D), typeof(BouncingHazard));
        // One frame runs first, so the hazard has started before the collision.
        Host.Frame();
        Host.Collide(hazard, Make("Wall"));
        Vector2 v = hazard.GetComponent<Rigidbody2D>().velocity;
        Assert.True(v.x != 0 || v.y != 0);
    }

    /// <summary>
    /// Each burnable gets a "Handle" child and ten flames that start switched off.
    /// </summary>
    static BreakThisWithBallTouch Burnable(string name)
    {
        GameObject thing = Make(name, typeof(AudioSource), typeof(SpriteRenderer), typeof(Outline), typeof(BreakThisWithBallTouch));
        OldBossScene.Make("Handle", thing.transform);
        BreakThisWithBallTouch burn = thing.GetComponent<BreakThisWithBallTouch>();
        burn.flames = Enumerable.Range(0, 10).Select(i => OldBossScene.Make("Flame" + i, thing.transform, "Untagged", typeof(Animator), typeof(SpriteRenderer))).ToArray();
        foreach (GameObject flame in burn.flames)
        {
            flame.SetActive(false);
        }
        return burn;
    }

    /// <summary>
    /// The ball lights both the shelf and the rug linked by ThisBurnsToo. The rug also starts
    /// fading and its canStart is cleared. Both are gone 2 s after the touch.
    /// </summary>
    [Fact]
    public void TheBallBurnsAThingAndWhatBurnsWithIt()
    {
        BreakThisWithBallTouch shelf = Burnable("Shelf"), rug = Burnable("Rug");
        shelf.ThisBurnsToo = rug.gameObject;
        Host.Trigger("Enter", shelf.gameObject, Tagged("Ball", "Ballero"));
        Host.RunFor(0.5f);
        Assert.Contains(shelf.flames, f => f.activeSelf);
        Assert.Contains(rug.flames, f => f.activeSelf);
        Assert.True(rug.GetComponent<SpriteRenderer>().color.a < 1f);
        Assert.False(rug.canStart);
        Host.RunFor(1.5f);
        Assert.Null(GameObject.Find("Shelf"));
        Assert.Null(GameObject.Find("Rug"));
    }

    /// <summary>
    /// Two launches, 1.1 s and then 1 s apart, leave two sparks flying: the first up and right, the
    /// second up and left. A shot that hits scenery plays "Destroy" with sound and lasts between
    /// 0.35 s and 0.65 s. A shot that hits the player plays nothing, loses its collider and is gone
    /// within 0.35 s.
    /// </summary>
    [Fact]
    public void TrapMachineSendsSparksUpRightAndLeftAndProjectilesEndOnSceneryOrFadeOnThePlayer()
    {
        GameObject spark = Host.Prefab("Spark");
        spark.AddComponent<Rigidbody2D>();
        spark.AddComponent<SparkLauncher>();
        ProjectileSpawner trap = Make("TrapMachine", typeof(ProjectileSpawner)).GetComponent<ProjectileSpawner>();
        trap.projectile = spark.transform;
        Host.RunFor(1.1f);
        Host.Frame();
        Host.RunFor(1f);
        Host.Frame();
        // The asserts below treat the first spark found as the right-going one, so they depend on
        // the order this search returns.
        Vector2[] flying = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Spark(Clone)").Select(g => g.GetComponent<Rigidbody2D>().velocity).ToArray();
        Assert.Equal(2, flying.Length);
        Assert.True(flying[0].y > 0 && flying[0].x > 0);
        Assert.True(flying[1].y > 0 && flying[1].x < 0);

        GameObject Shot(string name)
        {
            GameObject shot = Make(name, typeof(Animator), typeof(Rigidbody2D), typeof(AudioSource), typeof(PolygonCollider2D), typeof(SpriteRenderer), typeof(Projectile));
            shot.GetComponent<Projectile>().sprite = shot.GetComponent<SpriteRenderer>();
            return shot;
        }
        GameObject onScenery = Shot("Shot1"), onPlayer = Shot("Shot2");
        Host.Trigger("Enter", onScenery, Make("Shelf"));
        Host.Trigger("Enter", onPlayer, Tagged("Hand", "Player"));
        Assert.Contains("Destroy", onScenery.GetComponent<Animator>().triggers);
        Assert.True(onScenery.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(onPlayer.GetComponent<Animator>().triggers);
        Assert.False(onPlayer.GetComponent<PolygonCollider2D>().enabled);
        Host.RunFor(0.35f);
        Assert.Null(GameObject.Find("Shot2"));
        Assert.NotNull(GameObject.Find("Shot1"));
        Host.RunFor(0.3f);
        Assert.Null(GameObject.Find("Shot1"));
    }

    [Fact]
    public void SpiderTurnsToThePlayerAndTheRatRunsOff()
    {
        // A player at (3, 3) from a spider at the origin lies at atan2(3, 3) = 45 degrees.
        GameObject player = Tagged("Hand", "Player");
        player.transform.position = new Vector3(3, 3, 0);
        SpiderScript spider = Make("Spider", typeof(SpiderScript)).GetComponent<SpiderScript>();
        spider.spida = Make("SpiderBody");
        Host.Frame();
        Host.Trigger("Stay", spider.gameObject, player);
        Assert.Equal(45f, spider.spida.transform.rotation.zAngle, 1);

        // The rat uses the same script under another name and reacts on Enter. Its trigger object
        // is gone after one frame, and the rat body is gone after 3.1 s.
        SpiderScript rat = Make("RatRunneri", typeof(SpiderScript)).GetComponent<SpiderScript>();
        rat.spida = Make("Rat", typeof(Animator), typeof(AudioSource));
        Host.Trigger("Enter", rat.gameObject, player);
        Assert.Contains("ScaryHuman", rat.spida.GetComponent<Animator>().triggers);
        Host.Frame();
        Assert.Null(GameObject.Find("RatRunneri"));
        Host.RunFor(3.1f);
        Assert.Null(GameObject.Find("Rat"));
    }

    /// <summary>
    /// Hitting "Scenery" that has Stopme zeroes the ball's 3D velocity and plays the fanfare.
    /// Within 3 s the ball is replaced, and exactly one "Ball(Clone)" carries the "Ballero" tag.
    /// </summary>
    [Fact]
    public void ABallStoppedBySceneryPlaysTheFanfareAndANewBallComes()
    {
        LevelLoaded();
        GameObject ball = Tagged("Ball", "Ballero", typeof(Rigidbody), typeof(Animator), typeof(AudioSource));
        ball.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        Host.Collide(Tagged("Floor", "Scenery", typeof(Stopme)), ball);
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        Assert.True(Hand.sounds.fanfare.isPlaying);
        Host.RunFor(3f);
        Assert.True(ball == null);
        Assert.Equal("Ball(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("Ballero")).name);
    }

    [Fact]
    public void TheSecretDiscoAndBackWithAKey()
    {
        // The disco scene is registered before the level loads, so the door has a scene to go to.
        Host.RegisterScene("AnimalDisco", 60, () => Make("DiscoDoor", typeof(GoToDisco)));
        LevelLoaded();
        GameObject door = Make("Door", typeof(GoToDisco));
        Host.Trigger("Enter", door, Hand.gameObject);
        Host.Frame();
        Assert.Equal("AnimalDisco", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Tap(KeyCode.Space);
        Host.Frame();
        Assert.Equal("Levels7-12", SceneManager.GetActiveScene().name);
    }
}
