/*
 * Builds the OldBoss level's objects in code and sets their script fields directly, as a loaded
 * scene would otherwise supply them. Register hands Build to the host under the scene's name and
 * build index, seeds the static score server and sets the language preference. A caller then makes
 * the score storage and loads the scene. Build lays out the camera, the canvas with its scoreboard
 * and points interface, the music, the spawn point with the hand prefab, the props and the ending.
 * Every object goes through Make, and every sound goes through Sound, whose clip cache is static
 * and shared by all builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The host's part for the final level "OldBoss" (level 45, build index 58): its objects, made in code as the engine
// would load them from the scene, and the score storage object that the main menu makes.
public static class OldBossScene
{
    public const string Name = "OldBoss";
    public const int BuildIndex = 58;
    public static ScoreServer.Server server;
    /// <summary>
    /// Clip cache keyed by clip name. It is never cleared, so every source asking for the same
    /// name, in this build or a later one, gets the same AudioClip object.
    /// </summary>
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Creates an object, parents it, tags it and adds the components in the order given; with a
    /// null parent it stays at the scene root. The order can matter where a script's Awake looks up
    /// a sibling, as HandCollide does with RollBackPositions.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, string tag = "Untagged", params Type[] components)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent, false);
        made.tag = tag;
        foreach (Type t in components)
        {
            made.AddComponent(t);
        }
        return made;
    }

    static Text UiText(string name, Transform parent) => Make(name, parent, "Untagged", typeof(Text)).GetComponent<Text>();

    /// <summary>
    /// A scoreboard row: a FriendTaulu whose position, picture, name and score fields point at four
    /// child UI objects, which makeFriend and makeMe later fill in.
    /// </summary>
    static GameObject Row(string name, Transform parent)
    {
        GameObject row = Make(name, parent, "Untagged", typeof(RectTransform), typeof(FriendTaulu));
        FriendTaulu taulu = row.GetComponent<FriendTaulu>();
        taulu.positio = UiText("Position", row.transform);
        taulu.profiilikuva = Make("Picture", row.transform, "Untagged", typeof(Image)).GetComponent<Image>();
        taulu.nimite = UiText("Name", row.transform);
        taulu.scorete = UiText("Score", row.transform);
        return row;
    }

    /// <summary>
    /// Gives the source the cached clip for the name, making the clip on first use; with no name
    /// the source has no clip. A second call naming OldBossTune reuses the clip made by the first.
    /// </summary>
    public static AudioSource Sound(string name, Transform parent, string clip = null)
    {
        AudioSource source = Make(name, parent, "Untagged", typeof(AudioSource)).GetComponent<AudioSource>();
        if (clip != null && !clips.ContainsKey(clip))
        {
            clips[clip] = new AudioClip(clip);
        }
        source.clip = clip == null ? null : clips[clip];
        return source;
    }

    /// <summary>Registers the scene, the score server (seeded with a few players) and English as the language.</summary>
    public static void Register()
    {
        Host.RegisterScene(Name, BuildIndex, Build);
        server = new ScoreServer.Server("YOUR_SECRET_KEY");
        // Three seeded players get a 45-entry array from Level45, and the fourth is seeded without
        // one.
        server.Seed("1001", "Aino", 45, Level45("61.5"));
        server.Seed("1002", "Väinö", 45, Level45("48.25"));
        server.Seed("1003", "Ilmari", 45, Level45("75"));
        server.Seed("1004", "Kullervo", 44);
        Host.Serve("scores.example", server.Answer);
        PlayerPrefs.SetInt("Language", 1);
    }

    /// <summary>
    /// Returns one string per level, all "0" except the last slot, index 44, for level 45.
    /// Level45("61.5") gives 44 zeros followed by "61.5".
    /// </summary>
    static string[] Level45(string stretch)
    {
        string[] s = new string[45];
        Array.Fill(s, "0");
        s[44] = stretch;
        return s;
    }

    /// <summary>The score storage object, as the main menu makes it for an offline player.</summary>
    public static GameObject MakeScoreStorage(string nickname)
    {
        // Made at the root and tagged PicStorage. The DontDestroy component keeps it through scene
        // loads, so it can be made before the level loads and still be there when the level is
        // cleared.
        GameObject storage = Make("ScoreStorage", null, "PicStorage", typeof(ScoreStore), typeof(DontDestroy), typeof(Image), typeof(GetPlayerScores), typeof(ShareFBScript));
        storage.GetComponent<DontDestroy>().nimi = nickname;
        storage.GetComponent<ScoreStore>().MakeOnFly(nickname, 4242);
        return storage;
    }

    public static void Build()
    {
        GameObject camera = Make("Main Camera", null, "MainCamera", typeof(Camera), typeof(CameraScript));
        camera.transform.position = new Vector3(0, 0, -10);
        Make("Page", camera.transform, "Untagged", typeof(Animator), typeof(SpriteRenderer));

        Transform canvas = Make("Canvas", null, "Untagged", typeof(RectTransform), typeof(Animator), typeof(Canvas)).transform;
        UiText("Dist", canvas);
        UiText("TextNext", canvas);
        Make("Bileet!", canvas, "Untagged", typeof(Image));
        Make("MainButtoni", canvas, "Untagged", typeof(Button));
        GameObject readytexts = Make("Readytexts");
        Make("Ready", readytexts.transform, "Untagged", typeof(SpriteRenderer), typeof(Animator)).SetActive(false);
        Make("GrabIt", readytexts.transform, "Untagged", typeof(SpriteRenderer), typeof(Animator)).SetActive(false);

        // ShowScoreBoard in HandCollide finds this object by the name ScoreBoard and fires its
        // getu trigger, so the name must stay as it is.
        GameObject board = Make("ScoreBoard", canvas, "Untagged", typeof(Animator), typeof(Image), typeof(ScoreBoardScript));
        UiText("ClearText", board.transform);
        ScoreBoardScript scores = board.GetComponent<ScoreBoardScript>();
        scores.FBIndicator = UiText("FBIndicator", board.transform).gameObject;
        scores.ProfilePicture = Make("ProfilePicture", board.transform, "Untagged", typeof(Image)).GetComponent<Image>();
        scores.sharebutton = Make("ShareButton", board.transform, "Untagged", typeof(Button));
        scores.nayttoreika = Make("Nayttoreika", board.transform, "Untagged", typeof(RectTransform));
        // F1 sits under Nayttoreika, while the three top rows sit on the board itself; Program
        // reads the top rows by the names Top1 to Top3.
        scores.FriendShowSpace = Row("F1", scores.nayttoreika.transform);
        scores.firstTop = Row("Top1", board.transform);
        scores.secondTop = Row("Top2", board.transform);
        scores.thirdTop = Row("Top3", board.transform);
        scores.PauseProfileImage = Make("PauseProfileImage", canvas, "Untagged", typeof(Image)).GetComponent<Image>();
        scores.PauseProfileName = UiText("PauseProfileName", canvas);

        GameObject points = Make("Points", canvas, "Untagged", typeof(PointsScript), typeof(AndroidMouseScript), typeof(BoxingGlove));
        PointsScript pointsScript = points.GetComponent<PointsScript>();
        pointsScript.nappi1 = Make("nappi1", canvas, "Untagged", typeof(Button));
        pointsScript.nappi2 = Make("nappi2", canvas, "Untagged", typeof(Button));
        pointsScript.nappi3 = Make("nappi3", canvas, "Untagged", typeof(Button));
        pointsScript.nappi4 = Make("nappi4", canvas, "Untagged", typeof(Button));
        pointsScript.nappi5 = Make("nappi5", canvas, "Untagged", typeof(Button));
        pointsScript.PauseImage = Make("PauseImage", canvas, "Untagged", typeof(Animator));
        pointsScript.PauseImage.SetActive(false);
        pointsScript.collectibleindicator = Make("CollectibleIndicator", canvas, "Untagged", typeof(Image)).GetComponent<Image>();
        pointsScript.collectibleamount = UiText("CollectibleAmount", canvas);
        GameObject glove = Make("GloveIcon (1)", canvas, "Untagged", typeof(AudioSource));
        Make("Image", glove.transform, "Untagged", typeof(Image), typeof(ChangeGloveNumber));

        GameObject music = Make("MusicScript", null, "Untagged", typeof(SoundScript));
        SoundScript sound = music.GetComponent<SoundScript>();
        sound.gamemusic = Sound("GameMusic", music.transform, "OldBossTune");
        sound.startsounds = new[] { Sound("PageStart", music.transform).gameObject };
        sound.endsounds = new[] { Sound("PageEnd", music.transform).gameObject };

        GameObject spawn = Make("SpawnPoint", null, "Spawn", typeof(SpriteRenderer), typeof(SpawnPlayer));
        spawn.transform.position = new Vector3(0, -3, 0);
        spawn.GetComponent<SpawnPlayer>().spawnedPlayer = HandPrefab("PivotSenior");
        spawn.GetComponent<SpawnPlayer>().age1babyJNE = 4;

        // The bottle starts tagged NotYetPullo. HandCollide records touches only for tags such as
        // Pullo, and GrabAndPull ends the level only when a Pullo is dropped, so neither reacts to
        // the bottle until its tag changes. Its glow child starts hidden.
        GameObject bottle = Make("Bottle", null, "NotYetPullo", typeof(TagChange), typeof(Rigidbody2D), typeof(CircleCollider2D));
        bottle.transform.position = new Vector3(0, 2, 0);
        bottle.GetComponent<TagChange>().glow = Make("Glow", bottle.transform);
        bottle.GetComponent<TagChange>().glow.SetActive(false);

        GameObject heavy = Make("HeavyBall", null, "HeavyBallero", typeof(HarakanLiikuttaja), typeof(CircleCollider2D));
        heavy.transform.position = new Vector3(-4, 3, 0);
        GameObject ball = Make("Ballero", null, "Untagged", typeof(BalleroScript), typeof(CircleCollider2D), typeof(AudioSource), typeof(SpriteRenderer));
        ball.transform.position = new Vector3(2, 0, 0);

        Sound("Cloth", null);
        Make("Test_stage2_frames", null, "Untagged", typeof(PolygonCollider2D));
        Make("HarakanTappaja");
        GameObject ending = Make("Ending", null, "Untagged", typeof(ENDSCRIPTI));
        ending.GetComponent<ENDSCRIPTI>().STRAIP = Make("STRAIP", ending.transform, "Untagged", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // The strip sprite starts with alpha 0, so it is invisible until its colour is changed.
        ending.GetComponent<ENDSCRIPTI>().STRAIP.color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary>The hand prefab (an asset, tag Player) with the scripts that its RollBackPositions joins.</summary>
    public static GameObject HandPrefab(string name)
    {
        // The prefab is tagged Player, the tag CameraScript.moveCamera and Program use to find the
        // hand. RollBackPositions is added before HandCollide, whose Awake caches it.
        GameObject hand = Host.Prefab(name);
        hand.tag = "Player";
        foreach (Type t in new[] { typeof(RollBackPositions), typeof(HandCollide), typeof(MovementScript), typeof(GrabAndPull), typeof(TrailRendererWith2DCollider), typeof(HandSounds), typeof(CircleCollider2D), typeof(Animator) })
        {
            hand.AddComponent(t);
        }
        RollBackPositions roll = hand.GetComponent<RollBackPositions>();
        roll.trailrender = hand.GetComponent<TrailRendererWith2DCollider>();
        roll.movement = hand.GetComponent<MovementScript>();
        roll.grabber = hand.GetComponent<GrabAndPull>();
        roll.handcollide = hand.GetComponent<HandCollide>();
        roll.sounds = hand.GetComponent<HandSounds>();
        roll.hand = hand.transform;
        roll.wristbandonthishand = Make("Wristband", hand.transform, "Untagged", typeof(SpriteRenderer));
        // GrabAndPull sets the Grab integer on the thumb's Animator, so the thumb needs one.
        // HandCollide's Point trigger goes to the hand's own Animator.
        roll.handcollide.thumb = Make("Thumb", hand.transform, "Untagged", typeof(Animator));
        roll.handcollide.animaattori = hand.GetComponent<Animator>();
        roll.sounds.fanfare = Sound("Fanfare", hand.transform);
        roll.sounds.success = Sound("Success", hand.transform);
        roll.sounds.stretchback = Sound("StretchBack", hand.transform);
        return hand;
    }
}
