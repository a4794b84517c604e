/*
 * Counts down each frame and, once timeLeft goes below zero, spawns the projectile at (x, y, z)
 * and resets the timer to spawnspeed.
 */
using UnityEngine;

public class ProjectileSpawner : MonoBehaviour {
	public Transform projectile;

	public float x;
	public float y;
	public float z;

	public float timeLeft = 1.0f;
	public float spawnspeed = 1.0f;

	public float projectileNumber = 1f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime;
		if (timeLeft < 0) {

			GameObject go = Instantiate (projectile, new Vector3(x,y,z), Quaternion.identity).gameObject;

			timeLeft = spawnspeed;

			projectileNumber = projectileNumber + 1;

			// Pushable spawns get an upward force between 1000 and 3499, since the integer Range
			// excludes its maximum, and are destroyed after 15 seconds.
			if (go.tag == "Pushable") {
				int randomForce = Random.Range (1000, 3500);

				go.GetComponent<Rigidbody2D> ().AddForce (transform.up * randomForce);
				Destroy (go, 15f);
			}
		}

		// Wraps the counter from 4 back to 1.
		if (projectileNumber > 3) {
			projectileNumber = 1;
		}

	}
}
