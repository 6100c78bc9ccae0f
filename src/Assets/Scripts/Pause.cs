/*
 * Plays a sound when pause is pressed; on release it spawns at most one pause overlay from
 * Resources and freezes game time through Time.timeScale.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	public SpriteRenderer pause;

	private GameObject objPause;


	void playSpund(){
		SoundManager.PlaySFX("playerline");
	}
	
	public void Dpause(){
		playSpund ();
		if (objPause != null) {
			return;
		}
	}

	public void TpauseUp(){
		if (objPause != null) {
			return;
		}

		if (objPause == null) {
			objPause = (GameObject) Instantiate(Resources.Load("Prefabs/Pause",typeof (GameObject)));
			objPause.name = "Pause";

			Time.timeScale = 0f;
		}
	}
}
