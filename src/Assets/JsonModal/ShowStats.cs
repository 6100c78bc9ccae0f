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
		var ball = GameObject.Find ("Stats");
		if (ball == null) {
			ball = Instantiate (Resources.Load ("Prefabs/Stats")) as GameObject;
			ball.name = "Stats";	
			ball.transform.position = new Vector3(ball.transform.position.x,ball.transform.position.y,-7);
			ball.GetComponent<LogScreen>().screenName = Application.loadedLevelName;
		}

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
