using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class SpawnPlayer : MonoBehaviour {

	public GameObject spawnedPlayer;
	public int HandColor1to4 = 1;
	public int whatcontrolstouse1to4 = 1;
	public int age1babyJNE;
	public Sprite[] apparels = new Sprite[6];
	public Material[] materials = new Material[6];
	public int apparelNumber;
	public float playerScale = 1f;
	public float playerSpeed = 4.5f;
	public float playerTurnSpeed = 4.5f;
	public float sleevesize;

	GameObject pino;
	GameObject ters;

	void Start () {
		spawnedPlayer.GetComponent<RollBackPositions>().wristband = apparels[apparelNumber];
		spawnedPlayer.GetComponent<RollBackPositions> ().sleeve = materials [apparelNumber];
		if (sleevesize != 0) {
			spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.widthStart = sleevesize;
		}
		GetComponent<SpriteRenderer> ().enabled = false;


		spawnedPlayer.GetComponent<RollBackPositions> ().sounds.age1baby2kid3adult4oldie = age1babyJNE;
		if (!PointsScript.instance.GloveHelpOn) {
			if (SceneManager.GetActiveScene ().name == "ChildBoss" || SceneManager.GetActiveScene ().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss") {
				spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = false;
			} else {
				spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = true;
			}
			ters = Instantiate (spawnedPlayer, transform.position, transform.rotation);
		}

		if(PointsScript.instance.GloveHelpOn){
			//tästä se pivotti-hanska lähtee
			if (spawnedPlayer.name.Contains ("PivotSenior")) { 
				pino = Resources.Load("Prefabs/PivotGloveSenior", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotMidAge")) {
				pino = Resources.Load("Prefabs/PivotGloveMidAge", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotAdult")) {
				pino = Resources.Load("Prefabs/PivotGloveAdult", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotYoungJAHTAUS")) { 
				pino = Resources.Load("Prefabs/PivotGloveYoungJAHTAUS", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotTeen")) { 
				pino = Resources.Load("Prefabs/PivotGloveTeen", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotChildJAHTAUS")) {
				pino = Resources.Load("Prefabs/PivotGloveChildJAHTAUS", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotChild")) { 
				pino = Resources.Load("Prefabs/PivotGloveChild", typeof(GameObject)) as GameObject; 
			} else if (spawnedPlayer.name.Contains ("PivotBaby")) { 
				pino = Resources.Load("Prefabs/PivotGloveBaby", typeof(GameObject)) as GameObject; 
			}

			if (SceneManager.GetActiveScene ().name == "ChildBoss" || SceneManager.GetActiveScene ().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss") {
				pino.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = false;
			} else {
				pino.GetComponent<RollBackPositions> ().trailrender.colliderEnabled = true;
			}

			pino.GetComponent<RollBackPositions> ().sleeve = materials [apparelNumber];
			if (sleevesize == 0) {
				pino.GetComponent<RollBackPositions> ().trailrender.widthStart = spawnedPlayer.GetComponent<RollBackPositions> ().trailrender.widthStart;
			} else if(sleevesize != 0){
				pino.GetComponent<RollBackPositions> ().trailrender.widthStart = sleevesize;
			}
			pino.GetComponent<RollBackPositions> ().sounds.age1baby2kid3adult4oldie = age1babyJNE;
			ters = Instantiate (pino, transform.position, transform.rotation);
			PointsScript.instance.GetComponent<BoxingGlove>().SetGloveOn(ters.GetComponent<HandCollide>());
		}


			StartCoroutine (moveupanddown (ters));
	}

	IEnumerator moveupanddown (GameObject ter){
		int i = 10;
		if (PlayerPrefs.GetInt ("startanimation") == 1) {
			yield return new WaitForSeconds(1f);
		}
		while (i > 0) {
			yield return new WaitForSeconds(0.001f);
			ter.transform.Translate (Vector3.up * 0.1f);
			i = i - 1;
		}
	}

	public void StartSpawn(){
		StartCoroutine(movedownandstart());
	}

	IEnumerator movedownandstart(){
		GetComponent<SpriteRenderer> ().enabled = false;

		int i = 20;
		while (i > 0) {
			yield return new WaitForSeconds(0.01f);
			ters.transform.Translate (Vector3.up * -0.05f);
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
