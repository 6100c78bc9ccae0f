/*
 * Makes its object a back button. Start adds a tk2dUIItem and a BoxCollider and routes press to
 * dBtnBack and release to uBtnBack. Press plays a sound, shrinks the button and steps a
 * CodigoSecreto counter, which BtnStore also advances, according to which screen is open. Release
 * logs the event, restores the scale, resumes time or reloads the home hexes as the scene needs,
 * and destroys the button's parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class BtnBack : MonoBehaviour {
	private tk2dUIItem uiItem;
	private GameObject objTuto;
	private GameObject alerta;
	private Tutorial tuto;
	private void playSound(){
		SoundManager.PlaySFX ("back", false, 0.0f, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
	}
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<tk2dUIItem>();
		uiItem = GetComponent<tk2dUIItem>();
		uiItem.sendMessageTarget = gameObject;
		uiItem.SendMessageOnUpMethodName = "uBtnBack";
		uiItem.SendMessageOnDownMethodName = "dBtnBack";
		gameObject.AddComponent<BoxCollider>();
		objTuto = GameObject.FindGameObjectWithTag ("Tutorial");
		if(objTuto) {
			tuto = objTuto.GetComponent<Tutorial> ();
		}


	}
	

	void dBtnBack(){
		playSound ();
		// Shrinks x and y by 0.1; uBtnBack adds the same amount back.
		gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x -.1f, gameObject.transform.localScale.y -.1f, gameObject.transform.localScale.z);
		// The counter advances only when it already holds the value expected for the open screen:
		// 3 in Locker, 5 in Stats, 7 in CharactersStore. Any other value resets it to 0, and with
		// none of these screens open it is left alone. For example, 3 with Locker open becomes 4.
		if (GameObject.Find ("Locker") != null) {
			if (PlayerPrefs.GetInt ("CodigoSecreto") == 3) {
				PlayerPrefs.SetInt ("CodigoSecreto",PlayerPrefs.GetInt ("CodigoSecreto") + 1);
			}else{
				PlayerPrefs.SetInt ("CodigoSecreto",0);
			}
		} else if (GameObject.Find ("Stats") != null) {
			if (PlayerPrefs.GetInt ("CodigoSecreto") == 5) {
				PlayerPrefs.SetInt ("CodigoSecreto",PlayerPrefs.GetInt ("CodigoSecreto") + 1);
			}else{
				PlayerPrefs.SetInt ("CodigoSecreto",0);
			}
		}else if (GameObject.Find ("CharactersStore") != null){
			if (PlayerPrefs.GetInt ("CodigoSecreto") == 7) {
				PlayerPrefs.SetInt ("CodigoSecreto",PlayerPrefs.GetInt ("CodigoSecreto") + 1);
			}else{
				PlayerPrefs.SetInt ("CodigoSecreto",0);
			}
		}
		print ("Codigo Secreto " + PlayerPrefs.GetInt ("CodigoSecreto"));
	}
	void uBtnBack(){
		FlurryManager.logEvent("Regresa");
		Analytics.CustomEvent("Regresa", new Dictionary<string, object>{});

		gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x +.1f, gameObject.transform.localScale.y +.1f, gameObject.transform.localScale.z);

		// Closing a Store object in the Game scene sets the time scale back to 1.
		if (Application.loadedLevelName == "Game" && gameObject.transform.parent.name == "Store") {
			Time.timeScale = 1;
		}
		if (this.transform.parent.tag == "Store" && Application.loadedLevelName == "Home") {
			// On Home, each object named 1 through Limite is asked to reload its Hex. A missing
			// object or component throws, and the catch destroys the parent right away.
			for (int i = 1; i <= PlayerPrefs.GetInt ("Limite"); i++) {
				GameObject vHex = GameObject.Find (""+ i);
				try{
					vHex.GetComponent<Hex> ().ReloadHex ();
				}
				catch{
					Debug.Log("Horrible things happened!");
					DestroyObject(this.gameObject.transform.parent.gameObject);
				}
			}
		}
		// Closes the screen that holds this button.
		DestroyObject(this.gameObject.transform.parent.gameObject);
	}



}
