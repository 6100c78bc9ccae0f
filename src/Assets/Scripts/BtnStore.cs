/*
 * Home store button. Start routes a tk2dUIItem release on a BoxCollider to btnStore. If a popTuto
 * popup exists, Start brings the button forward when tutorial step 10 reports 1 and then removes
 * the popup. btnStore clears tutorial leftovers, instantiates the Store prefab under the name
 * Locker, which BtnBack checks for, and moves the secret counter from 2 to 3 or resets it to 0.
 */
using UnityEngine;

public class BtnStore : MonoBehaviour {
	private tk2dUIItem uiItem;
	private GameObject locker;
	private GameObject objTuto,mano;
	LetraPorLetra tuto;
	Tutorial tutorial;
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<tk2dUIItem>();
		uiItem = GetComponent<tk2dUIItem>();
		uiItem.sendMessageTarget = gameObject;
		uiItem.SendMessageOnUpMethodName = "btnStore";
		gameObject.AddComponent<BoxCollider>();

		objTuto = GameObject.FindGameObjectWithTag ("popTuto");
		if (objTuto) {
			tutorial = objTuto.GetComponent<Tutorial> ();
			// Moves the button to z -1 only when tutorial step 10 reports 1.
			if (tutorial.getPaso (10) == 1) {
				transform.position = new Vector3 (transform.position.x, transform.position.y, -1);
			}
			DestroyObject (objTuto);
		}
	}

	void btnStore(tk2dUIItem boto) {
		objTuto = GameObject.FindGameObjectWithTag ("popTuto");
		if (objTuto) {
			DestroyObject (objTuto);
		}

		locker = (GameObject)Instantiate(Resources.Load("Prefabs/Store"));
		locker.name = "Locker";
		print ("presiona tienda");
		if (PlayerPrefs.GetInt ("CodigoSecreto") == 2) {
			PlayerPrefs.SetInt ("CodigoSecreto",PlayerPrefs.GetInt ("CodigoSecreto") + 1);
		}else{
			PlayerPrefs.SetInt ("CodigoSecreto",0);
		}

		locker.GetComponent<LogScreen> ().screenName = "Home";
		SoundManager.PlaySFX ("playerline", false, 0.0f, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);

		mano = GameObject.FindGameObjectWithTag ("mano");
		if (mano) {
			DestroyObject (mano);
		}

		// Runs only while the Tutorial found in Start still exists, because Unity treats a
		// destroyed object as false.
		if (tutorial) {
			if (tutorial.getPaso (8) == 1) {
				transform.position = new Vector3 (transform.position.x, transform.position.y, -1);
			}
			DestroyObject (objTuto);
		}



		// Pushes the tapped item to local z -1.
		boto.transform.localPosition = new Vector3 (boto.transform.localPosition.x, boto.transform.localPosition.y, -1);
	}

}
