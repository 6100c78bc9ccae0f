/*
 * Shows the end-of-mode reward screen and credits the reward. Start picks the trophy sprite, title
 * and reward amount from GameMode and, in league mode 3, from LigaResultado, then adds the shown
 * amount to Points. dHome destroys the object tagged for the finished mode, plays the sound and
 * loads Home.
 */
using UnityEngine;

public class GameModeWIns : MonoBehaviour {

	tk2dTextMesh txtRecompensa;
	public SpriteRenderer imgCopa;
	GameObject objoTorneo;
	GameObject objArcade;
	GameObject objLiga;
	public tk2dTextMesh tituloLiga;
	public tk2dTextMesh txtTitulo;
	public tk2dTextMesh txtRewards;
	public tk2dTextMesh txtContinue;

	// Use this for initialization
	void Start () {
		// The reward text is the first child's text mesh; its text is parsed back into the amount
		// credited at the end of Start.
		txtRecompensa = transform.GetChild (0).GetComponent<tk2dTextMesh> ();
		switch (PlayerPrefs.GetInt ("GameMode")) {
		case 1:
			imgCopa.sprite = Resources.Load<Sprite> ("Copas/Arcade");
			txtTitulo.gameObject.SetActive (true);
			txtTitulo.text = (string)Idioma.instance.idioma["titles"] ["arcadeCompleted"] + "!";
			txtRecompensa.text = "5000";
			break;
		case 2:
			imgCopa.sprite = Resources.Load<Sprite> ("Copas/Torneo");
			txtTitulo.gameObject.SetActive (true);
			txtTitulo.text = (string)Idioma.instance.idioma["titles"] ["tournamentCompleted"] + "!";
			txtRecompensa.text = "3000";
			break;
		case 3:
			tituloLiga.gameObject.SetActive (true);
			string pos = string.Empty;
			// The league position picks the label, reward and cup. For example, second place sets
			// 2500 and the Liga2 cup.
			switch(PlayerPrefs.GetInt("LigaResultado")){
			case 1:
				pos = (string)Idioma.instance.idioma["titles"] ["pri"];
				txtRecompensa.text = "5000";
				imgCopa.sprite = Resources.Load<Sprite> ("Copas/Liga1");
				break;
			case 2:
				pos = (string)Idioma.instance.idioma["titles"] ["seg"];
				txtRecompensa.text = "2500";
				imgCopa.sprite = Resources.Load<Sprite> ("Copas/Liga2");
				break;
			case 3:
				pos = (string)Idioma.instance.idioma["titles"] ["ter"];
				txtRecompensa.text = "1000";
				imgCopa.sprite = Resources.Load<Sprite> ("Copas/Liga3");
				break;
			}
			tituloLiga.text = (string)Idioma.instance.idioma["titles"] ["leagueCompleted"] + "! " + pos + " place";
			break;
		}

		// Points are credited each time Start runs, using the text set by the chosen case.
		PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + int.Parse(txtRecompensa.text));
		txtContinue.text = (string)Idioma.instance.idioma["buttons"] ["continue"];
		txtRewards.text = (string)Idioma.instance.idioma["titles"] ["rewards"];
	}

	void playSpund(){
		if(PlayerPrefs.GetInt("SoundEffects") == 1){
			GetComponent<AudioSource>().Play ();
		}
	}

	/// <summary>
	/// Only the object tagged for the current GameMode is destroyed before Home loads.
	/// </summary>
	public void dHome(){
		switch (PlayerPrefs.GetInt("GameMode")){
		case 1:
			objArcade = GameObject.FindGameObjectWithTag ("Arcade");
			if(objArcade){
				DestroyObject(objArcade);
			}
			break;
		case 2:
			objoTorneo = GameObject.FindGameObjectWithTag ("TorneoS");
			if(objoTorneo){
				DestroyObject (objoTorneo);
			}
			break;
		case 3:
			objLiga = GameObject.FindGameObjectWithTag ("LigaRol");
			if(objLiga){
				DestroyObject (objLiga);
			}
			break;
		}

		playSpund();

		SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
	}
}
