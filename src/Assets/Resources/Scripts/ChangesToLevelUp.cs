/*
 * Fills three stat bars from comma-separated PlayerPrefs strings, picks a random store message,
 * and opens the coin store, stats and ranking popups. Each popup is loaded from Resources only
 * when no GameObject with its name is in the scene, and is then renamed to that name so later
 * presses find it. Start must run before Vidas, which buys through the purchase manager found by
 * the "Compras" tag. Several handlers also log analytics events and play a sound.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic; 

public class ChangesToLevelUp : MonoBehaviour {

	public tk2dTextMesh txtStore;

	public tk2dTextMesh txtnombre1;
	public tk2dTextMesh txtnombre2;
	public tk2dTextMesh txtprogreso1;
	public tk2dTextMesh txtprogreso2;

	public tk2dTextMesh txtnombre3;
	public tk2dTextMesh txtprogreso3;

	public GameObject barra1;
	public GameObject barra2;
	public GameObject barra3;
	public GameObject popUp;

	public jLevelSystem levelSystem;

	private int indice;
	private bool started;
	private GestorDeCompras compras;

	public tk2dTextMesh txtLvl1;
	public tk2dTextMesh txtLvl2;
	public tk2dTextMesh txtLvl3;

	void Start () {
		compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent<GestorDeCompras> ();
	}

	void Store () {
		// The integer overload excludes the upper bound, so indice is 0 to 3, one value for each
		// case below.
		indice = Random.Range(0,4);

		switch(indice) {
		case 0:
			txtStore.text = "get a new soccer ball";
			break;
		case 1:
			txtStore.text = "get a new costume";
			break;
		case 2:
			txtStore.text = "get a new power shot";
			break;
		case 3:
			txtStore.text = "get a new pair of boots";
			break;
		}
	}

	void dBoton () {
		
		switch(indice) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		}
		
	}

	void LoadBars() {
		string[] barra;


		// Each "BarN" value holds at least four fields: a stats key, progress text, a fill
		// fraction and a level.
		barra = PlayerPrefs.GetString("Bar1").Split (',');
		txtnombre1.text = (string)Idioma.instance.idioma["stats"][barra[0]];

		txtprogreso1.text = barra [1];

		// The x scale is one minus the stored fraction, so "0.25" gives a scale of 0.75.
		barra1.transform.localScale = new Vector2 (1 - float.Parse (barra [2]), 1);


		barra = PlayerPrefs.GetString("Bar2").Split (',');
		txtnombre2.text = (string)Idioma.instance.idioma["stats"][barra[0]];

		txtprogreso2.text = barra [1];

		barra2.transform.localScale = new Vector2 (1 - float.Parse (barra [2]), 1);


		barra = PlayerPrefs.GetString("Bar3").Split (',');
		txtnombre3.text = (string)Idioma.instance.idioma["stats"][barra[0]];

		txtprogreso3.text = barra [1];

		barra3.transform.localScale = new Vector2 (1 - float.Parse (barra [2]), 1);


		// The fourth field, at index 3, is placed after the localized "lvl" title.
		txtLvl1.text = (string)Idioma.instance.idioma["titles"]["lvl"] + " " + PlayerPrefs.GetString("Bar1").Split (',')[3];
		txtLvl2.text = (string)Idioma.instance.idioma["titles"]["lvl"] + " " + PlayerPrefs.GetString("Bar2").Split (',')[3];
		txtLvl3.text = (string)Idioma.instance.idioma["titles"]["lvl"] + " " + PlayerPrefs.GetString("Bar3").Split (',')[3];

	} 

	public void updateList(){
		LoadBars ();
	}

	void Update () {
		
	}


	public void Monedas () {
		// Returns at once if the coin store is already open.
		if (GameObject.Find ("CoinsStore"))
			return;

		GameObject go;
		go = GameObject.Find ("Coins");

		// The coin store is created only when neither "Coins" nor "PopGameModeWin" exists.
		if (go == null && GameObject.Find("PopGameModeWin") == null) {

			go = (GameObject)Instantiate (Resources.Load ("Prefabs/CoinsStore"));
			go.name = "CoinsStore";
			playSound();

			FlurryManager.logEvent("Entra a tienda de monedas");

		}
		// go may be an existing "Coins" object or the new store, and its screenName becomes "Home"
		// in both cases.
		if (go != null)
			go.GetComponent<LogScreen>().screenName = "Home";
	}


	public void Vidas () {
		// The lives package is bought only below 5 lives; the sound below plays in both branches.
		if (PlayerPrefs.GetInt ("vida") < 5) {

			compras.ComprarPaquete(6);

		} else {

            SoundManager.PlaySFX("error");
		}

		playSound();
	}

	public void Stats () {
		print ("Toco Stats");

		GameObject go;
		go = GameObject.Find ("Stats");

		if (go == null) {

			go = (GameObject)Instantiate (Resources.Load ("Prefabs/Stats"));
			go.name = "Stats";
			go.transform.position = new Vector3(go.transform.position.x,go.transform.position.y, -7f);
			playSound();
			go.GetComponent<LogScreen>().screenName = Application.loadedLevelName;

		}

		// A stored 4 becomes 5, and any other value, 5 included, is reset to 0.
		if (PlayerPrefs.GetInt ("CodigoSecreto") == 4) {
			PlayerPrefs.SetInt ("CodigoSecreto", PlayerPrefs.GetInt ("CodigoSecreto") + 1);
		} else {
			PlayerPrefs.SetInt ("CodigoSecreto", 0);
		}

		print("Codigo Secreto " + PlayerPrefs.GetInt ("CodigoSecreto"));

		FlurryManager.logEvent("Entra a estadisticas");
		
		Analytics.CustomEvent("Entra_a_estadisticas",new Dictionary<string, object> {});
	}

	public void dRank () {

		GameObject go;
		go = GameObject.Find ("Ranks");

		if (go == null) {

			go = (GameObject)Instantiate (Resources.Load ("TablaRank/TablaRank"));
			go.name = "Ranks";
			go.transform.position = new Vector3(go.transform.position.x,go.transform.position.y, -9f);
			playSound();
			go.GetComponent<LogScreen>().screenName = Application.loadedLevelName;

		}

		FlurryManager.logEvent("Observa Rango");
		
		Analytics.CustomEvent("Observa_Rango",new Dictionary<string, object> {});
	}

	void playSound() {
        SoundManager.PlaySFX("playerline");
    }

}
