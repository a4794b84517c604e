/*
 * Gives a spawned spark one launch impulse at Start, reading projectileNumber from the
 * "TrapMachine" object's ProjectileSpawner.
 */
using UnityEngine;

public class SparkLauncher : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ProjectileSpawner proj = GameObject.Find ("TrapMachine").GetComponent<ProjectileSpawner> ();
		// 3 pushes up and to the left, 2 up and to the right; 1 or any other value adds no force.
		if (proj.projectileNumber == 3) {
			GetComponent<Rigidbody2D> ().AddForce (transform.up * 1500);
			GetComponent<Rigidbody2D> ().AddForce (transform.right *  -1800);
		} else if (proj.projectileNumber == 2) {
			GetComponent<Rigidbody2D> ().AddForce (transform.up * 1500);
			GetComponent<Rigidbody2D> ().AddForce (transform.right * 1800);
		} else if (proj.projectileNumber == 1) {
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
