/*
 * Keeps one persistent music player across scene loads. Awake compares a newcomer with the
 * existing instance: with a different clip the newcomer takes over and the old one is destroyed,
 * and with the same clip the old one keeps playing or gets its volume back while the newcomer
 * destroys itself. The scene's "Ambient" object is then moved under the surviving player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundScript : MonoBehaviour {
	private float DefaultVolume;
	public AudioSource gamemusic;
	public GameObject[] startsounds;
	public GameObject[] endsounds;
	private float volumetaltio;
	public bool Musicon = true;
	public static SoundScript instance = null;
	public GameObject ambienttaltio;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			if(instance.gamemusic.clip != gamemusic.clip){
				instance.MusicOff ();
				MusicOn ();
				Destroy(instance.gameObject);
				GameObject[] possibleambient = GameObject.FindGameObjectsWithTag("Ambient");
				if(possibleambient.Length == 1){
					ambienttaltio = possibleambient[0];
					ambienttaltio.transform.SetParent(transform);
				}
				instance = this;
				DontDestroyOnLoad(gameObject);
			}else{
				if(!instance.gamemusic.isPlaying){
					MusicOn ();
				}else{
					instance.MusicFadeBack();
				}
				GameObject[] possibleambient = GameObject.FindGameObjectsWithTag("Ambient");
				if(possibleambient.Length == 1){
					ambienttaltio = possibleambient[0];
					ambienttaltio.transform.SetParent(instance.transform);
				}
				// With several ambient objects, each one differing from the current choice
				// replaces it, so the last differing one wins: old A with [A, B, C] ends on C,
				// then A and B are destroyed.
				if(possibleambient.Length > 1){
					for (int i = 0; i < possibleambient.Length; i++) {
						if(possibleambient[i] != instance.ambienttaltio){
							print (possibleambient[i]);
							instance.ambienttaltio = possibleambient[i];
							instance.ambienttaltio.transform.SetParent(instance.transform);
						}
					}
					for (int i = 0; i < possibleambient.Length; i++) {
						if(possibleambient[i] != instance.ambienttaltio){
							Destroy(possibleambient[i].gameObject);
						}
					}
				}
				Destroy(gameObject);
			}
		}else{
			if(GameObject.FindGameObjectWithTag("Ambient")){
				ambienttaltio = GameObject.FindGameObjectWithTag("Ambient");
			}
			instance = this;
		}
		DefaultVolume = gamemusic.volume;
		DontDestroyOnLoad(gameObject);

	}


	public void MusicOn(){
		if(Musicon){
			gamemusic.Play();
		}
	}
	public void MusicOff(){
		gamemusic.Stop();
	}
	public void MusicFade(){
		// Quarters the current volume, so repeated calls compound (0.8, 0.2, 0.05); MusicFadeBack
		// restores the volume read in Awake.
		gamemusic.volume = gamemusic.volume/4;
	}
	public void MusicFadeBack(){
		gamemusic.volume = DefaultVolume;
	}
	public void MusicZeroVolume(){
		gamemusic.volume = 0f;
	}

}
