/*
 * Runs the per-level game flow for a Unity scene through a static instance. It counts collected
 * points against neededPoints, shows a fading collectible counter, and plays a success sound once
 * the count matches. Pausing is a two-step handshake: PauseGame or another caller sets pauseta,
 * and Update then either pauses (time scale 0, GoToMenu overlay) or, if already paused, resumes
 * through GoBackToGame. When the strategy-help preference is on, Start runs HelpMe, which puts a
 * numbered sprite on each entry of numeroitavat; LaskeUudet and ColoriChange then move a pointer
 * along that list. It also handles the glove purchase popup, the return to level select in
 * GoToMainMenu, screenshots, and the ordered smoothie minigame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PointsScript : MonoBehaviour
{
    public int availableGloves;
    /// <summary>
    /// Prefab that HelpMe clones for each order-number sprite and for the comma sprites placed
    /// between repeated numbers.
    /// </summary>
    public GameObject numero;
    /// <summary>
    /// Ordered list of targets; entry i gets help number i+1, and the same object may be listed up
    /// to three times to carry several numbers.
    /// </summary>
    public GameObject[] numeroitavat;
    /// <summary>
    /// Target the pointer currently marks; HelpMe sets it to the first entry and LaskeUudet
    /// advances it, while null makes ColoriChange clear the pointers instead.
    /// </summary>
    public GameObject nextKerattava;
    /// <summary>
    /// Counts LaskeUudet calls and serves as the index of the next target in numeroitavat.
    /// </summary>
    public int nextLaskuri;
    /// <summary>
    /// Set by GloveOn and cleared by OSTA, so one GloveOn call opens the purchase popup at most
    /// once.
    /// </summary>
    public bool letmebuy;
    /// <summary>
    /// Pointer prefab that ColoriChange instantiates at the current target.
    /// </summary>
    public GameObject osoitin;
    /// <summary>
    /// Assigned in Awake, so the instance that ran Awake last is the one other code reaches.
    /// </summary>
    public static PointsScript instance;
    /// <summary>
    /// Collected count, changed only through addPoints, removePoints and SmoothiePoints, each of
    /// which keeps the counter text in step.
    /// </summary>
    private int points;
    /// <summary>
    /// Target count; 0 marks a level without collectibles, so Update plays no success sound and
    /// GoBackToGame sets the camera's Collectibles flag to false.
    /// </summary>
    public int neededPoints;
    public Image collectibleindicator;
    public Text collectibleamount;
    /// <summary>
    /// True while the pause overlay is up; set in Update and cleared in GoBackToGame.
    /// </summary>
    public bool Paused;
    /// <summary>
    /// Set once makePreparations finds an object tagged Collectible; nothing here sets it back to
    /// false.
    /// </summary>
    bool collectiblesarehere;

    public GameObject PauseImage;
    public GameObject eventsystemi;

    public GameObject ready;
    public GameObject grabit;

    GameObject Playeri;

    /// <summary>
    /// Animator under the main camera, looked up in Start and again in Update while missing, and
    /// switched off during the resume transition.
    /// </summary>
    Animator AnimaattoriOfCamera;
    /// <summary>
    /// Value returned by DoIShowBubble; SmoothieWaitAndDie sets it in some HeavyBallero levels and
    /// pointsfadein clears it.
    /// </summary>
    bool FruitBubbleShow;

    public bool GloveHelpOn;
    /// <summary>
    /// Becomes true after HelpMe's first 0.5 second delay, so a later HelpMe call skips that wait.
    /// </summary>
    public bool HelpIsOn;

    /// <summary>
    /// Pause/resume request that Update consumes; PauseGame only sets it while not paused, but a
    /// direct write can set it in either state.
    /// </summary>
    public bool pauseta;

    /// <summary>
    /// Reset to 3 in Awake; SmoothieWaitAndDie drops it to 1.
    /// </summary>
    public int hitpoints = 3;

    /// <summary>
    /// Guards the completion check in Update so the success sound plays at most once per instance.
    /// </summary>
    bool breaking = true;

    public GameObject nappi1;
    public GameObject nappi2;
    public GameObject nappi3;
    public GameObject nappi4;
    public GameObject nappi5;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start on scene objects, so instance is already set when their Start
        // methods look it up; this also adds Shadow to the object named ClearText and HideCorner
        // to this object.
        hitpoints = 3;
        instance = this;
        GameObject.Find("ClearText").AddComponent<Shadow>();
        gameObject.AddComponent<HideCorner>();
        points = 0;
    }

    /// <summary>
    /// Only records the request; Update does the pausing once the player state allows it, and until
    /// then the flag stays set instead of being dropped.
    /// </summary>
    public void PauseGame()
    {
        if (Paused == false)
        {
            pauseta = true;
        }
    }

    /// <summary>
    /// Places one pointer on nextKerattava. Some scene/object pairs use a helper object (Apuri,
    /// VetoKahva, VetoKahva2, Handle) for the position, with the pointer still parented to the
    /// target; these cases return early and match the same pairs in HelpMe, so the pointer and the
    /// number sit together. Example: DoorOpen in Party3 puts the pointer at Apuri's position.
    /// Otherwise the target's own position is used when it has no CollectScript or is named
    /// RopeThing; any other target gets the pointer at and under its first child.
    /// </summary>
    public void ColoriChange()
    {
        if (nextKerattava)
        {

            if (nextKerattava.name == "DoorOpen")
            {
                if (SceneManager.GetActiveScene().name == "Party3")
                {
                    var pointer = Instantiate(osoitin, GameObject.Find("Apuri").transform.position, Quaternion.identity);
                    pointer.transform.SetParent(nextKerattava.transform);
                    return;
                }
            }

            if (nextKerattava.name == "DoorOpen")
            {
                if (SceneManager.GetActiveScene().name == "Holidays3")
                {
                    var pointer = Instantiate(osoitin, GameObject.Find("Apuri").transform.position, Quaternion.identity);
                    pointer.transform.SetParent(nextKerattava.transform);
                    return;
                }
            }

			if (nextKerattava.name == "DoorOpen")
			{
				if (SceneManager.GetActiveScene().name == "Eldercare1")
				{
					var pointer = Instantiate(osoitin, GameObject.Find("Apuri").transform.position, Quaternion.identity);
					pointer.transform.SetParent(nextKerattava.transform);
					return;
				}
			}

			if (nextKerattava.name == "Adult35_drawer")
			{
				if (SceneManager.GetActiveScene().name == "Work2")
				{
					var pointer = Instantiate(osoitin, GameObject.Find("VetoKahva").transform.position, Quaternion.identity);
					pointer.transform.SetParent(nextKerattava.transform);
					return;
				}
			}

			if (nextKerattava.name == "Adult35_drawer")
			{
				if (SceneManager.GetActiveScene().name == "Holidays3")
				{
					var pointer = Instantiate(osoitin, GameObject.Find("VetoKahva").transform.position, Quaternion.identity);
					pointer.transform.SetParent(nextKerattava.transform);
					return;
				}
			}

			if (nextKerattava.name == "Adult35_drawer (3)")
			{
				if (SceneManager.GetActiveScene().name == "Holidays3")
				{
					var pointer = Instantiate(osoitin, GameObject.Find("VetoKahva2").transform.position, Quaternion.identity);
					pointer.transform.SetParent(nextKerattava.transform);
					return;
				}
			}

			if (nextKerattava.name == "ChairBack")
			{
				if (( SceneManager.GetActiveScene().name == "Work2"))
				{

					var pointer = Instantiate(osoitin, GameObject.Find("Handle").transform.position, Quaternion.identity);
					pointer.transform.SetParent(nextKerattava.transform);
					return;

				}
			}


			// GetComponentInChildren also searches the target itself, so a CollectScript on the
			// target counts here too.
			if (!nextKerattava.GetComponentInChildren<CollectScript>())
            {
                var pointer = Instantiate(osoitin, nextKerattava.transform.position, Quaternion.identity);
               
                pointer.transform.SetParent(nextKerattava.transform);

            }

            else if (nextKerattava.GetComponentInChildren<CollectScript>() && nextKerattava.name == "RopeThing")
            {
                var pointer = Instantiate(osoitin, nextKerattava.transform.position, Quaternion.identity);
                pointer.transform.SetParent(nextKerattava.transform);
            }
            else
            {
                // GetChild(0) requires the target to have at least one child; the pointer then
                // moves with that child.
                var pointer = Instantiate(osoitin, nextKerattava.transform.GetChild(0).position, Quaternion.identity);
                pointer.transform.SetParent(nextKerattava.transform.GetChild(0).transform);
            }

        }
        else
        {
            // With no current target, any pointers left over are cleared.
            IndicatorErase();
        }

    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so FindGameObjectsWithTag returns the same
    /// array on every pass and the loop visits each tahtain object once.
    /// </summary>
    public void IndicatorErase()
    {
        if (GameObject.FindGameObjectWithTag("tahtain"))
        {
            for (int i = 0; i < GameObject.FindGameObjectsWithTag("tahtain").Length; i++)
            {
                Destroy(GameObject.FindGameObjectsWithTag("tahtain")[i]);
            }

        }
    }



    /// <summary>
    /// Advances the pointer to the next entry of numeroitavat. It clears pointers and increments
    /// nextLaskuri; from the second call on, it marks the entry two places behind the new index by
    /// writing -99 into the pariorderi slot that matches its OrderNumSohittu counts. Then it picks
    /// the new target and redraws the pointer. Example: after HelpMe, the first call targets index
    /// 1, and the second call (nextLaskuri 2) marks index 0 and targets index 2.
    /// </summary>
    public void LaskeUudet()
    {
        IndicatorErase();
        nextLaskuri++;
        if (nextLaskuri >= 2)
        {
            // HelpMe gave these entries their OrderNumberSkripti and OrderNumSohittu, so the
            // GetComponent calls below depend on HelpMe having run first.
            var Testi = numeroitavat[nextLaskuri - 2];
            if (Testi != null)
            {
                // An object listed N times holds one pariorderi slot per listing. sohimiskerrat 1
                // clears the first slot, 2 clears the second once the first is -99, and 3 clears
                // the third once both earlier slots are. Example: an object listed twice with
                // sohimiskerrat 2 and pariorderi already -99 gets pariorderi2 = -99.
                if (Testi.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && Testi.GetComponent<OrderNumSohittu>().maximisohimiset == 1)
                {
                    print("Kakka");
                   Testi.GetComponent<OrderNumberSkripti>().pariorderi = -99;
                }
                if (Testi.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && Testi.GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                {
                    print("Kakka1");
                    Testi.GetComponent<OrderNumberSkripti>().pariorderi = -99;
                }
                else if (Testi.GetComponent<OrderNumberSkripti>().pariorderi == -99 && Testi.GetComponent<OrderNumSohittu>().sohimiskerrat == 2 && Testi.GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                {
                    print("Kakka2");
                    Testi.GetComponent<OrderNumberSkripti>().pariorderi2 = -99;
                }
                if (Testi.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && Testi.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                {
                    print("Kakka1");
                    Testi.GetComponent<OrderNumberSkripti>().pariorderi = -99;
                }
                else if (Testi.GetComponent<OrderNumberSkripti>().pariorderi == -99 && Testi.GetComponent<OrderNumSohittu>().sohimiskerrat == 2 && Testi.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                {
                    print("Kakka2");
                    Testi.GetComponent<OrderNumberSkripti>().pariorderi2 = -99;
                }
                else if (Testi.GetComponent<OrderNumberSkripti>().pariorderi == -99 && Testi.GetComponent<OrderNumberSkripti>().pariorderi2 == -99 && Testi.GetComponent<OrderNumSohittu>().sohimiskerrat == 3 && Testi.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                {
                    print("Kakka3");
                    Testi.GetComponent<OrderNumberSkripti>().pariorderi3 = -99;
                }
            }



           

        }

        // Past the end, the target is left as it was, so ColoriChange redraws the pointer on the
        // last entry.
        if (nextLaskuri < numeroitavat.Length)
        {
            nextKerattava = numeroitavat[nextLaskuri];
        }
        ColoriChange();

    }

    /// <summary>
    /// Deletes every object tagged Apunumero, which covers the numbers and third-listing commas; a
    /// second-listing comma is a child of a number, so it goes with it.
    /// </summary>
    public void RemoveNumerot()
    {
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Apunumero").Length; i++)
        {
            Destroy(GameObject.FindGameObjectsWithTag("Apunumero")[i]);
        }   
    }

    /// <summary>
    /// Builds the numbered overlay. Each entry gets an OrderNumberSkripti (pariorderi = its index
    /// on first sight) and a transparent number sprite parented to it, and the same scene/object
    /// pairs as ColoriChange move the number to a helper object. After every number exists,
    /// nextKerattava is set to the first entry and each number fades in. An empty list turns
    /// HelpIsOn back off.
    /// </summary>
    public IEnumerator HelpMe()
    {
        if (HelpIsOn == false)
        {
            yield return new WaitForSeconds(0.5f);
            HelpIsOn = true;
        }


        if (numeroitavat.Length > 0)
        {

 
            GameObject[] numbers = new GameObject[numeroitavat.Length];
            for (int i = 0; i < numeroitavat.Length; i++)
            {
                if (!numeroitavat[i].GetComponent<OrderNumberSkripti>())
                {
                    numeroitavat[i].AddComponent<OrderNumberSkripti>();
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().pariorderi = i;
                }

                var Numeromies = Instantiate(numero, numeroitavat[i].transform.position, Quaternion.identity);
               
                // Numbers start fully transparent; numeronakyviin raises their alpha after the
                // loop.
                Numeromies.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0);


                Numeromies.transform.rotation = new Quaternion(0, 0, 0, 0);
                Numeromies.transform.SetParent(numeroitavat[i].transform);




                // Fixed offsets in world units: trashcan numbers sit 0.2 lower, and knife_holder
                // numbers sit 0.45 lower in Party2 only.
                if (numeroitavat[i].name == "trashcan")
                {
                    Numeromies.transform.position = new Vector3(numeroitavat[i].transform.position.x, numeroitavat[i].transform.position.y - 0.2f, numeroitavat[i].transform.position.z);
                }
                if (numeroitavat[i].name == "knife_holder")
                {
                    if (SceneManager.GetActiveScene().name == "Party2")
                    {
                        Numeromies.transform.position = new Vector3(numeroitavat[i].transform.position.x, numeroitavat[i].transform.position.y - 0.45f, numeroitavat[i].transform.position.z);

                    }
                }


                // These helper-object pairs mirror ColoriChange, so the number and the pointer
                // appear at the same place.
                if (numeroitavat[i].name == "DoorOpen")
                {
                    if (SceneManager.GetActiveScene().name == "Party3")
                    {
                        Numeromies.transform.position = GameObject.Find("Apuri").transform.position;

                    }
                }

				if (numeroitavat[i].name == "DoorOpen")
				{
					if (SceneManager.GetActiveScene().name == "Eldercare1")
					{
						Numeromies.transform.position = GameObject.Find("Apuri").transform.position;

					}
				}

				if (numeroitavat[i].name == "DoorOpen")
                {
                    if (SceneManager.GetActiveScene().name == "Holidays3")
                    {
                        Numeromies.transform.position = GameObject.Find("Apuri").transform.position;

                    }
                }


                if (numeroitavat[i].name == "Adult35_drawer")
                {
                    if (SceneManager.GetActiveScene().name == "Work2")
                    {
                        Numeromies.transform.position = GameObject.Find("VetoKahva").transform.position;

                    }
                }

                if (numeroitavat[i].name == "Adult35_drawer")
                {
                    if (SceneManager.GetActiveScene().name == "Holidays3")
                    {
                        Numeromies.transform.position = GameObject.Find("VetoKahva").transform.position;

                    }
                }

                if (numeroitavat[i].name == "Adult35_drawer (3)")
                {
                    if (SceneManager.GetActiveScene().name == "Holidays3")
                    {
                        Numeromies.transform.position = GameObject.Find("VetoKahva2").transform.position;

                    }
                }

                if (numeroitavat[i].name == "ChairBack")
                {
                    if (SceneManager.GetActiveScene().name == "Work2")
                    {
                        Numeromies.transform.position = GameObject.Find("Handle").transform.position;

                    }
                }

                // Example: index 0 loads Sprites/HelpNumbers/1; if no sprite exists at that path,
                // Resources.Load gives null and the renderer shows nothing.
                Numeromies.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/HelpNumbers/" + (i + 1), typeof(Sprite)) as Sprite;

                // A later listing of the same object finds this number by the name tekstixyz
                // through transform.Find.
                Numeromies.name = "tekstixyz";



               
                // The Apunumero tag is how RemoveNumerot finds every number.
                Numeromies.tag = "Apunumero";


                // OrderNumSohittu counts how many times this object has been listed so far; on the
                // first listing it is created with maximisohimiset 1. The OrderNumberSkripti
                // lookup works because the step above added that component if it was missing.
                if (!numeroitavat[i].GetComponent<OrderNumSohittu>())
                {
                    numeroitavat[i].AddComponent<OrderNumSohittu>();
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().monestikoMax = 1;
                    numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset = 1;
                }
                else if (numeroitavat[i].GetComponent<OrderNumSohittu>() && numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset == 1)
                {
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().pariorderi2 = i;
                    numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset++;
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().monestikoMax = numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset;

                    // Transform.Find with a plain name searches direct children only, and it needs
                    // the earlier number to still be named tekstixyz.
                    var Lukutoinen = numeroitavat[i].transform.Find("tekstixyz").gameObject;
                    var comma = Instantiate(numero, Lukutoinen.transform.position, Quaternion.identity);

                    Numeromies.transform.position = new Vector2(Numeromies.transform.position.x + 0.3f, Numeromies.transform.position.y);
                    Lukutoinen.transform.position = new Vector2(Lukutoinen.transform.position.x - 0.25f, Lukutoinen.transform.position.y);
                   
                    Numeromies.name = "XXX1";
                    Lukutoinen.name = "XXX0";

                    comma.transform.parent = Lukutoinen.transform;
                    comma.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/HelpNumbers/pilkku", typeof(Sprite)) as Sprite;
                }
                else if (numeroitavat[i].GetComponent<OrderNumSohittu>() && numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                {
                    var Lukutoinen = numeroitavat[i].transform.Find("XXX0").gameObject;
                    var Lukutoinen2 = numeroitavat[i].transform.Find("XXX1").gameObject;
                    var comma = Instantiate(numero, Numeromies.transform.position, Quaternion.identity);

                    Lukutoinen.transform.position = new Vector3(Lukutoinen.transform.position.x - 0.25f, Lukutoinen.transform.position.y, Lukutoinen.transform.position.z);
                    Lukutoinen2.transform.position = new Vector3(Lukutoinen2.transform.position.x - 0.25f, Lukutoinen2.transform.position.y, Lukutoinen2.transform.position.z);
                    Numeromies.transform.position = new Vector3(Numeromies.transform.position.x + 0.65f, Numeromies.transform.position.y, Numeromies.transform.position.z);
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().pariorderi3 = i;
                    numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset++;
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().monestikoMax = numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset;

                    comma.transform.position = new Vector3(numeroitavat[i].transform.position.x + 0.25f,numeroitavat[i].transform.position.y,numeroitavat[i].transform.position.z);
                    comma.transform.parent = numeroitavat[i].transform;
                    comma.tag = "Apunumero";
                    comma.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/HelpNumbers/pilkku", typeof(Sprite)) as Sprite;
                }


                numbers[i] = Numeromies;

            }

            // The pointer sequence starts at the first entry; LaskeUudet moves it forward from
            // here.
            nextKerattava = numeroitavat[0];

            // Fades start only after every number exists, so they all appear together.
            for (int j = 0; j < numbers.Length; j++)
            {
                StartCoroutine(numeronakyviin(numbers[j]));

            }


        }
        else { HelpIsOn = false; }
    }

    /// <summary>
    /// Raises alpha by 0.07 about every 0.01 seconds until it reaches 0.8; from 0 that takes 12
    /// steps and ends at 0.84. WaitForSeconds counts scaled time, so the fade halts while
    /// Time.timeScale is 0.
    /// </summary>
    IEnumerator numeronakyviin(GameObject taa)
    {

        while (taa.GetComponent<SpriteRenderer>().color.a < 0.8f)
        {
            yield return new WaitForSeconds(0.01f);
            taa.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, taa.GetComponent<SpriteRenderer>().color.a + 0.07f);


        }

    }

    /// <summary>
    /// Needs an object named Readytexts with children GrabIt and Ready. Language preference values
    /// 2, 3 and 4 swap in localized sprites; any other value keeps the sprites set in the scene.
    /// </summary>
    void Start()
    {
        grabit = GameObject.Find("Readytexts").transform.Find("GrabIt").gameObject;
        ready = GameObject.Find("Readytexts").transform.Find("Ready").gameObject;

        if(PlayerPrefs.GetInt("Language") == 2)
        {
            grabit.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/grab_it_simpli_chinese", typeof(Sprite)) as Sprite;

            // Levels in this list get the left-right variant of the ready sprite; the same list is
            // repeated for each language below.
            if (SceneManager.GetActiveScene().name == "Rattaissa1" ||
            SceneManager.GetActiveScene().name == "Rattaissa3" ||
            SceneManager.GetActiveScene().name == "AtticChild" ||
            SceneManager.GetActiveScene().name == "Huvipuisto2" ||
            SceneManager.GetActiveScene().name == "School3" ||
            SceneManager.GetActiveScene().name == "Cinema1" ||
            SceneManager.GetActiveScene().name == "Cinema2" ||
            SceneManager.GetActiveScene().name == "Party1" ||
            SceneManager.GetActiveScene().name == "Party3" ||
            SceneManager.GetActiveScene().name == "Work3" ||
            SceneManager.GetActiveScene().name == "Holidays1" ||
            SceneManager.GetActiveScene().name == "Holidays3" ||
            SceneManager.GetActiveScene().name == "Eldercare2")
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_left_right_simpli_chinese", typeof(Sprite)) as Sprite;

            }
            else
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_simpli_chinese", typeof(Sprite)) as Sprite;

            }

        }

        if (PlayerPrefs.GetInt("Language") == 3)
        {
            grabit.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/grab_it_simpli_chinese", typeof(Sprite)) as Sprite;

            if (SceneManager.GetActiveScene().name == "Rattaissa1" ||
           SceneManager.GetActiveScene().name == "Rattaissa3" ||
           SceneManager.GetActiveScene().name == "AtticChild" ||
           SceneManager.GetActiveScene().name == "Huvipuisto2" ||
           SceneManager.GetActiveScene().name == "School3" ||
           SceneManager.GetActiveScene().name == "Cinema1" ||
           SceneManager.GetActiveScene().name == "Cinema2" ||
           SceneManager.GetActiveScene().name == "Party1" ||
           SceneManager.GetActiveScene().name == "Party3" ||
           SceneManager.GetActiveScene().name == "Work3" ||
           SceneManager.GetActiveScene().name == "Holidays1" ||
           SceneManager.GetActiveScene().name == "Holidays3" ||
           SceneManager.GetActiveScene().name == "Eldercare2")
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_left_right_traditional", typeof(Sprite)) as Sprite;

            }
            else
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_traditional", typeof(Sprite)) as Sprite;

            }
        }

        if (PlayerPrefs.GetInt("Language") == 4)
        {
            grabit.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/grab_it_japanese", typeof(Sprite)) as Sprite;

            if (SceneManager.GetActiveScene().name == "Rattaissa1" ||
           SceneManager.GetActiveScene().name == "Rattaissa3" ||
           SceneManager.GetActiveScene().name == "AtticChild" ||
           SceneManager.GetActiveScene().name == "Huvipuisto2" ||
           SceneManager.GetActiveScene().name == "School3" ||
           SceneManager.GetActiveScene().name == "Cinema1" ||
           SceneManager.GetActiveScene().name == "Cinema2" ||
           SceneManager.GetActiveScene().name == "Party1" ||
           SceneManager.GetActiveScene().name == "Party3" ||
           SceneManager.GetActiveScene().name == "Work3" ||
           SceneManager.GetActiveScene().name == "Holidays1" ||
           SceneManager.GetActiveScene().name == "Holidays3" ||
           SceneManager.GetActiveScene().name == "Eldercare2")
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_left_right_japanese", typeof(Sprite)) as Sprite;

            }
            else
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_japanese", typeof(Sprite)) as Sprite;

            }
        }


            // If nothing is found here, Update retries every frame.
            if (AnimaattoriOfCamera == null)
        {
            AnimaattoriOfCamera = Camera.main.GetComponentInChildren<Animator>();

        }
        // Help numbers are built only when the strategy preference is 1; StrategyOn toggles it and
        // reloads the scene, so this line runs again with the new value.
        if (PlayerPrefs.GetInt("StrategiaApu") == 1) { StartCoroutine(HelpMe()); }
    }


    /// <summary>
    /// Shows the collectible counter: the first object tagged Collectible lends its sprite to the
    /// indicator icon, then pointsfadein fades the icon and text in.
    /// </summary>
    public void makePreparations()
    {
        collectibleindicator.gameObject.SetActive(true);

        if (GameObject.FindGameObjectWithTag("Collectible") != null)
        {
            collectiblesarehere = true;
            collectibleindicator.sprite = GameObject.FindGameObjectWithTag("Collectible").GetComponent<SpriteRenderer>().sprite;
        }

        StartCoroutine(pointsfadein());
    }

    /// <summary>
    /// Eleven steps, i = 0 to 10, set alpha to i*0.08 at 0.02 second intervals of scaled time,
    /// going from 0 to 0.8 in about 0.22 seconds; the final lines pin both at 0.8. Without
    /// collectibles the icon stays hidden, but the text still fades in.
    /// </summary>
    IEnumerator pointsfadein()
    {
        FruitBubbleShow = false;

        if (collectiblesarehere)
        {
            collectibleindicator.gameObject.SetActive(true);
            collectibleindicator.color = new Vector4(1, 1, 1, 0);
            collectibleamount.color = new Vector4(0, 0, 0, 0);
        }
        else
        {
            collectibleindicator.gameObject.SetActive(false);
        }



        // The text reads points/neededPoints, for example 2/5.
        collectibleamount.text = points + "/" + neededPoints;

        for (int i = 0; i <= 10; i++)
        {

            yield return new WaitForSeconds(0.02f);
            collectibleindicator.color = new Vector4(1, 1, 1, i * 0.08f);
            collectibleamount.color = new Vector4(0, 0, 0, i * 0.08f);


        }

        collectibleindicator.color = new Vector4(1, 1, 1, 0.8f);
        collectibleamount.color = new Vector4(0, 0, 0, 0.8f);

    }

    /// <summary>
    /// Playeri is filled in by Update, so this needs the first Update to have found the
    /// Player-tagged object.
    /// </summary>
    public void NextSceneGo()
    {

        Playeri.GetComponent<HandCollide>().AllowContinue();
    }

    /// <summary>
    /// A screenshot is taken only when the Facebook SDK reports a logged-in user.
    /// </summary>
    public void TakeShot()
    {

        if (Facebook.Unity.FB.IsLoggedIn)
        {
            StartCoroutine(takeit());
        }
    }

    /// <summary>
    /// Moves ScreenshotLogo from under Screenshotti to Screenshotti's parent, places it 55 left and
    /// 15 down from RIGHT's local position, and waits 0.35 seconds of scaled time before capturing.
    /// </summary>
    IEnumerator takeit()
    {
        GameObject shot = GameObject.Find("Screenshotti");

        {
            var logo = shot.transform.Find("ScreenshotLogo").gameObject;

            logo.transform.SetParent(shot.transform.parent);
            logo.transform.localPosition = new Vector3(GameObject.Find("RIGHT").transform.localPosition.x-55f, GameObject.Find("RIGHT").transform.localPosition.y - 15f);

            yield return new WaitForSeconds(0.35f);

        }


        // We should only read the screen buffer after rendering is complete
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        // The capture covers the whole screen in pixels; RGB24 stores no alpha.
        int height = Screen.height;
        // Each call makes a new texture and replaces the stored one; giveTexture returns the
        // latest.
        texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply uploads the pixels read above, so the sprite built from the texture shows them.
        texture.Apply();
        

        shot.GetComponent<Image>().SetNativeSize();  

        // A pivot of (0,0) is the bottom-left corner; SetNativeSize then sizes the image to the
        // captured resolution.
        shot.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0f, 0f, width, height), new Vector2(0.0f, 0.0f));
        shot.GetComponent<Image>().SetNativeSize();


    }

    public Texture2D texture;

    /// <summary>
    /// Returns null until takeit has completed once.
    /// </summary>
    public  Texture2D giveTexture()
    {


        return texture;
    }

    public float juumTaltio;
    /// <summary>
    /// Boss mover speed saved when pausing and written back by GoBackToGame.
    /// </summary>
    float speedmuuttuja;



    // Update is called once per frame
    void Update()
    {

        // Both lookups are retried every frame until they succeed.
        if (AnimaattoriOfCamera == null)
        {
            AnimaattoriOfCamera = Camera.main.GetComponentInChildren<Animator>();

        }

        if (Playeri == null)
        {
            Playeri = GameObject.FindGameObjectWithTag("Player");

        }

        // Pausing needs the player script to allow it (pausetusok), no death rollback running, the
        // pause overlay hidden, and the game not already paused. If a check fails while not
        // paused, pauseta stays set and is tried again next frame.
        if (pauseta && Playeri.GetComponent<RollBackPositions>().pausetusok == true && Paused == false &&
            (!Playeri.GetComponent<RollBackPositions>().deathrollingback ) && !PauseImage.activeSelf)
        {
            pauseta = false;

            HideButtons();


            // While the Sarjis comic is showing, none of the branches below pauses, and the
            // request is used up because pauseta was cleared above.
            if (GameObject.Find("Sarjis") && !GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().showing)
            {
                // Only the first two TutorialCard objects found are hidden.
                GameObject[] testaaCards = GameObject.FindGameObjectsWithTag("TutorialCard");
                if (testaaCards.Length > 0)
                {
                    testaaCards[0].SetActive(false);
                    if (testaaCards.Length > 1)
                    {
                        testaaCards[1].SetActive(false);
                    }
                }

                // In boss levels the HeavyBallero mover is stopped, and its speed is kept in
                // speedmuuttuja for GoBackToGame.
                if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
                {
                    speedmuuttuja = GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed;
                    GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0f;
                }


                SoundScript.instance.MusicFade();


                Paused = true;
                // GoToMenu's code before its first yield runs inside StartCoroutine, so the
                // overlay appears even though scaled time is now 0.
                Time.timeScale = 0;

                StartCoroutine(GoToMenu());


            }
            else if (!GameObject.Find("Sarjis"))
            {
                GameObject[] testaaCards = GameObject.FindGameObjectsWithTag("TutorialCard");
                if (testaaCards.Length > 0)
                {
                    testaaCards[0].SetActive(false);
                    if (testaaCards.Length > 1)
                    {
                        testaaCards[1].SetActive(false);
                    }
                }


                if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
                {
                    speedmuuttuja = GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed;
                    GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0f;
                }

                SoundScript.instance.MusicFade();


                Paused = true;
                Time.timeScale = 0;

                StartCoroutine(GoToMenu());
                Resources.UnloadUnusedAssets();


            }
            else if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().showing)
            {

            }
        }
        else if (Paused == true && pauseta == true)
        {
            pauseta = false;
            StartCoroutine(GoBackToGame());
        }



        // Fires once, when points first equals neededPoints; later changes do nothing because
        // breaking stays false. With neededPoints 0 it matches on the first frame and is used up
        // without a sound.
        if (points == neededPoints && breaking == true)
        {
            if (neededPoints != 0)
            {
                if (!(SceneManager.GetActiveScene().name == "Mummola1Part2"))
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().sounds.PlaySuccessSound();
                }
              
            }


            breaking = false;
        }




    }

    /// <summary>
    /// Disables the exit button, so another press cannot start a second GoToMainMenu.
    /// </summary>
    public void StartGoToMenu()
    {
        StartCoroutine(GoToMainMenu());
        if (GameObject.Find("ExitButton"))
        {
            GameObject.Find("ExitButton").GetComponent<Button>().enabled = false;

        }
    }



    public void StartGoBack()
    {
        StartCoroutine(GoBackToGame());

    }


    /// <summary>
    /// Time scale restored on resume and on menu exit; StrategyOn, GloveOn and OSTOKSET reset it to
    /// 1.
    /// </summary>
    public float timetime = 1f;

    /// <summary>
    /// Time.timeScale is restored before the 0.76 second wait, because WaitForSeconds counts scaled
    /// time and would never finish at scale 0. After the menu animation, it picks a level-select
    /// scene from the player's nameofscene, then destroys the player, its trail, SoundScript's
    /// object and the SaveMe and SaveMe2 objects.
    /// </summary>
    IEnumerator GoToMainMenu()
    {
        // When the player may not continue, the scoreboard and page animations are closed as well.
        if (Playeri.GetComponent<HandCollide>().canIContinue == false)
        {
            GameObject.Find("ScoreBoard").GetComponent<Animator>().SetTrigger("godo");
            Playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<Animator>().SetTrigger("PageEnd");


        }

        Playeri.GetComponent<RollBackPositions>().movement.SetVelocityZero();
        Time.timeScale = timetime;
        Playeri.GetComponent<RollBackPositions>().StopAllCoroutines();


        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
        PauseImage.GetComponent<Animator>().SetTrigger("GoToMenu");
        yield return new WaitForSeconds(0.76f);

        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();


        // Each group of level names maps to one select scene; a name that matches no group falls
        // back to Levels1-6.
        if (Playeri.GetComponent<HandCollide>().nameofscene == "Baby1" || Playeri.GetComponent<HandCollide>().nameofscene == "Baby2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Baby3" || Playeri.GetComponent<HandCollide>().nameofscene == "Olohuone1" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Olohuone2" || Playeri.GetComponent<HandCollide>().nameofscene == "Olohuone3")
        {
            SceneManager.LoadScene("Levels1-6");


        }
        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Rattaissa1" || Playeri.GetComponent<HandCollide>().nameofscene == "Rattaissa2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Rattaissa3" || Playeri.GetComponent<HandCollide>().nameofscene == "Mummola1Part2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Mummola1Part1" || Playeri.GetComponent<HandCollide>().nameofscene == "AtticChild" || Playeri.GetComponent<HandCollide>().nameofscene == "MummolaNavetta")
        {
            SceneManager.LoadScene("Levels7-12");


        }
        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Huvipuisto1" || Playeri.GetComponent<HandCollide>().nameofscene == "Huvipuisto2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Huvipuisto3" || Playeri.GetComponent<HandCollide>().nameofscene == "Treehouse1" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Treehouse2" || Playeri.GetComponent<HandCollide>().nameofscene == "Treehouse3" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss")
        {
            SceneManager.LoadScene("Levels13-18");


        }
        else if (Playeri.GetComponent<HandCollide>().nameofscene == "School1" || Playeri.GetComponent<HandCollide>().nameofscene == "School2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "School3" || Playeri.GetComponent<HandCollide>().nameofscene == "Bicycle1" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Bicycle2" || Playeri.GetComponent<HandCollide>().nameofscene == "Bicycle3")
        {
            SceneManager.LoadScene("Levels20-25");

        }
        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Cinema1" || Playeri.GetComponent<HandCollide>().nameofscene == "Cinema2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Sewer2" || Playeri.GetComponent<HandCollide>().nameofscene == "Sewer1")
        {
            SceneManager.LoadScene("Levels26-31");


        }
        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Party1" || Playeri.GetComponent<HandCollide>().nameofscene == "Party2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Party3" || Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Work1" || Playeri.GetComponent<HandCollide>().nameofscene == "Work2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Work3")
        {
            SceneManager.LoadScene("Levels30-35");


        }
        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Holidays1" || Playeri.GetComponent<HandCollide>().nameofscene == "Holidays2" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Holidays3" || Playeri.GetComponent<HandCollide>().nameofscene == "Dementia1" ||
            Playeri.GetComponent<HandCollide>().nameofscene == "Dementia2" || Playeri.GetComponent<HandCollide>().nameofscene == "Dementia3")
        {
            SceneManager.LoadScene("Levels37-42");


        }
        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Eldercare1" || Playeri.GetComponent<HandCollide>().nameofscene == "Eldercare2" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            SceneManager.LoadScene("Levels43-45");


        }
        else
        {
            SceneManager.LoadScene("Levels1-6");
        }



        // SceneManager.LoadScene finishes on a later frame and Destroy waits for the end of this
        // one, so the Player object is still findable on the lines below.
        Destroy(GameObject.FindGameObjectWithTag("Player"));



        // ScriptsObject is removed after a 1 second delay instead of at the end of this frame.
        Destroy(GameObject.FindGameObjectWithTag("ScriptsObject"), 1f);




        Destroy(GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().trailrender.trail.gameObject);
        Destroy(SoundScript.instance.gameObject);

        Destroy(GameObject.FindGameObjectWithTag("SaveMe"));

        GameObject[] destroythese = GameObject.FindGameObjectsWithTag("SaveMe2");
        for (int i = 0; i < destroythese.Length; i++)
        {
            Destroy(destroythese[i]);
        }

    }


    /// <summary>
    /// This method and the four after it only fire named triggers on the Canvas animator; what each
    /// trigger shows or hides is defined in that animator.
    /// </summary>
    public void HideButtons()
    {


        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("HIDE");

    }

    public void HideButScoret()
    {


        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("HIDEBUTSCORE");



    }

    public void QUICKHIDE()
    {


        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("QUICK");

    }

    public void UnHideButtons()
    {

        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("UNHIDE");
    }

    public void SemiUnhideButtons()
    {


        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("SEMI");
    }



    /// <summary>
    /// Restores Time.timeScale before waiting so the waits can elapse. During the 1 second wait the
    /// camera animator is off and the boss mover is held at 0. After it, physics steps are set to
    /// 0.025 s (40 per second), rollback and turn speed are reset, and movement restarts if
    /// letsrock and no rollback is running. The saved boss speed then returns, the counter fades
    /// in, and the overlay is deactivated 0.2 seconds later.
    /// </summary>
    IEnumerator GoBackToGame()
    {


        SoundScript.instance.MusicFadeBack();
        SemiUnhideButtons();

        AnimaattoriOfCamera.gameObject.SetActive(false);
        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();

        // Re-enables the ready and grab texts that GoToMenu hid.
        if (ready.activeSelf){ready.GetComponent<SpriteRenderer>().enabled = true;}
        if (grabit.activeSelf) { grabit.GetComponent<SpriteRenderer>().enabled = true; }


        PauseImage.GetComponent<Animator>().SetTrigger("BackToGame");
        if (!Playeri.GetComponent<RollBackPositions>().rollingback)
        {
            Playeri.GetComponent<RollBackPositions>().movement.SetVelocityZero();
        }


        Paused = false;

        if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0f;
        }

        Time.timeScale = timetime;

        if (Playeri.GetComponent<RollBackPositions>().rollingback == true)
        {
            Playeri.GetComponent<RollBackPositions>().sounds.StretchBackMusicOn();

        }

        yield return new WaitForSeconds(0.8f);
        yield return new WaitForSeconds(0.2f);


        Playeri.GetComponent<RollBackPositions>().HowFastRollBack = 1;
        Time.fixedDeltaTime = 0.025f;
        Playeri.GetComponent<RollBackPositions>().movement.turnspeed = 3.5f;
        Playeri.GetComponent<RollBackPositions>().continuepermission = true;

        AnimaattoriOfCamera.gameObject.SetActive(true);

        // neededPoints 0 tells the camera animator there is no collectible counter.
        if (neededPoints == 0)
        {
            AnimaattoriOfCamera.SetBool("Collectibles", false);

        }
        else
            AnimaattoriOfCamera.SetBool("Collectibles", true);

        if (!Playeri.GetComponent<RollBackPositions>().rollingback)
        {
            if (Playeri.GetComponent<RollBackPositions>().letsrock)
            {
                Playeri.GetComponent<RollBackPositions>().movement.StartTheDamnThing();
            }
        }




        if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = speedmuuttuja;
        }

        StartCoroutine(pointsfadein());

        yield return new WaitForSeconds(0.2f);



        PauseImage.SetActive(false);

        Resources.UnloadUnusedAssets();

    }

    /// <summary>
    /// Toggles the strategy-help preference between 1 and -1 and reloads the current scene so Start
    /// reads the new value; turning it on also stores LASIT as 1. Time.timeScale carries over to
    /// the new scene, so it is reset to 1 first in case this runs while paused.
    /// </summary>
    public void StrategyOn()
    {

        if (PlayerPrefs.GetInt("StrategiaApu") != 1)
        {
            Time.timeScale = 1f;
            timetime = 1f;

            PlayerPrefs.SetInt("StrategiaApu", 1);
            PlayerPrefs.Save();

            PlayerPrefs.SetInt("LASIT", 1);
            PlayerPrefs.Save();

            GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else if (PlayerPrefs.GetInt("StrategiaApu") == 1)
        {
            Time.timeScale = 1f;
            timetime = 1f;

            PlayerPrefs.SetInt("StrategiaApu", -1);
            PlayerPrefs.Save();
            GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);




        }
    }
    public bool GloveHelpTarjous = true;
    public bool StrategyHelpTarjous = true;

    /// <summary>
    /// Spends one glove and restarts the level, or opens the shop. If GloveAmount is above 0, help
    /// is not already on and HelpLevelName differs from this scene, it saves the new count, records
    /// the scene through BoxingGlove.ImprintSceneName, refreshes the glove icon and reloads after 1
    /// second. Example: GloveAmount 3 becomes 2 and HANSKAT is set to 1. If GloveAmount is exactly
    /// 0, it calls OSTA.
    /// </summary>
    public void GloveOn()
    {
        letmebuy = true;
        if (PlayerPrefs.GetInt("GloveAmount") > 0)
        {
            if (GloveHelpOn == false)
            {
                if (PlayerPrefs.GetString("HelpLevelName") != SceneManager.GetActiveScene().name)
                {


                    PlayerPrefs.SetInt("startanimation", 0);
                    PlayerPrefs.Save();

                    Time.timeScale = 1f;
                    timetime = 1f;

                    PlayerPrefs.SetInt("GloveApu", 0);
                    PlayerPrefs.Save();
                    // Needs a BoxingGlove component on the same object as this script.
                    instance.GetComponent<BoxingGlove>().ImprintSceneName();

                    // The new count is written to disk by the Save call below.
                    PlayerPrefs.SetInt("GloveAmount", PlayerPrefs.GetInt("GloveAmount") - 1);


                    PlayerPrefs.SetInt("HANSKAT", 1);
                    PlayerPrefs.Save();


                    GameObject.Find("GloveIcon (1)").GetComponentInChildren<ChangeGloveNumber>().CHANGENOW();
                    GameObject.Find("GloveIcon (1)").GetComponentInChildren<AudioSource>().Play();

                    StartCoroutine(restarttaaOstonJalkeen());
                }

            }



        }
        else if (PlayerPrefs.GetInt("GloveAmount") == 0)
        {

            print("NYT PITÄÄ TARKISTAA HALUATKO OIKEESTI VAIHTAA HANSKAN TÄHÄN KENTTÄÄN!");


            OSTA();

        }

    }

    /// <summary>
    /// Disables Continue and Exit so neither can be pressed during the wait, waits 1 second of
    /// scaled time (GloveOn has already set the scale to 1), then calls escape on the player and
    /// reloads the scene.
    /// </summary>
    IEnumerator restarttaaOstonJalkeen()
    {
        if (GameObject.Find("ContinueButton"))
        {
            GameObject.Find("ContinueButton").GetComponent<Button>().enabled = false;
            GameObject.Find("ExitButton").GetComponent<Button>().enabled = false;

        }

        yield return new WaitForSeconds(1f);
        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name
            );
    }

    /// <summary>
    /// letmebuy is true only after GloveOn and is cleared here, so repeated calls open a single
    /// popup.
    /// </summary>
    public void OSTA()
    {

		if (letmebuy == true)
		{
			if (GameObject.Find("ContinueButton"))
			{
				GameObject.Find("ContinueButton").GetComponent<Button>().enabled = false;
				GameObject.Find("ExitButton").GetComponent<Button>().enabled = false;

			}
			letmebuy = false;
			StartCoroutine(OSTOKSET());
		}
    }




    /// <summary>
    /// Shows the HANSKAOSTO popup under Canvas and waits for it, with the three buttons of any open
    /// APUA(Clone) dialog locked meanwhile. After 0.5 seconds it polls the popup until
    /// ChangeGloveNumber.jatka is true. It then plays godo, unlocks the dialog and saaAmpua, and
    /// re-enables Continue and Exit 0.45 seconds later.
    /// </summary>
    IEnumerator OSTOKSET()
    {
        // Scale 1 lets the WaitForSeconds calls below elapse even when this starts from the pause
        // screen.
        Time.timeScale = 1f;
        timetime = 1f;
		GameObject cancelthis = null;

		{
            var hankapopup = Instantiate(Resources.Load("Prefabs/HANSKAOSTO", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform, false);

			if(GameObject.Find("APUA(Clone)"))
			{
				cancelthis = GameObject.Find("APUA(Clone)");
				cancelthis.GetComponent<Avunkyselija>().b1.gameObject.GetComponent<Button>().enabled = false;
				cancelthis.GetComponent<Avunkyselija>().b2.gameObject.GetComponent<Button>().enabled = false;
				cancelthis.GetComponent<Avunkyselija>().b3.gameObject.GetComponent<Button>().enabled = false;

			}

			hankapopup.gameObject.GetComponent<Animator>().SetTrigger("getu");
            



            yield return new WaitForSeconds(0.5f);



            {
                bool canIContinue = false;

                if (GameObject.FindGameObjectWithTag("HeavyBallero"))
                {
                    if (SceneManager.GetActiveScene().name == "YoungBoss" || SceneManager.GetActiveScene().name == "OldBoss" || SceneManager.GetActiveScene().name == "ChildBoss")
                    {
                        // In boss levels the mover speed is set to 0.1 while the popup is open.
                        GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0.1f;
                    }
                }
                // WaitForSeconds(0) yields for one frame, so the jatka flag is checked once per
                // frame.
                while (canIContinue == false)
                {
                    if (hankapopup.GetComponent<ChangeGloveNumber>().jatka == true)
                    {
                        Debug.Log("ei pitäs olla tääl");
                        canIContinue = true;
                    }
                    //WHILE loop lets the game continue to do whatever it does during gameplay
                    yield return new WaitForSeconds(0f);
                }

            }



            hankapopup.gameObject.GetComponent<Animator>().SetTrigger("godo");



        }

        if(cancelthis != null)
		{
			cancelthis.GetComponent<Avunkyselija>().b1.gameObject.GetComponent<Button>().enabled = true;
			cancelthis.GetComponent<Avunkyselija>().b2.gameObject.GetComponent<Button>().enabled = true;
			cancelthis.GetComponent<Avunkyselija>().b3.gameObject.GetComponent<Button>().enabled = true;

			cancelthis.GetComponent<Avunkyselija>().saaAmpua = true;

        }






        yield return new WaitForSeconds(0.45f);


        if (GameObject.Find("ContinueButton"))
        {
            GameObject.Find("ContinueButton").GetComponent<Button>().enabled = true;
            GameObject.Find("ExitButton").GetComponent<Button>().enabled = true;

        }


        yield return new WaitForSeconds(0.4f);


    }
    /// <summary>
    /// Shows the pause overlay: stops the stretch-back music if a rollback is running, hides the
    /// ready and grab texts, plays the menu sound, hides the collectible counter and activates
    /// PauseImage. All of this runs before the single yield, so it takes effect at once even at
    /// time scale 0.
    /// </summary>
    IEnumerator GoToMenu()
    {
        if (Playeri.GetComponent<RollBackPositions>().rollingback == true)
        {
            Playeri.GetComponent<RollBackPositions>().sounds.StretchBackMusicOff();

        }
        if (ready.activeSelf) { ready.GetComponent<SpriteRenderer>().enabled = false; }
        if (grabit.activeSelf) { grabit.GetComponent<SpriteRenderer>().enabled = false; }

        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
        instance.collectibleindicator.gameObject.SetActive(false);
        PauseImage.SetActive(true);
        yield return new WaitForSeconds(0f);
    }

    public void addPoints()
    {
        points = points + 1;


        collectibleamount.text = points + "/" + neededPoints;
    }

    /// <summary>
    /// Has no lower bound, so points can drop below 0.
    /// </summary>
    public void removePoints()
    {
        points = points - 1;
        collectibleamount.text = points + "/" + neededPoints;

    }

    public int tellPoints()
    {
        return points;
    }






    /// <summary>
    /// Checks an ordered recipe in which points is the step number: pineapple must come at 0,
    /// strawberry_box at 1 and banana at 2. Each fires trigger 1, 2 or 3 on the Finish object's
    /// animator with its sound. Any other fruit or order, or any fruit after the third, runs
    /// SmoothieWaitAndDie. Example: banana first, at points 0, fails.
    /// </summary>
    public void SmoothiePoints(GameObject fruit)
    {

        if (points == 0 && fruit.name == "pineapple")
        {
            GameObject.FindGameObjectWithTag("Finish").GetComponent<Animator>().SetTrigger("1");
            GameObject.FindGameObjectWithTag("Finish").GetComponent<AudioSource>().Play();
            addPoints();
        }
        else if (points == 1 && fruit.name == "strawberry_box")
        {
            GameObject.FindGameObjectWithTag("Finish").GetComponent<Animator>().SetTrigger("2");
            GameObject.FindGameObjectWithTag("Finish").GetComponent<AudioSource>().Play();
            addPoints();
        }
        else if (points == 2 && fruit.name == "banana")
        {
            GameObject.FindGameObjectWithTag("Finish").GetComponent<Animator>().SetTrigger("3");
            GameObject.FindGameObjectWithTag("Finish").GetComponent<AudioSource>().Play();
            addPoints();
        }
        else
        {
            StartCoroutine(SmoothieWaitAndDie());
        }



    }

    /// <summary>
    /// Failure path: sets hitpoints to 1, drops the held object, and sets the bubble flag in
    /// HeavyBallero levels other than ChildBoss and YoungBoss. It stops the player with the Point
    /// animation, and after 0.4 seconds of scaled time it starts the immortality wait and the
    /// losing rollback.
    /// </summary>
    public IEnumerator SmoothieWaitAndDie()
    {
        hitpoints = 1;

        Playeri.GetComponent<RollBackPositions>().grabber.DropObject();
        if (FruitBubbleShow == false)
        {
            if (GameObject.FindGameObjectWithTag("HeavyBallero"))
            {if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "ChildBoss" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "YoungBoss")
				{
					FruitBubbleShow = true;
				}


                

            }
        }
        Playeri.GetComponent<RollBackPositions>().movement.SetVelocityZero();
        Playeri.GetComponent<RollBackPositions>().handcollide.animaattori.SetTrigger("Point");
        yield return new WaitForSeconds(0.4f);
        Playeri.GetComponent<RollBackPositions>().StartImmortalityWait();
        Playeri.GetComponent<RollBackPositions>().handcollide.StartLoseRollBack(true);
    }

    public void MakeGraphics()
    {

        GameObject.Find("ScoreBoard").GetComponent<Image>().sprite = Resources.Load("Sprites/score_window", typeof(Sprite)) as Sprite;

    }


    public void MakePopup1()
    {

    }

    public void MakePopup2()
    {

    }

    public bool DoIShowBubble()
    {
        return FruitBubbleShow;
    }

}
