using UnityEngine;

public class Sonidos : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Checked every frame so a change to SoundMusic applies without reloading the scene.
		if(GetComponent<AudioSource>() != null){
			if(PlayerPrefs.GetInt("SoundMusic") == 1){
				GetComponent<AudioSource>().volume = 100;
			}else{
				GetComponent<AudioSource>().volume = 0;
			}
		}
	}
}
