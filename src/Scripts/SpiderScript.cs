/*
 * Turns a linked object toward the player while the player stays in this trigger and knocks it
 * upward on explosions; an object named "RatRunneri" instead plays a scare on entry.
 */
using UnityEngine;

public class SpiderScript : MonoBehaviour {
	public GameObject spida;
	public GameObject playeri;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(playeri == null){
			playeri = GameObject.FindGameObjectWithTag("Player");
		}
	}

	void OnTriggerStay2D(Collider2D playa){
		if (gameObject.name != "RatRunneri") {
			if (playa.gameObject.tag == "Player") {
				Quaternion rotationi = Quaternion.LookRotation(playeri.transform.position - spida.transform.position, spida.transform.TransformDirection(Vector3.up));
				// Only the z and w parts of the look rotation are kept, leaving a turn about the z
				// axis for the 2D view.
				spida.transform.rotation = new Quaternion(0, 0, rotationi.z, rotationi.w);
			}

			if (playa.gameObject.tag == "Explosion") {
				spida.GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 1500);
			}
		}

	}

	void OnTriggerEnter2D(Collider2D playa){
		if (gameObject.name == "RatRunneri") {
			if (spida) {
				spida.GetComponent<Animator> ().SetTrigger ("ScaryHuman");
				if (spida.GetComponent<AudioSource> ()) {
					spida.GetComponent<AudioSource> ().PlayDelayed (1f);
					Destroy (spida.gameObject, 3f);
				}
				// Any collider entering triggers this; destroying this object makes the scare fire
				// once.
				Destroy (gameObject);
			}
		}
	}
}
