/*
 * Splash scene that, on every launch, plays a sound, seeds or refreshes saved preferences and then
 * moves on to the next scene after a fixed delay. Start writes defaults only where a key is
 * missing, but overwrites some values each time, such as limits, totals, version and GameMode.
 * After 4.4 seconds PonerMonos swaps the cover for the second image. After 8 seconds Android
 * builds check for the expansion file before loading, while other platforms go straight to
 * cargarEscena. When the expansion file has to be fetched, loadLevel polls for it and sets ready,
 * which Update turns into a load of scene 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Splash : MonoBehaviour {
	public AudioSource sonidoBling;
	int count = 0;
	private string nextScene = "Home";
	public GameObject portada;
	public GameObject monos;

	string expPath;
	bool alreadyLogged = false;
	bool downloadStarted = false;
	bool ready = false;
	bool startGui = false;

	public Texture2D background;
	public GUISkin mySkin;

	public GameObject push;
	public _2dxFX_Fire fire;
	public _2dxFX_Fire _2dxFX_Shiny_Reflect;
	public _2dxFX_Fire shiny;

	public Animator anim;

	void Awake () {

	}

	void Start () {
		// An empty Boca array is taken as a first run of the avatar settings, so every face part
		// starts at {0,0}, every color at white and the color settings at fixed values.
		if (PlayerPrefsX.GetIntArray ("Boca").Length <= 0) {
			PlayerPrefsX.SetIntArray ("Boca", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Cara", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Nariz", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Cejas", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Ojos", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Barba", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Cabello", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Sombrero", new int[]{ 0, 0 });
			PlayerPrefsX.SetIntArray ("Aretes", new int[]{ 0, 0 });
			PlayerPrefsX.SetColor ("ColorPiel", new Color (1, 1, 1, 1));
			PlayerPrefsX.SetColor ("ColorOjos", new Color (1, 1, 1, 1));
			PlayerPrefsX.SetColor ("ColorCabello", new Color (1, 1, 1, 1));
			PlayerPrefsX.SetVector3 ("ConfigColorPiel", new Vector3 (0.35f, 0.75f, 0.9f));
			PlayerPrefsX.SetVector3 ("ConfigColorOjos", new Vector3 (0.0f, 1, 0.33f));
			PlayerPrefsX.SetVector3 ("ConfigColorCabello", new Vector3 (0.0f, 1, 0.0f));
			print ("Ninguna Existe");
		}

		// These values are written on every launch and replace whatever was stored before.
		PlayerPrefs.SetInt ("Limite",70);
        //Vesion App
		PlayerPrefs.SetFloat ("version",2.26f);

		PlayerPrefs.SetInt ("vida",5000);


		//Checar si es la primera vez que se ejecuta
		if(!PlayerPrefs.HasKey("Points")){
			PlayerPrefs.SetInt("Points",800);
		}
		//Tutoriales Activo
		if(!PlayerPrefs.HasKey("FirstTime")){
			PlayerPrefs.SetInt("FirstTime",2);
		}
		// A missing TutorialFase sets it to 8 and forces FirstTime back to 2, even if FirstTime
		// already existed.
		if (!PlayerPrefs.HasKey ("TutorialFase")) {
			PlayerPrefs.SetInt ("TutorialFase", 8);
			PlayerPrefs.SetInt ("FirstTime", 2);
		}
		SonidoBling();
       

		anim.enabled = true;
		// Both calls fire 8 seconds after Start; only Android goes through the expansion-file
		// check in MenuPrincipal.
		if(Application.platform == RuntimePlatform.Android){
			Invoke("MenuPrincipal",8);
		}else{
			Invoke("cargarEscena",8);
		}
       


        	PlayerPrefs.SetInt ("BootsTotales",8);
		PlayerPrefs.SetInt("CostumesTotales",16);
		PlayerPrefs.SetInt("PowersTotales",14);
		PlayerPrefs.SetInt("BallsTotales",17);
		PlayerPrefs.SetInt("TotalJugadores",117);

		if (!PlayerPrefs.HasKey ("ShowTutorial")) {
			PlayerPrefs.SetInt ("ShowTutorial", 1);
		}

		if (!PlayerPrefs.HasKey ("RecordSurvival")) {
			PlayerPrefs.SetInt ("RecordSurvival", 0);
		}

		if (!PlayerPrefs.HasKey ("KickOfAnterior")) {
			PlayerPrefs.SetInt ("KickOfAnterior", 0);
		}

		if (!PlayerPrefs.HasKey ("ConquistaActualV1")) {
			PlayerPrefs.SetInt ("ConquistaActualV1", 0);
			PlayerPrefs.SetInt ("ConquistaSiguienteV1", 0);
		}

		//Cargar Idioma
		PlayerPrefs.SetInt("UltimoIdioma",3);
		if(!PlayerPrefs.HasKey("Idioma")){
			// The language code is chosen once from the system language: Spanish gives 2, French
			// gives 3 and anything else gives 1. A stored Idioma is never replaced here.
			switch(Application.systemLanguage.ToString()){
			case "Spanish":
				PlayerPrefs.SetInt("Idioma",2);
				break;
			case "French":
				PlayerPrefs.SetInt("Idioma",3);
				break;
			default:
				PlayerPrefs.SetInt("Idioma",1);
				break;
			}
		}

		if(!PlayerPrefs.HasKey("Master")){
			PlayerPrefs.SetInt("Master",1);
		}

		if(!PlayerPrefs.HasKey("BootsAvance")){
			PlayerPrefs.SetInt("BootsCompradas",1); 
			PlayerPrefs.SetString("BootsAvance","0");
		}
		if(!PlayerPrefs.HasKey("CostumesAvance")){
			PlayerPrefs.SetInt("CostumesCompradas",1);
			PlayerPrefs.SetString("CostumesAvance","0");
		}
		if(!PlayerPrefs.HasKey("PowersAvance")){
			PlayerPrefs.SetInt("PowersCompradas",1);
			PlayerPrefs.SetString("PowersAvance","0");
		}
		if(!PlayerPrefs.HasKey("BallsAvance")){
			PlayerPrefs.SetInt("BallsCompradas",1);
			PlayerPrefs.SetString("BallsAvance","0");
		}
		//Actualziacion Boots
		if(!PlayerPrefs.HasKey("PlayersAvance")){
			PlayerPrefs.SetInt("PlayersCompradas",1);
			PlayerPrefs.SetString("PlayersAvance","0");
		}



		// With no stored setting, music and effects are both turned on. Otherwise each mute call
		// runs only when the SoundManager state disagrees with the saved preference.
		if(!PlayerPrefs.HasKey("SoundMusic")){
			PlayerPrefs.SetInt("SoundMusic",1);
			PlayerPrefs.SetInt("SoundEffects",1);
		}else {
			//Musica
			if (PlayerPrefs.GetInt ("SoundMusic") == 1) {
				if (SoundManager.IsMusicMuted ()) {
					SoundManager.MuteMusic ();
				}
			} else {
				if (!SoundManager.IsMusicMuted ()) {
					SoundManager.MuteMusic ();
				}
			}
			//Efectos
			if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
				if (SoundManager.IsSFXMuted ()) {
					SoundManager.MuteSFX ();
				}
			} else {
				if (!SoundManager.IsSFXMuted ()) {
					SoundManager.MuteSFX ();
				}
			}
		}



		//Configuraciones extra
		if (!PlayerPrefs.HasKey ("Vibrar")) {
			PlayerPrefs.SetInt ("Vibrar", 1);
		}

		if (!PlayerPrefs.HasKey ("TiempoPartido")) {
			PlayerPrefs.SetInt ("TiempoPartido", 0);
		}


		//Vidas
		if(!PlayerPrefs.HasKey ("vida")){
			PlayerPrefs.SetInt("vida",5);
		}

		PlayerPrefs.SetInt ("limite_vida", 5);


		// ShouldRestLife is cleared at launch, so a value of 1 left from an earlier session is
		// dropped.
		if(PlayerPrefs.GetInt("ShouldRestLife") == 1){
			PlayerPrefs.SetInt("ShouldRestLife",0);
		}
		PlayerPrefs.SetInt("GameMode",0);

		if (!PlayerPrefs.HasKey ("Desarrolladores")) {
			PlayerPrefs.SetInt ("CodigoSecreto", 0);
			PlayerPrefs.SetInt ("Desarrolladores", 0);
		}
			
		PlayerPrefs.SetInt ("Login", 0);
		// This runs before the 8-second scene change, so the second image shows for about 3.6
		// seconds (8 − 4.4) first.
		Invoke ("PonerMonos",4.4f);
	}


	void EffectsLogo(){//apagar
		shiny.enabled = false;
		fire.enabled = true;
	
	}

	void PonerMonos(){
		portada.SetActive (false);
		monos.SetActive (true);
	}
	void SonidoBling(){
		sonidoBling.Play ();
	}




	void sincroEnded(){
		// A missing Avatar1 key sends the player to AvatarScene first; otherwise Home is loaded.
		if (!PlayerPrefs.HasKey("Avatar1")) {
			Application.LoadLevel ("AvatarScene");
		} else { 
			Application.LoadLevel ("Home");
		}
	}

	void cargarEscena(){
		sincroEnded ();
	}

	void MenuPrincipal(){
		if (Application.platform == RuntimePlatform.Android) {
			print ("Termina");
			expPath = GooglePlayDownloader.GetExpansionFilePath ();
			// Without an expansion path, an error dialog is shown and no scene is loaded.
			if (expPath == null) {
				DialogManager.Instance.ShowSubmitDialog ("Error", "Memoria no disponible", result => {
					
				});
			} else {
				string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
				string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);


				// Show download info
				if (!alreadyLogged) {
					alreadyLogged = true;
					print ("expPath = " + expPath);
					print ("Main = " + mainPath);

					// When the main file is already present, the next scene loads directly; the
					// alreadyLogged flag lets this branch run once per Splash instance.
					if (mainPath != null)
					{
						print ("No entra");
						cargarEscena();
					}
				}

				// A missing main file starts the fetch and the polling coroutine, and also sets
				// the download GUI flag.
				if ( mainPath == null)
				{
					print ("Entra");
					startGui = true;
					GooglePlayDownloader.FetchOBB ();
					StartCoroutine (loadLevel ());

				}
			}

		} else {
			cargarEscena ();
		}
	}


	void Update () {
		// Clearing ready right after scheduling stops NextScene from being invoked again on every
		// frame.
		if (this.ready)
		{
			Invoke ("NextScene",0.5f);
			ready = false;
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			print ("SAlio de la app");
			Application.Quit ();
		}
	}
	private void NextScene()
	{
		Application.LoadLevel (0);
	}


	protected IEnumerator loadLevel () {
		string mainPath;
		do
		{
			// Polls every 0.5 seconds until a main path exists; if none ever appears, this loop
			// keeps running.
			yield return new WaitForSeconds (0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			print ("waiting mainPath " + mainPath);
		}
		// Wait til the download is complete
		while (mainPath == null);

		if (!downloadStarted)
		{
			downloadStarted = true;
			string uri = "file://" + mainPath;
			print ("downloading " + uri);

			// The main file is read through a file URI with version 0. Only a load without error
			// sets ready; an error is just printed and the scene stays in place.
			WWW www = WWW.LoadFromCacheOrDownload(uri,0);
			yield return www;
			if (www.error != null)
			{
				print ("wwww error " + www.error);
			} else
			{
				this.ready = true;
			}
		}
	}
}
