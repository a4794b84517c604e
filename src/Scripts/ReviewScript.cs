/*
 * UI handlers that open a store page, play a "godo" animation, and enable the continue button only
 * while the text is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReviewScript : MonoBehaviour {

	public Button contbut;

	public Text teksti;

	public void review() {
		Application.OpenURL ("market://details?id=YOUR_APP_ID");
	}

	public void GoDown(){
		gameObject.GetComponent<Animator> ().SetTrigger ("godo");

		// Outside the Ranking scene, only the object named Poppaa2 also forwards GoDown to
		// Screenshotti.
		if (SceneManager.GetActiveScene ().name != "Ranking" && gameObject.name == "Poppaa2") {
			GameObject.Find ("Screenshotti").GetComponent<DoScreenshotnings>().GoDown ();
		}
	}
		
	public void Nimimerkinvaihto(){
	}
	public void NAPPIPAALLE(){
		if (teksti.text.Length > 0) {
			contbut.interactable =true ;
		} else {
			contbut.interactable =false ;
		}
	}

}
