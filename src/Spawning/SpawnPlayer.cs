/*
 * Spawns the player's hand at this marker. Start configures either the assigned player prefab or,
 * with glove help on, a glove prefab loaded by name, then instantiates it and lifts it up.
 * StartSpawn later lowers the hand by the same distance and removes the marker, so it relies on
 * Start having set the hand first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class SpawnPlayer : MonoBehaviour {

	public GameObject spawnedPlayer;
	public int HandColor1to4 = 1;
	public int whatcontrolstouse1to4 = 1;
	public int age1babyJNE;
	/// <summary>
	/// apparelNumber indexes both arrays, so it must be 0 to 5 for their six slots.
	/// </summary>
	public Sprite[] apparels = new Sprite[6];
	public Material[] materials = new Material[6];
	public int apparelNumber;
	public float playerScale = 1f;
	public float playerSpeed = 4.5f;
	public float playerTurnSpeed = 4.5f;
	/// <summary>
	/// Zero keeps the prefab's trail width; any other value overrides it.
	/// </summary>
	public float sleevesize;

	GameObject glovePrefab;
	GameObject hand;

	void Start () {
		// Settings are written onto the template before Instantiate, so the spawned copy carries
		// them.
		spawnedPlayer.GetComponent<RollBackPositions>().wristband = apparels[apparelNumber];
		spawnedPlayer.GetComponent<RollBackPositions> ().sleeve = materials [apparelNumber];
		if (sleevesize != 0) {
			spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.widthStart = sleevesize;
		}
		// Hides the marker's own sprite once spawning begins.
		GetComponent<SpriteRenderer> ().enabled = false;


		spawnedPlayer.GetComponent<RollBackPositions> ().sounds.age1baby2kid3adult4oldie = age1babyJNE;
		if (!PointsScript.instance.GloveHelpOn) {
			// Boss scenes disable the trail collider; all other scenes enable it.
			if (SceneManager.GetActiveScene ().name == "ChildBoss" || SceneManager.GetActiveScene ().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss") {
				spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = false;
			} else {
				spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = true;
			}
			hand = Instantiate (spawnedPlayer, transform.position, transform.rotation);
		}

		if(PointsScript.instance.GloveHelpOn){
			//tästä se pivotti-hanska lähtee
			if (spawnedPlayer.name.Contains ("PivotSenior")) { 
				glovePrefab = Resources.Load("Prefabs/PivotGloveSenior", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotMidAge")) {
				glovePrefab = Resources.Load("Prefabs/PivotGloveMidAge", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotAdult")) {
				glovePrefab = Resources.Load("Prefabs/PivotGloveAdult", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotYoungJAHTAUS")) { 
				glovePrefab = Resources.Load("Prefabs/PivotGloveYoungJAHTAUS", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotTeen")) { 
				glovePrefab = Resources.Load("Prefabs/PivotGloveTeen", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotChildJAHTAUS")) {
				glovePrefab = Resources.Load("Prefabs/PivotGloveChildJAHTAUS", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotChild")) { 
				glovePrefab = Resources.Load("Prefabs/PivotGloveChild", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotBaby")) { 
				glovePrefab = Resources.Load("Prefabs/PivotGloveBaby", typeof(GameObject)) as GameObject; 
			}

			if (SceneManager.GetActiveScene ().name == "ChildBoss" || SceneManager.GetActiveScene ().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss") {
				glovePrefab.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = false;
			} else {
				glovePrefab.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = true;
			}

			glovePrefab.GetComponent<RollBackPositions> ().sleeve = materials [apparelNumber];
			if (sleevesize == 0) {
				glovePrefab.GetComponent<RollBackPositions> ().trailrender.widthStart = spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.widthStart;
			} else if(sleevesize != 0){
				glovePrefab.GetComponent<RollBackPositions> ().trailrender.widthStart = sleevesize;
			}
			glovePrefab.GetComponent<RollBackPositions> ().sounds.age1baby2kid3adult4oldie = age1babyJNE;
			hand = Instantiate (glovePrefab, transform.position, transform.rotation);
			// Registers the new glove with the BoxingGlove on the PointsScript object.
			PointsScript.instance.GetComponent<BoxingGlove>().SetGloveOn(hand.GetComponent<HandCollide>());
		}


			StartCoroutine (moveupanddown (hand));
	}

	IEnumerator moveupanddown (GameObject hand){
		// Ten steps of 0.1 lift the hand one unit; each tiny wait still yields, so the rise
		// spreads over frames, and a startanimation pref of 1 delays it by a second.
		int i = 10;
		if (PlayerPrefs.GetInt ("startanimation") == 1) {
			yield return new WaitForSeconds(1f);
		}
		while (i > 0) {
			yield return new WaitForSeconds(0.001f);
			hand.transform.Translate (Vector3.up * 0.1f);
			i = i - 1;
		}
	}

	public void StartSpawn(){
		StartCoroutine(movedownandstart());
	}

	IEnumerator movedownandstart(){
		GetComponent<SpriteRenderer> ().enabled = false;

		// Twenty steps of -0.05 lower the hand one unit, undoing the rise, then the marker
		// destroys itself while the hand stays.
		int i = 20;
		while (i > 0) {
			yield return new WaitForSeconds(0.01f);
			hand.transform.Translate (Vector3.up * -0.05f);
			i = i - 1;
		}
		Destroy (gameObject);


	}



	void ChangeApparel () {
		spawnedPlayer.GetComponent<RollBackPositions>().wristband = apparels[apparelNumber];
		spawnedPlayer.GetComponent<RollBackPositions>().sleeve = materials[apparelNumber];
		spawnedPlayer.transform.localScale = new Vector3 (playerScale, playerScale, playerScale);
		spawnedPlayer.GetComponent<MovementScript>().speed = playerSpeed;
		spawnedPlayer.GetComponent<MovementScript>().turnspeed = playerTurnSpeed;
	}
}
