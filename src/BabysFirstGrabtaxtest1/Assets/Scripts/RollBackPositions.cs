/*
 * Runs one level session for the player's hand. Awake and Start seed PlayerPrefs keys, hide the
 * menu buttons, keep this object across scene loads and launch vainamoinen. That coroutine plays
 * the level intro: scoreboard and page animations, the comic, tutorial cards, and camera panning
 * while direction is set. After a key press it spawns the hand. During play, Update moves and
 * turns the hand and records each rotation alongside a trail vertex. A grab starts
 * rollbacktopoint, which rewinds both together. ImmortalityWait clears the rollback flags and
 * restores speed, and FixedUpdate adds up the distance shown in the Dist text.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Other components drive this one through the public flags grabit, retryretry, direction,
/// continuepermission and letsrock, and through its public coroutines.
/// </summary>
public class RollBackPositions : MonoBehaviour
{
    public TrailRendererWith2DCollider trailrender;
    public MovementScript movement;
    public GrabAndPull grabber;
    public HandCollide handcollide;
    public GameObject pagepage;
    /// <summary>
    /// Found by the name "Dist" in Awake. It always shows venypituusfloat / 100 with format "0.##",
    /// so 1234 reads "12.34" and 1200 reads "12".
    /// </summary>
    GameObject distText;
    
    /// <summary>
    /// Grab input flag, checked by Update together with the Z key. Setting it starts a grab, and
    /// clearing it during a rollback drops the held object.
    /// </summary>
    public bool grabit;
    /// <summary>
    /// One-shot retry request. Update clears it, sets hitpoints to 1, starts HandCollide's lose
    /// rollback and zeroes the saved distance.
    /// </summary>
    public bool retryretry;
    
    public HandSounds sounds;
    public Transform hand;
    public Sprite wristband;
    public Material sleeve;
    public GameObject wristbandonthishand;
    /// <summary>
    /// Speed that ImmortalityWait gives back to movement. Start sets it, and harakkamove can lower
    /// it before the next ImmortalityWait.
    /// </summary>
    float normalspeed;

    /// <summary>
    /// Distance counter in hundredths of the displayed value. On the quick intro path it is
    /// restored from the "Venypituus" pref, and on the full intro and on retry it is reset to 0.
    /// </summary>
    public float venypituusfloat;

    /// <summary>
    /// Set when a grab begins and cleared only by ImmortalityWait. While it is true, Update starts
    /// no new grab.
    /// </summary>
    public bool rollingback;
    /// <summary>
    /// Blocks grabs and retries while true. This class only ever clears it.
    /// </summary>
    public bool deathrollingback;
    /// <summary>
    /// Toggled each frame outside boss scenes so that only every second frame records a rotation
    /// and a trail point.
    /// </summary>
    private bool piirra = true;
    public bool touchingobject;
    public bool dontstartyet;
    /// <summary>
    /// One rotation per recorded frame. PopStack pops them in reverse to rewind the hand, paired
    /// with TryReverseAddVertices on the trail. Each push must therefore stay matched with a
    /// TryAddVertices call, or the rewind rotation and position drift apart.
    /// </summary>
    public Stack<Quaternion> rotationstack = new Stack<Quaternion>();

    /// <summary>
    /// Ends the intro's waiting loop once the player presses a key. Other code may also set it.
    /// </summary>
    public bool letsrock;
    /// <summary>
    /// A tutorial card waits until this turns true. A key press sets it, and other code can as
    /// well.
    /// </summary>
    public bool continuepermission;
    /// <summary>
    /// Set true while a tutorial card waits and again at the end of the intro. Set false on the key
    /// press that dismisses a card.
    /// </summary>
    public bool pausetusok;
    /// <summary>
    /// Number of stack entries PopStack rewinds per call. Start and ImmortalityWait reset it to 1.
    /// </summary>
    public int HowFastRollBack = 1;
    /// <summary>
    /// Blocks turning in Update until the intro's "grab it" prompt has finished.
    /// </summary>
    private bool startdyingcant = true;


    private GameObject arttu;

    /// <summary>
    /// "Left" or "Right" as set by other code. During the intro it pans the camera, and during play
    /// it turns the hand just like the arrow keys.
    /// </summary>
    public string direction = string.Empty;

    /// <summary>
    /// When false, FixedUpdate stops adding distance.
    /// </summary>
    public bool laskepisteita = true;

    public bool destroyerofme;

    private void Awake()
    {
        // Only one TutorialCard is removed here, because FindGameObjectWithTag returns a single
        // object even when several exist.
        if (SceneManager.GetActiveScene ().buildIndex > 25 && GameObject.FindGameObjectsWithTag ("TutorialCard").Length > 0)
        {
            Destroy (GameObject.FindGameObjectWithTag ("TutorialCard"));
        }
        // Guarantees the key exists so the quick intro path reads a stored distance and not the
        // GetFloat default.
        if (!PlayerPrefs.HasKey("Venypituus"))
        {
            PlayerPrefs.SetFloat("Venypituus", 0f);
            PlayerPrefs.Save();
        }
        // With a Facebook login, the camera child's Animator is switched off before the intro
        // starts using it.
        if (FB.IsLoggedIn)
        {
            Camera.main.GetComponentInChildren<Animator>().enabled = false;
        }
        Resources.UnloadUnusedAssets();
		// These five buttons stay hidden until vainamoinen re-enables them after the comic and
		// scoreboard.
		PointsScript.instance.nappi1.SetActive(false);
		PointsScript.instance.nappi2.SetActive (false);
		PointsScript.instance.nappi3.SetActive(false);
		PointsScript.instance.nappi4.SetActive(false);
		PointsScript.instance.nappi5.SetActive(false);
		distText = GameObject.Find("Dist");
		// The object survives scene loads, and escape is the teardown path that destroys it.
		DontDestroyOnLoad(gameObject);
    }
    
    public void harakkamove()
    {
        // Takes a third of the current speed, so a speed of 6 gives 2. It applies the next time
        // ImmortalityWait restores speed.
        normalspeed = movement.speed / 3;
    }

    void Start()
    {
		// Gives AndroidMouseScript on the PointsScript object a reference to this component.
		PointsScript.instance.gameObject.GetComponent<AndroidMouseScript>().rollbackpositions = this;
        wristbandonthishand.GetComponent<SpriteRenderer>().sprite = wristband;
        // Boss scenes triple the restore speed, or double it with GloveHelpOn: a speed of 2
        // becomes 6, or 4.
        normalspeed = movement.speed;
        
        if (handcollide.nameofscene == "ChildBoss" || handcollide.nameofscene == "YoungBoss" || handcollide.nameofscene == "OldBoss")
        {
            normalspeed = movement.speed * 3;
            if (PointsScript.instance.GloveHelpOn)
            {
                normalspeed = movement.speed * 2;
            }
        }
	    if (!PlayerPrefs.HasKey ("Leveldeaths")) 
	    {
		    PlayerPrefs.SetInt("Leveldeaths", 0);
		    PlayerPrefs.Save ();
	    }
	    if (!PlayerPrefs.HasKey ("Totaldeaths")) 
	    {
			PlayerPrefs.SetInt("Totaldeaths", 0);
			PlayerPrefs.Save ();
	    }
	    // Per-scene records start at 999 and 9999 when the scene has none yet.
	    if (!PlayerPrefs.HasKey (handcollide.nameofscene + "deaths")) 
	    {
			PlayerPrefs.SetInt (handcollide.nameofscene + "deaths", 999);
	    }
	    if (!PlayerPrefs.HasKey (handcollide.nameofscene + "stretch")) 
	    {
			PlayerPrefs.SetFloat (handcollide.nameofscene + "stretch", 9999f);
	    }
	    PlayerPrefs.Save ();
        // The intro coroutine starts here, and ImmortalityWait resets HowFastRollBack to 1 later
        // on.
        StartCoroutine (vainamoinen ());
        HowFastRollBack = 1;
    }
	public IEnumerator vainamoinen()
	{
		GameObject scoreBoard = GameObject.Find ("ScoreBoard");

		// startanimation = 1 selects the full intro. It is set to 0 once the intro completes, so
		// later runs take the quick branch below.
		if (!PlayerPrefs.HasKey("startanimation"))
		{
			PlayerPrefs.SetInt("startanimation", 1);
			PlayerPrefs.Save();
		}
		// Uses the first SpriteRenderer found under the main camera. FixedUpdate re-finds it if it
		// is destroyed.
		pagepage = Camera.main.GetComponentInChildren<SpriteRenderer>().gameObject;
		if (PlayerPrefs.GetInt("startanimation") == 1)
		{
			// A full intro starts the level's death count and distance from zero.
			PlayerPrefs.SetInt("Leveldeaths", 0);
			PlayerPrefs.SetFloat("Venypituus", 0f);
			PlayerPrefs.Save();
			venypituusfloat = 0;
			distText.GetComponent<Text>().text = (venypituusfloat / 100).ToString("0.##");
			pagepage.GetComponent<SpriteRenderer>().enabled = true;
			// Taken when a comic exists that is neither enabled nor already seen.
			if (GameObject.Find ("Sarjis") && !GameObject.Find ("Sarjis").GetComponent <SarjakuvaScripti>().sarjis.enabled &&
				!GameObject.Find ("Sarjis").GetComponent <SarjakuvaScripti>().seenalready)
			{
				// The page Animator is disabled so the static page sprite loaded from Resources
				// stays visible while the scoreboard shows.
				pagepage.GetComponent<Animator>().enabled = false;
				
				pagepage.GetComponent<SpriteRenderer> ().sprite = Resources.Load ("Sprites/PaperAnimation/Page/GtB_page", typeof(Sprite)) as Sprite;
				
				GameObject clearteksti = scoreBoard.transform.Find ("ClearText").gameObject;
				
				clearteksti.SetActive (false);
				scoreBoard.GetComponent<Animator>().SetTrigger("getu");
				{
					GameObject tekstiteksti = GameObject.Find ("TextNext");
					// Language values 1 to 4 pick the button label, and any other value leaves the
					// text as it is.
					if (PlayerPrefs.GetInt ("Language") == 1) 
					{
						tekstiteksti.GetComponent<Text>().text = "Play!    >";
					}
					else if (PlayerPrefs.GetInt ("Language") == 2) {
						tekstiteksti.GetComponent<Text>().text = " 开始游戏";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 3) {
						tekstiteksti.GetComponent<Text>().text = " 開始遊戲";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 4) {
						tekstiteksti.GetComponent<Text>().fontSize = 52;
						tekstiteksti.GetComponent<Text>().text = "プレイ   >";
					}
					// Waits physics steps until HandCollide reports canIContinue. The flag is then
					// cleared so the next wait needs a new signal.
					while (!handcollide.canIContinue)
					{
						yield return new WaitForFixedUpdate();
					}
					scoreBoard.GetComponent<Animator>().SetTrigger("godo");
					handcollide.canIContinue = false;
					// After the scoreboard starts leaving, the label switches to its "next"
					// wording for later use.
					yield return new WaitForSeconds (0.5f);
					if (PlayerPrefs.GetInt ("Language") == 1) 
					{
						tekstiteksti.GetComponent<Text>().text = "Next    >";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 2) 
					{
						tekstiteksti.GetComponent<Text>().text = "  下一关";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 3) 
					{
						tekstiteksti.GetComponent<Text>().text = "  下一關";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 4) 
					{
						tekstiteksti.GetComponent<Text>().fontSize = 37;
						tekstiteksti.GetComponent<Text>().text = "次のステージへ";
					}
				}
				pagepage.GetComponent<Animator>().enabled = true;
				clearteksti.SetActive (true);
				if (FB.IsLoggedIn)
				{
				scoreBoard.GetComponent<ScoreBoardScript> ().SetShareActive ();
				}
				scoreBoard.GetComponent<Image> ().sprite = null;
				
				Resources.UnloadUnusedAssets ();

			}
			else if (!GameObject.Find("Sarjis"))
			{
				// Same scoreboard sequence for levels without a comic. Here the page Animator is
				// disabled again after every wait step.
				pagepage.GetComponent<Animator>().enabled = false;
				
				pagepage.GetComponent<SpriteRenderer> ().sprite = Resources.Load ("Sprites/PaperAnimation/Page/GtB_page", typeof(Sprite)) as Sprite;
				scoreBoard = GameObject.Find ("ScoreBoard");

				GameObject clearteksti = scoreBoard.transform.Find ("ClearText").gameObject;
				
				clearteksti.SetActive (false);
				scoreBoard.GetComponent<Animator>().SetTrigger("getu");
				{
					GameObject tekstiteksti = GameObject.Find ("TextNext");
					if (PlayerPrefs.GetInt ("Language") == 1) 
					{
						tekstiteksti.GetComponent<Text>().text = "Play!    >";
					}
					else if (PlayerPrefs.GetInt ("Language") == 2) {
						tekstiteksti.GetComponent<Text>().text = " 开始游戏";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 3) {
						tekstiteksti.GetComponent<Text>().text = " 開始遊戲";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 4) {
						tekstiteksti.GetComponent<Text>().fontSize = 52;
						tekstiteksti.GetComponent<Text>().text = "プレイ   >";
					}
					while (!handcollide.canIContinue)
					{
						yield return new WaitForFixedUpdate();
						pagepage.GetComponent<Animator>().enabled = false;
						
					}
					scoreBoard.GetComponent<Animator>().SetTrigger("godo");
					handcollide.canIContinue = false;
					yield return new WaitForSeconds (0.5f);
					if (PlayerPrefs.GetInt ("Language") == 1) 
					{
						tekstiteksti.GetComponent<Text>().text = "Next    >";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 2) 
					{
						tekstiteksti.GetComponent<Text>().text = "  下一关";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 3) 
					{
						tekstiteksti.GetComponent<Text>().text = "  下一關";
					} 
					else if (PlayerPrefs.GetInt ("Language") == 4) 
					{
						tekstiteksti.GetComponent<Text>().fontSize = 37;
						tekstiteksti.GetComponent<Text>().text = "次のステージへ";
					}
				}
				if (handcollide.nameofscene == "Huvipuisto2")
				{
					Destroy(GameObject.Find("HUIPUTUSPAGE"));
				}
				clearteksti.SetActive (true);
				pagepage.GetComponent<Animator>().enabled = true;
				if (FB.IsLoggedIn)
				{
					scoreBoard.GetComponent<ScoreBoardScript> ().SetShareActive ();
				}
				scoreBoard.GetComponent<Image> ().sprite = null;
				Resources.UnloadUnusedAssets ();
				
			}
			// The comic is enabled only after its scoreboard step has run.
			if (GameObject.Find ("Sarjis") && !GameObject.Find ("Sarjis").GetComponent <SarjakuvaScripti>().sarjis.enabled &&
				!GameObject.Find ("Sarjis").GetComponent <SarjakuvaScripti>().seenalready && PlayerPrefs.GetInt("startanimation") == 1)
			{
				GameObject.Find ("Sarjis").GetComponent <SarjakuvaScripti>().sarjis.enabled = true;
			}
			// Collectibles is false only when no points are needed and there is no comic.
			if (PointsScript.instance.neededPoints == 0 && !GameObject.Find ("Sarjis"))
			{
				Camera.main.GetComponentInChildren<Animator>().SetBool ("Collectibles", false);
				
			}
			else{
				Camera.main.GetComponentInChildren<Animator>().SetBool ("Collectibles", true);
				
			}
			Camera.main.GetComponentInChildren<Animator>().SetTrigger ("PageStart");
			SoundScript.instance.startsounds [0].GetComponent<AudioSource>().Play ();
			
			// Halves MenuMusic's volume four times over 0.85 s, for example from 1.0 to 0.0625.
			// The object is looked up again after each wait because it may be gone by then. The
			// else branch waits the same 0.85 s.
			if (GameObject.Find ("MenuMusic") && GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>())
			{
				yield return new WaitForSeconds (0.25f);
				if (GameObject.Find ("MenuMusic"))
				{
					GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
				}
				yield return new WaitForSeconds (0.2f);
				if (GameObject.Find ("MenuMusic"))
				{
					GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
				}
				yield return new WaitForSeconds (0.2f);
				if (GameObject.Find ("MenuMusic"))
				{
					GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
				}
				yield return new WaitForSeconds (0.2f);
				if (GameObject.Find ("MenuMusic"))
				{
					GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find ("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
				}
			
			}
			else
			{
				yield return new WaitForSeconds (0.85f);	
			}   
		}
		else
		{
			if (FB.IsLoggedIn)
			{
				scoreBoard.GetComponent<ScoreBoardScript>().SetShareActive ();
			}
			scoreBoard.GetComponent<Image>().sprite = null;
			if (handcollide.nameofscene == "Huvipuisto2")
			{
				Destroy(GameObject.Find("HUIPUTUSPAGE"));
			}

            venypituusfloat = PlayerPrefs.GetFloat("Venypituus");

            distText.GetComponent<Text>().text = (venypituusfloat / 100).ToString("0.##");

            if (PointsScript.instance.neededPoints > 0)
            {
                pagepage.GetComponent<SpriteRenderer>().enabled = true;

                Camera.main.GetComponentInChildren<Animator>().SetTrigger("GoWest");
            }
            else
            {
                pagepage.GetComponent<SpriteRenderer>().enabled = false;

                Camera.main.GetComponentInChildren<Animator>().SetTrigger("GoEast");
            }
		}

        // Feidaa fires only on a full intro with no points needed and a comic already seen.
        if (PointsScript.instance.neededPoints == 0 && GameObject.Find("Sarjis") &&
            GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready && 
            PlayerPrefs.GetInt("startanimation") == 1)
        {
            Camera.main.GetComponentInChildren<Animator>().SetTrigger("Feidaa");
        }

        // Stops the menu music child, then starts the game music or fades it back in if it is
        // already playing.
        if (GameObject.Find("MenuMusic"))
        {
            GameObject.Find("MenuMusic").transform.GetChild(0).gameObject.SetActive(false);

        }
        if (!SoundScript.instance.gamemusic.isPlaying)
        {
            SoundScript.instance.MusicOn();
        }
        else
        {
            SoundScript.instance.MusicFadeBack();
        }
		// Calls the comic's Show when it exists, is unseen and this is a full intro.
		if (GameObject.Find ("Sarjis") && !GameObject.Find ("Sarjis").GetComponent <SarjakuvaScripti>().seenalready &&
			PlayerPrefs.GetInt("startanimation") == 1)
		{
			GameObject sarja = GameObject.Find ("Sarjis");
			sarja.GetComponent <SarjakuvaScripti>().Show ();
			while (sarja.GetComponent <SarjakuvaScripti>().showing)
			{
				yield return new WaitForSeconds (0);
				StopAllCoroutines();
			}
		}
		// Brings back the buttons hidden in Awake and readies the HUD.
		PointsScript.instance.nappi1.SetActive(true);
		PointsScript.instance.nappi2.SetActive (true);
		PointsScript.instance.nappi3.SetActive(true);
		PointsScript.instance.nappi4.SetActive(true);
		PointsScript.instance.nappi5.SetActive(true);
		GameObject.Find ("Canvas").GetComponent<Animator> ().enabled = true; 
		PointsScript.instance.UnHideButtons ();
		PointsScript.instance.makePreparations ();

		{
            // Full intro: shows up to two TutorialCard objects and then TUTTIRITARITUTORIAALI, one
            // at a time. Each card plays "getu", waits 1 s, waits until continuepermission is set
            // or the game is paused, plays "godo", and is destroyed.
            GameObject[] tutti = GameObject.FindGameObjectsWithTag("TutorialCard");
            if (tutti.Length > 0 && PlayerPrefs.GetInt("startanimation") == 1)
            {
                tutti[0].GetComponent<Animator>().SetTrigger("getu");
                continuepermission = false;
                
                if (!GameObject.Find("Sarjis"))
                {
                    pausetusok = true;
                }
                if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready)
                {
                    pausetusok = true;
                }
                yield return new WaitForSeconds(1f);
                
                // Any key sets continuepermission. The game's pause state also ends the wait,
                // without clearing pausetusok.
                while (!continuepermission && !PointsScript.instance.Paused)
                {
                    if (Input.anyKeyDown)
                    {
                        continuepermission = true;
                        pausetusok = false;
                    }
                    yield return new WaitForSeconds(0);
                }
                // The card may have been destroyed during the wait, so it is checked before its
                // Animator is used.
                if (tutti[0])
                {
                    tutti[0].GetComponent<Animator>().SetTrigger("godo");
                }

                yield return new WaitForSeconds(0.5f);

                Destroy(tutti[0]);

				if (tutti.Length > 1)
                {

                    if (!GameObject.Find("Sarjis"))
                    {
                        pausetusok = true;
                    }
                    if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready)
                    {
                        pausetusok = true;
                    }
                    tutti[1].GetComponent<Animator>().SetTrigger("getu");
                    continuepermission = false;
                    yield return new WaitForSeconds(1f);
                    while (!continuepermission && !PointsScript.instance.Paused)
                    {
                        if (Input.anyKeyDown)
                        {
                            continuepermission = true;
                            pausetusok = false;
                        }
                        yield return new WaitForSeconds(0);
                    }
                    tutti[1].GetComponent<Animator>().SetTrigger("godo");

                    yield return new WaitForSeconds(0.5f);
                    Destroy(tutti[1]);
                    if (GameObject.Find("TUTTIRITARITUTORIAALI"))
                    {
                        GameObject tuttiritari = GameObject.Find("TUTTIRITARITUTORIAALI");
                        tuttiritari.GetComponent<Animator>().SetTrigger("getu");
                        continuepermission = false;

                        yield return new WaitForSeconds(1f);
                        while (!continuepermission && !PointsScript.instance.Paused)
                        {
                            if (Input.anyKeyDown)
                            {
                                continuepermission = true;
                                pausetusok = false;
                            }
                            yield return new WaitForSeconds(0);
                        }
                        tuttiritari.GetComponent<Animator>().SetTrigger("godo");
                        Destroy(tuttiritari, 0.5f);
                    }
                    
                    yield return new WaitForSeconds(0.5f);
                }
                yield return new WaitForSeconds(0.5f);
                PlayerPrefs.SetInt("startanimation", 0);
                PlayerPrefs.Save();
                
            }
            else if (tutti.Length > 0)
            {
                Destroy(tutti[0]);

                if (tutti.Length > 1)
                {
                    Destroy(tutti[1]);
                }
                if (GameObject.Find("TUTTIRITARITUTORIAALI"))
                {
                    Destroy(GameObject.Find("TUTTIRITARITUTORIAALI"));
                }
            }
        }
		// Clears the flag even when there were no tutorial cards to show.
		if (PlayerPrefs.GetInt("startanimation") == 1)
		{
			PlayerPrefs.SetInt("startanimation", 0);
			PlayerPrefs.Save();
		}
        pausetusok = true;

        // Without a Facebook login, the share and screenshot objects are removed.
        if (!FB.IsLoggedIn)
        {
            Destroy(GameObject.Find("Screenshotti"));
            Destroy(GameObject.Find("Poppaa"));
            Destroy(GameObject.Find("ShareSpamL"));
            Destroy(GameObject.Find("ShareSpamRank"));
            GameObject.Find("ScoreBoard").GetComponent<Image>().sprite = null;

        }
        Resources.UnloadUnusedAssets();

		// Shows the ready prompt and switches on every Tutorial-tagged bubble.
		PointsScript.instance.ready.SetActive (true);
        {
            GameObject[] tutoriaalit = GameObject.FindGameObjectsWithTag("Tutorial");


            for (int c = 0; c < tutoriaalit.Length; c++)
            {
                tutoriaalit[c].GetComponent<TutorialBubble>().SetBubbleOn();
            }

            yield return new WaitForSeconds(0.5f);
        }

        // Runs once per frame until letsrock. While direction is set outside boss scenes, the
        // camera pans 0.3 per frame along x, or along y in Sewer2 and Work3, and is clamped near
        // the offset edge.
        while (!letsrock) {


            if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" &&
                handcollide.nameofscene != "OldBoss" && handcollide.nameofscene != "Sewer2" && 
                handcollide.nameofscene != "Work3" && direction == "Left")
			{
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");

				// Clamp example with offsetX = 5 and x = -4.9. The step to -5.2 fails the first
				// test, but -5.2 > -5.3, so the camera snaps to -5. At -5, both tests fail and the
				// camera stays put.
				if (Camera.main.GetComponent<CameraScript>().CheckMap() &&
					Camera.main.transform.position.x - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetX)
				{
					Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x - 0.3f, Camera.main.transform.position.y, -10);	
				}
				else if (Camera.main.GetComponent<CameraScript>().CheckMap())
				{
					if (Camera.main.transform.position.x - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetX - 0.3f)
					{
						Camera.main.transform.position = new Vector3 (-Camera.main.GetComponent<CameraScript>().offsetX, Camera.main.transform.position.y, -10);	
					}
				}
			}
			else if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" && 
                    handcollide.nameofscene != "OldBoss" && handcollide.nameofscene != "Sewer2" && 
                    handcollide.nameofscene != "Work3" && direction == "Right")
			{
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");

				if (Camera.main.GetComponent<CameraScript>().CheckMap() &&
					Camera.main.transform.position.x + 0.3f < Camera.main.GetComponent<CameraScript>().offsetX)
				{
					Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x + 0.3f, Camera.main.transform.position.y, -10);	
				}
				else if (Camera.main.GetComponent<CameraScript>().CheckMap())
				{
					if (Camera.main.transform.position.x + 0.3f < Camera.main.GetComponent<CameraScript>().offsetX + 0.3f)
					{
						Camera.main.transform.position = new Vector3 (Camera.main.GetComponent<CameraScript>().offsetX, Camera.main.transform.position.y, -10);	
					}
				}
			}
			else if ((handcollide.nameofscene == "Sewer2" || handcollide.nameofscene == "Work3") && direction == "Left")
			{
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");

                if (Camera.main.GetComponent<CameraScript>().CheckMap() &&
                    Camera.main.transform.position.y - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetY)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.3f, -10);
                }
                else if (Camera.main.GetComponent<CameraScript>().CheckMap())
                {
                    if (Camera.main.transform.position.y - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetY - 0.3f)
                    {
                        Camera.main.transform.position = new Vector3(-Camera.main.GetComponent<CameraScript>().offsetX, -Camera.main.GetComponent<CameraScript>().offsetY, -10);
                    }
                }
            }
			else if ((handcollide.nameofscene == "Sewer2" || handcollide.nameofscene == "Work3") && direction == "Right")
			{
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");

                // Sewer2 and Work3 use offsetY - 0.6 as the upper y limit and snap x to offsetX.
                if (Camera.main.GetComponent<CameraScript>().CheckMap() &&
                    Camera.main.transform.position.y + 0.3f < Camera.main.GetComponent<CameraScript>().offsetY - 0.6f)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.3f, -10);
                }
                else if (Camera.main.GetComponent<CameraScript>().CheckMap())
                {
                    if (Camera.main.transform.position.y + 0.3f < Camera.main.GetComponent<CameraScript>().offsetY + 0.3f)
                    {
                        Camera.main.transform.position = new Vector3(Camera.main.GetComponent<CameraScript>().offsetX, Camera.main.GetComponent<CameraScript>().offsetY - 0.6f, -10);
                    }
                }
			}
            else if (!PointsScript.instance.pauseta && Input.anyKeyDown && !PointsScript.instance.Paused) {
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fadeback");

                if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "OldBoss")
                {
                    while (Camera.main.transform.position.x != Camera.main.GetComponent<CameraScript>().camerapospos.x)
                    {
                        yield return new WaitForSeconds(0);
                        // MoveTowards returns the target exactly once it is within 0.5, which lets
                        // the equality loops end.
                        Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, Camera.main.GetComponent<CameraScript>().camerapospos, 0.5f);

                    }
                    while (Camera.main.transform.position.y != Camera.main.GetComponent<CameraScript>().camerapospos.y &&
                        handcollide.nameofscene != "Huvipuisto1")
                    {
                        yield return new WaitForSeconds(0);
                        Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, Camera.main.GetComponent<CameraScript>().camerapospos, 0.5f);
                    }
                }
                letsrock = true;
            }
            yield return new WaitForSeconds(0);
        }
        
        PointsScript.instance.QUICKHIDE();


        // Color and number updates for the next collectible run only when one is set.
        if (PointsScript.instance.nextKerattava !=  null)
        {
            PointsScript.instance.ColoriChange();
            PointsScript.instance.RemoveNumerot();
					
        }
        
        if (GameObject.FindGameObjectWithTag("Spawn"))
        {
            // Only the first Spawn-tagged object is started.
            GameObject.FindGameObjectWithTag("Spawn").GetComponent<SpawnPlayer>().StartSpawn();
        }
		PlayerPrefs.SetInt("startanimation", 0);
		PlayerPrefs.Save ();
        // Runs in parallel with the rest of this coroutine. It resets the rollback flags and
        // starts movement after 0.7 s.
        StartCoroutine(ImmortalityWait());
      
        // The grab prompt appears 0.2 s after the ready prompt is removed and goes away 0.6 s
        // later. Turning unlocks 0.3 s after that.
        PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Remove");
        yield return new WaitForSeconds(0.2f);
        PointsScript.instance.grabit.SetActive(true);

        yield return new WaitForSeconds(0.6f);
        PointsScript.instance.grabit.GetComponent<Animator>().SetTrigger("Remove");

		yield return new WaitForSeconds (0.3f);
        startdyingcant = false;

        
        // Boss scenes start the HeavyBallero mover 0.1 s after turning unlocks.
        if (handcollide.nameofscene == "ChildBoss" || handcollide.nameofscene == "YoungBoss" || handcollide.nameofscene == "OldBoss")
        {
            yield return new WaitForSeconds(0.1f);
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().startit();
        }
	    if (GameObject.Find ("Sarjis"))
	    {
            Destroy(GameObject.Find("Sarjis"));	
	    }
        Resources.UnloadUnusedAssets();
    }
	
    public void escape()
    {
	    // Destroy is deferred until the end of the frame, so the lines after it still run. They
	    // also remove the trail object and every object tagged ScriptsObject, SaveMe or SaveMe2.
	    Destroy(gameObject);
	    Destroy(GameObject.FindGameObjectWithTag("ScriptsObject"));
        Destroy(trailrender.trail.gameObject);
        Destroy(GameObject.FindGameObjectWithTag("SaveMe"));
        GameObject[] destroythese = GameObject.FindGameObjectsWithTag("SaveMe2");
        for (int c = 0; c < destroythese.Length; c++)
        {
            Destroy(destroythese[c]);
        }
        Resources.UnloadUnusedAssets();
    }

	private void FixedUpdate()
	{
		if (pagepage == null)
		{
			// pagepage becomes null once its object is destroyed, so it is looked up again under
			// the main camera.
			pagepage = Camera.main.GetComponentInChildren<SpriteRenderer>().gameObject;
		}
		// Adds distance every physics step while moving. Boss scenes add a flat 12 per step. At
		// the 0.025 s step this class sets, that is 40 steps and 480 added per second, or 4.8 on
		// the display.
		if (movement.movementon && laskepisteita) 
		{
            if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "OldBoss")
            {
                venypituusfloat = venypituusfloat + movement.kertoin;
            }
            else
            {
                venypituusfloat = venypituusfloat + 12;
            }
			distText.GetComponent<Text>().text = (venypituusfloat / 100).ToString("0.##");
			
		}
	}

    private void Update()
    {
        if (movement.movementon && !PointsScript.instance.Paused)
        {
            if (Camera.main.GetComponent<CameraScript>().enabled)
            {
                Camera.main.GetComponent<CameraScript>().moveCamera();
            }
            // Moves along the hand's up vector by speed × kertoin every rendered frame, with no
            // deltaTime factor.
            gameObject.GetComponent<Transform>().Translate(transform.up * (movement.speed * movement.kertoin), Space.World);
            // Direction and arrow keys are tested separately, so both turn calls can happen in one
            // frame. Both are ignored until startdyingcant clears.
            if (direction == "Left" || Input.GetKey(KeyCode.LeftArrow))
            {
                if (!startdyingcant)
                {
                    movement.TurnLeft();
                }


            }
            if (direction == "Right" || Input.GetKey(KeyCode.RightArrow))
            {
                if (!startdyingcant)
                {
                    movement.TurnRight();
                }
            }
            // Records only on alternate frames, except in boss scenes or when kertoin equals 1.6 ×
            // 1.5 (2.4), where every frame is recorded.
            if (handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "OldBoss" && movement.kertoin != 1.6f * 1.5f)
            {
                if (piirra)
                {
                    //SaveTargetQuaternionRotation
                    rotationstack.Push(hand.rotation);
                    //SetTargetCenterPositionIntoQueue
                    trailrender.TryAddVertices();
                    //DrawMesh
                    trailrender.SetMesh();
                    piirra = false;

                }
                else if (!piirra)
                {
                    piirra = true;
                }
            }
            else
            {
                rotationstack.Push(hand.rotation);
                trailrender.TryAddVertices();
                trailrender.SetMesh();
            }

        }

        if (handcollide.touchMe && !PointsScript.instance.Paused)
        {

            if (!rollingback && !deathrollingback && !PointsScript.instance.Paused)
            {
                // A grab starts only when HandCollide offers an object. It locks rollingback,
                // resets kertoin and then begins the rewind.
                if (grabit || Input.GetKeyDown(KeyCode.Z))
                {

                    if (handcollide.GrabThisObject != null && !rollingback && !PointsScript.instance.Paused)
                    {
                        rollingback = true;

                        grabber.GrabMeTightGoodSir(handcollide.GrabThisObject);
                        movement.kertoin = movement.kertoin1;
                        // With help on, grabbing the next collectible counts one more hit on its
                        // OrderNumSohittu. Grabbing another ordered object may call Lopeta,
                        // depending on maximisohimiset (1 to 3), on sohimiskerrat, and on
                        // comparing its pariorderi fields with -99 or with nextLaskuri.
                        if (PointsScript.instance.HelpIsOn)
                        {
                            if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>() &&
                                handcollide.GrabThisObject == PointsScript.instance.nextKerattava)
                            {
                                handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat += 1;
                            }
                            else if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>() &&
                                     handcollide.GrabThisObject != PointsScript.instance.nextKerattava)
                            {
                                if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().maximisohimiset == 1)
                                {
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi == -99 ||
                                        handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi >
                                        PointsScript.instance.nextLaskuri)
                                    {
                                        handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                    }
                                }

                                if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                                {
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat <= 1)
                                    {
                                        // && binds before ||. So with pariorderi == -99 and
                                        // pariorderi2 == 5, Lopeta runs whatever nextLaskuri is.
                                        // With pariorderi == 7 and nextLaskuri == 3, it also runs.
                                        if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi ==
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 !=
                                            -99 ||
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi >
                                            PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }
                                    }

                                    else if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 2)
                                    {
                                        if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi ==
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 ==
                                            -99 ||
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 >
                                            PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }
                                    }
                                }

                                if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                                {
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat <= 1)
                                    {
                                        if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi ==
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 !=
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 !=
                                            -99 ||
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi >
                                            PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }
                                    }

                                    else if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 2)
                                    {
                                        if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi ==
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 ==
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 !=
                                            -99 ||
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 >
                                            PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }
                                    }

                                    else if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 3)
                                    {
                                        if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi ==
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 ==
                                            -99 &&
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 ==
                                            -99 ||
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 >
                                            PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }
                                    }
                                }
                            }
                        }

                        RollBackToPointStart();
                    }
                }
            }


            // During a grab rollback, letting go of grabit and Z drops the held body. Objects
            // carrying OpenSomethingScript, either the grab target or grabber.rb, are kept.
            if (rollingback && !deathrollingback)
            {
                if (handcollide.GrabThisObject)
                {
                    if (!handcollide.GrabThisObject.GetComponent<OpenSomethingScript>())
                    {
                        if (!grabit && !Input.GetKey(KeyCode.Z) && !PointsScript.instance.Paused)
                        {
                            if (grabber.rb)
                            {
                                if (!grabber.rb.GetComponent<OpenSomethingScript>())
                                {
                                    
                                    grabber.DropObject();
                                }
                            }
                        }
                    }
                }
            }
	       

        }
        // Retry is ignored during a death rollback and takes effect on the first frame after it
        // ends.
        if (!deathrollingback && retryretry && !PointsScript.instance.Paused)
        {
            retryretry = false;
            PointsScript.instance.hitpoints = 1;
            handcollide.StartLoseRollBack(true);

            venypituusfloat = 0;
            PlayerPrefs.SetFloat("Venypituus", 0);
            PlayerPrefs.Save();



        }
    }

    /// <summary>
    /// Slows turning, sets a 0.025 s physics step (40 Hz) and stops velocity before the rewind
    /// starts.
    /// </summary>
    private void RollBackToPointStart()
    {

        movement.turnspeed = 3.5f;

        Time.fixedDeltaTime = 0.025F;

        movement.SetVelocityZero();

        sounds.StretchBackMusicOn();
        
        StartCoroutine(rollbacktopoint());
    }

    /// <summary>
    /// Every 0.02 s, rewinds HowFastRollBack entries until the stack is empty, then drops the
    /// object after one more wait. For example, 100 entries at speed 1 take about 2 s, and at speed
    /// 4 about 0.5 s.
    /// </summary>
    public IEnumerator rollbacktopoint()
    {
        int counter = 0;

        while (counter == 0)
        {		
            if (rotationstack.Count != 0 )
            {

                PopStack();

            }
            else
            {
                counter = 1;
            }

            yield return new WaitForSeconds(0.02f);
        }

        grabber.DropObject();
    }

    /// <summary>
    /// Each iteration moves the camera, removes the newest trail segment, restores the popped
    /// rotation and places the hand on the trail's first center position. This runs after the trail
    /// update so the position matches the shortened trail.
    /// </summary>
    public void PopStack()
    {
        //looppisilmukka
        for (int i = 0 ; i < HowFastRollBack; i++)
        {
        //tarkistus onko rotationstackin määrä 0, joka tarkoittaa sitä ettei ole enää palautettavaa
        if (rotationstack.Count != 0)
        {

            //Move Camera
            if (Camera.main.GetComponent<CameraScript>().enabled)
            {
                Camera.main.GetComponent<CameraScript>().moveCamera();
            }


            //RemoveCenterPositionFromQueue
            trailrender.TryReverseAddVertices();
            //DrawMesh
            trailrender.SetMesh();



            //RollBackQuaternionRotation  .Pop()
            hand.rotation = rotationstack.Pop();

            hand.position = trailrender.centerPositions.First.Value;
            
        }
        }
    }

    /// <summary>
    /// Stops every coroutine on this component and on HandCollide, including an unfinished intro or
    /// rewind, before restarting ImmortalityWait.
    /// </summary>
    public void StartImmortalityWait()
    {
        Time.fixedDeltaTime = 0.025F;
        movement.turnspeed = 3.5f;
        StopAllCoroutines();
        handcollide.StopAllCoroutines();
        StartCoroutine(ImmortalityWait());
    }

    /// <summary>
    /// Clears the rollback state at once, then after 0.7 s restarts music if needed, releases the
    /// thumb, restarts movement and restores speed and kertoin.
    /// </summary>
    public IEnumerator ImmortalityWait()
    {
        handcollide.DieFromWalls();
        sounds.StretchBackMusicOff();
        rollingback = false;
        deathrollingback = false;
        HowFastRollBack = 1;
        yield return new WaitForSeconds(0.7f);
        if (SoundScript.instance && !SoundScript.instance.gamemusic.isPlaying)
        {
            SoundScript.instance.MusicOn();
        }
        if (handcollide.thumb.activeSelf)
        {
            handcollide.thumb.GetComponent<Animator>().SetInteger("Grab", 0);
        }
        movement.StartTheDamnThing();

        movement.speed = normalspeed;
        movement.kertoin = movement.kertoin1;
        
    }

}
