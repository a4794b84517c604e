/*
 * Switches an object between its inactive and active tags as the PointsScript score reaches or
 * drops below the needed points, toggling its glow and the Outline on OpenSomethingScript's vipu
 * along with it.
 */
using UnityEngine;

public class TagChange : MonoBehaviour {//this script also enables the shine for goal

	public GameObject glow;
	public bool changed;
	// Use this for initialization
	void Awake () {
	
	}

	
	// Update is called once per frame
	void FixedUpdate () {
		// Only exact equality activates, and never in ChildBoss or YoungBoss; with 5 needed, a
		// score of 5 activates, 4 reverts, and 6 does neither.
		if(PointsScript.instance.neededPoints == PointsScript.instance.tellPoints()){
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "ChildBoss"){
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "YoungBoss")
                {
                    FinalChange();
                }
			}
		}

		if (gameObject.tag == "Pullo" || gameObject.tag == "CollusionObject") {
			if(PointsScript.instance.neededPoints > PointsScript.instance.tellPoints()) {
				ChangeBack();

			}
		}
	}

	public void FinalChange(){
		// Rechecks the score, so a direct call below the needed points changes nothing.
		if(PointsScript.instance.tellPoints() >= PointsScript.instance.neededPoints){
			changed = true;
			if(gameObject.tag == "NotYetPullo"){
				gameObject.tag = "Pullo";
					if(glow){
						glow.SetActive (true);
					}
			}

			if(gameObject.tag == "NotYetKahva"){
				gameObject.tag = "CollusionObject";
				if(glow){
					glow.SetActive (true);
				}
			}

			if (GetComponent<OpenSomethingScript>() && GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>()) {
				GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>().enabled = true;

			}

		}


	}
	/// <summary>
	/// Only the active tags are reverted; the glow and outline are turned off whatever the tag.
	/// </summary>
	public void ChangeBack(){
		if(gameObject.tag == "Pullo"){
			 gameObject.tag = "NotYetPullo";
		}
		if(gameObject.tag == "CollusionObject"){
			gameObject.tag = "NotYetKahva";
		}
		if(glow){
			glow.SetActive (false);
		}
		if (GetComponent<OpenSomethingScript>() && GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>()) {
			GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>().enabled = false;
				
		}
	}

	void OnTriggerEnter2D(Collider2D kolo){
		// Starts PointsScript's SmoothieWaitAndDie on this component, unless an object named
		// "Karkupaikka" exists.
		if (kolo.gameObject.tag == "KillsEverything" && !GameObject.Find ("Karkupaikka")) {
			StartCoroutine (PointsScript.instance.SmoothieWaitAndDie());
		}
	}
}
