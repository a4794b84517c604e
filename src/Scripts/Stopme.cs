/*
 * Stops a "Ballero" ball that hits "Scenery", plays its end animation and respawns a copy at the
 * origin; hits on other objects just play the ball's sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Stopme: MonoBehaviour {
	GameObject bpallo;
	
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision other){
		if (gameObject.tag == "Scenery" && other.gameObject.tag == "Ballero") {
			other.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			other.gameObject.GetComponent<Animator> ().SetTrigger ("Kekkuulio");
			StartCoroutine (NEWSPAWN(other.gameObject));
			Destroy (other.gameObject, 2.5f);
		} else if (other.gameObject.tag == "Ballero") {
			other.gameObject.GetComponent<AudioSource> ().Play ();
		}

	}

	IEnumerator NEWSPAWN(GameObject ball){
		// bpallo acts as a busy flag: it is non-null during the 2-second wait, so a second hit
		// meanwhile spawns nothing. The copy is made at 2 s, before the original is destroyed at
		// 2.5 s.
		if (bpallo == null) { 
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().sounds.PlayFanfareSound(); 
			bpallo = gameObject;
			yield return new WaitForSeconds (2f);
			bpallo = Instantiate (ball, new Vector3 (0, 0, -2), Quaternion.identity);
			bpallo.transform.localScale = new Vector3 (1f, 1f, 1f);
			bpallo = null;

		}else{
			yield return new WaitForSeconds (0f);
		}
	}
}
