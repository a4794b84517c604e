/*
 * When a trigger collider is entered, a coroutine fades the sprite's alpha to zero over
 * fadeOutTime and then destroys this object. An object with an Animator that hits an unlisted tag
 * plays its destroy animation and sound, stops, and fades from full opacity. Any other hit
 * disables the polygon collider and fades from 0.1 in 0.25 seconds.
 */
using UnityEngine;
using System.Collections;

public class Projectile : MonoBehaviour {

	public SpriteRenderer sprite;
	public Color spriteColor = Color.white;
	public float fadeOutTime = 0.5f;

	void OnTriggerEnter2D (Collider2D coll) {
		StartCoroutine(destroyProjectile (coll));
	}
	IEnumerator destroyProjectile(Collider2D coll) {

		float fade = 0f;

		if (this.gameObject.GetComponent<Animator>() && coll.gameObject.tag != "TickingBomb" && coll.gameObject.tag != "Tool" && coll.gameObject.tag != "CollusionObject" && coll.gameObject.tag != "Player" && coll.gameObject.tag != "HurtsArm" && coll.gameObject.tag != "ObjectHand") {

			fade = 1f;

			this.gameObject.GetComponent<Animator> ().SetTrigger ("Destroy");
			this.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			this.gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			this.gameObject.GetComponent<AudioSource> ().Play ();

		} else {
			fade = 0.1f;
			fadeOutTime = 0.25f;
			this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
		}

		float startTime = Time.time;
		float startFade = fade;

		spriteColor.a = fade;
		sprite.color = spriteColor;

		while (fade > 0) {

			// Example: with startFade 1 and fadeOutTime 0.5, after 0.25 seconds alpha is 0.5; Lerp
			// clamps at zero, which ends the loop.
			fade = Mathf.Lerp(startFade, 0, (Time.time-startTime)/fadeOutTime);

			spriteColor.a = fade;
			sprite.color = spriteColor;

			yield return null;

		}

		Destroy (this.gameObject);
	}
}
