/*
 * Handles a stats button: pressing it plays a sound, and releasing it opens the Stats screen,
 * updates a counter and logs analytics events.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ShowStats : MonoBehaviour {
	void dEstadistico(){
		SoundManager.PlaySFX("playerline"); 
	}

	void uEstadistico()
	{
		print("Toco Stats");
		var stats = GameObject.Find ("Stats");
		if (stats == null) {
			// The Stats object is created only if Find misses it, and it is named "Stats" so that
			// the next release reuses it.
			stats = Instantiate (Resources.Load ("Prefabs/Stats")) as GameObject;
			stats.name = "Stats";	
			stats.transform.position = new Vector3(stats.transform.position.x,stats.transform.position.y,-7);
			stats.GetComponent<LogScreen>().screenName = Application.loadedLevelName;
		}

		// The counter climbs only when it already holds 4. Any other value resets it to 0, so a
		// stored 4 becomes 5 on one tap and 0 on the next.
		if (PlayerPrefs.GetInt ("CodigoSecreto") == 4) {
			PlayerPrefs.SetInt ("CodigoSecreto", PlayerPrefs.GetInt ("CodigoSecreto") + 1);
		} else {
			PlayerPrefs.SetInt("CodigoSecreto",0);
		}

		print("Codigo Secreto " + PlayerPrefs.GetInt ("CodigoSecreto") );


		FlurryManager.logEvent("Entra a estadisticas");
		Analytics.CustomEvent("Entra_a_estadisticas",new Dictionary<string,object>());
	}

}
