/*
 * Entering this trigger calls the player's escape, destroys the music object and loads
 * AnimalDisco; while the AnimalDisco scene is active, any key loads Levels7-12.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToDisco : MonoBehaviour
{
    private void OnTriggerEnter2D() {
        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape(); 
        Destroy(GameObject.Find("MusicScript"));
        SceneManager.LoadScene("AnimalDisco");
    }
    private void Update() {
        if (Input.anyKey) {
            if (SceneManager.GetActiveScene().name == "AnimalDisco") {
                SceneManager.LoadScene("Levels7-12");
            }
        }
    }
}
