/*
 * Drives a pause overlay. Start looks up the level system, purchase manager and player list by
 * tag, saves the level data, fills in localized labels, and builds progress bars for a fixed set
 * of stats plus one chosen by the current game mode. Button handlers come in pairs: the d methods
 * play a sound or shrink the options button, and the u methods act by resuming, rematching, going
 * home or opening options. Going home and rematching both reset the time scale, destroy the
 * overlay, clear the win streak and log the event, and going home also sets the "Abandono" flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MenuPause : MonoBehaviour
{
        public Transform btnMenu;
        public Transform btnRematch;
        public Transform btnResume;
        public Transform btnOptions;
		public AudioClip sClick;
		public AudioClip sBack;
		private GameObject opciones;
	
	public tk2dTextMesh titulo;
	public tk2dTextMesh home;	
	public tk2dTextMesh restart;
	public tk2dTextMesh resume;

private jLevelSystem levelSystem;
	private GestorDeCompras compras;
	private MyPlayers jPlayers;
		
	void Start () 
	{
			
			levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent ("jLevelSystem") as jLevelSystem;
			compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent ("GestorDeCompras") as GestorDeCompras;
			jPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent("MyPlayers") as  MyPlayers;
			
			// Level data is saved as soon as the pause menu opens.
			levelSystem.saveJson ();
			
			titulo.text = (string)Idioma.instance.idioma ["titles"] ["paused"];
			home.text = (string)Idioma.instance.idioma ["buttons"] ["menu"];
			restart.text = (string)Idioma.instance.idioma ["buttons"] ["restart"];
			resume.text = (string)Idioma.instance.idioma ["buttons"] ["resume"];
			CrearBarras (0, 0.0f, 0.28f);
			CrearBarras (1, -3f, -0.81f);

			float x = 3.0f;
			float y = -1.82f;

			// Game modes 0–4 map to stat bars 2, 6, 5, 14 and 15; any other mode adds no mode bar.
			switch (PlayerPrefs.GetInt ("GameMode")) {
					case 0: 
							CrearBarras (2, -x, y);
							break;
					case 1: 
							CrearBarras (6, -x, y);
							break;
					case 2: 
							CrearBarras (5, -x, y);
							break;
					case 3: 
							CrearBarras (14, -x, y);
							break;
					case 4: 
							CrearBarras (15, -x, y);
							break;
			}
				
			CrearBarras (3, 2.66f, -0.81f);
			CrearBarras (4, 2.66f, -1.82f);					
	}
	
	/// <summary>
	/// Builds one stat bar from the StatsBarsGolden prefab, naming it "Barra" plus the id so each
	/// bar can be told apart.
	/// </summary>
	void CrearBarras (int id, float x, float y)
	{
			GameObject t_tsBar;
			var t_tspgb = (GameObject)Instantiate (Resources.Load ("Prefabs/StatsBarsGolden"));
			t_tspgb.name = "Barra" + id;
			// The prefab layout is expected to have the fill sprite as child 1 of child 0, and the
			// name, progress and level texts as children 1, 2 and 3.
			t_tsBar = t_tspgb.transform.GetChild (0).transform.GetChild (1).gameObject;
			// The x scale is one minus the share of the current level's range already earned,
			// measured from the points at which the last level was reached.
			t_tsBar.transform.localScale =  new Vector2 (1 - ((levelSystem.getSocore (id) - levelSystem.getLastPoints (id)) / (levelSystem.getPointsToLevelUp (id) - levelSystem.getLastPoints (id))), 1);
			t_tspgb.transform.GetChild (1).GetComponent<tk2dTextMesh> ().text = (string)Idioma.instance.idioma ["stats"] [levelSystem.getKeyName (id)];
			// With score 15, last-level points 10 and next-level points 30, this shows "05/20";
			// {0:00} pads to two digits.
			t_tspgb.transform.GetChild (2).GetComponent<tk2dTextMesh> ().text = string.Format ("{0:00}", (levelSystem.getSocore (id) - levelSystem.getLastPoints (id))) + "/" + string.Format ("{0:00}", (levelSystem.getPointsToLevelUp (id) - levelSystem.getLastPoints (id)));
			t_tspgb.transform.GetChild (3).GetComponent<tk2dTextMesh> ().text = (string)Idioma.instance.idioma ["titles"] ["lvl"] + " " + levelSystem.getActualLevel (id);
			// The parent is set first, so the position below is relative to the menu.
			t_tspgb.transform.parent = transform;			
			t_tspgb.transform.localPosition = new Vector2 (x, y);
	}

	void playSpund()
	{
		// Plays only when the SoundEffects pref is exactly 1, so an unset pref stays silent.
		if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
						GetComponent<AudioSource> ().Play ();
				}
	}

	public void dmenu()
	{		
			GetComponent<AudioSource>().clip = sBack;
			playSpund ();			
	}
        
        public void uMenu()
        {
				// Restores normal time flow before leaving, since the next scene would otherwise
				// inherit the paused time scale.
				Time.timeScale = 1;
				// Destruction is deferred to the end of the frame, so the lines below still run.
				DestroyObject(gameObject);
				SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");

				PlayerPrefs.SetInt ("ConsecutiveWins", 0);
				levelSystem.setConsecutiveWins ();

				// Marks the match as abandoned, then logs the opponent name taken from the
				// idComputer pref to two analytics services.
				PlayerPrefs.SetInt ("Abandono",1);
				Hashtable parametros = new Hashtable ();
				parametros.Add ("Nombre", jPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")));
				FlurryManager.logEvent ("Abandono Juego vs ", parametros);
				Dictionary<string, object> datos = new Dictionary<string, object> ();
				datos.Add ("Nombre", jPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")));
				UnityEngine.Analytics.Analytics.CustomEvent ("Abandono_Juego_vs", datos);
		
		}
	
		public void dRematch()
		{			
				GetComponent<AudioSource>().clip = sClick;
				playSpund ();			
		}

        public void uRematch()
        {		
				Hashtable parametros = new Hashtable ();
				parametros.Add ("Nombre", jPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")));
				FlurryManager.logEvent ("Reinicio Juego vs ", parametros);
				Dictionary<string, object> datos = new Dictionary<string, object> ();
				datos.Add ("Nombre", jPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")));
				UnityEngine.Analytics.Analytics.CustomEvent ("Reinicio_Juego_vs", datos);
				SMGameEnvironment.Instance.SceneManager.LoadScreen ("Game");
				Time.timeScale = 1;
				DestroyObject (gameObject);
				PlayerPrefs.SetInt ("ConsecutiveWins", 0);
				levelSystem.setConsecutiveWins ();
		}

		/// <summary>
		/// Labels are refreshed every frame, so a language change made while paused shows up
		/// immediately.
		/// </summary>
		void Update ()
		{
				titulo.text = (string)Idioma.instance.idioma["titles"]["paused"];
				home.text = (string)Idioma.instance.idioma["buttons"]["menu"];
				restart.text = (string)Idioma.instance.idioma["buttons"]["restart"];
				resume.text = (string)Idioma.instance.idioma["buttons"]["resume"];

		}

	public void dResume()
	{		
			GetComponent<AudioSource>().clip = sClick;
			playSpund();
	}

        public void uResume()
        {
		
                Time.timeScale = 1;
                DestroyObject(gameObject);
        }

	public void dOptions()
	{
			btnOptions.transform.localScale =  new Vector2(0.9f, 0.9f);
			SoundManager.PlaySFX ("playerline");
	}

        public void uOptions()
		{
				btnOptions.transform.localScale =  new Vector2(1.0f, 1.0f);
				// The Options prefab is spawned as a separate object; in the Game scene it is
				// moved down to y −1.26, and it is told the current scene name.
				opciones = (GameObject)Instantiate(Resources.Load("Prefabs/Options"));
				if (Application.loadedLevelName == "Game") {
						opciones.transform.position = new Vector3 (opciones.transform.position.x, -1.26f, opciones.transform.position.z);
				}
 				opciones.GetComponent<LogScreen> ().screenName = Application.loadedLevelName;
		}
}
