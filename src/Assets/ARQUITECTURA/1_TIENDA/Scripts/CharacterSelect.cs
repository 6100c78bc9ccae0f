/*
 * Drives a character store screen: it steps through the catalogue in MyPlayers, shows the current
 * character's art, price, flag and six skill values, and handles buying a character, selecting an
 * owned one, and buying skill upgrades. The flow runs from Adelante/Atras into CheckPlayer, which
 * rebuilds every view (locks, texts, bars, sprites) from `prop`. Points, "Master", "Indice",
 * "idPlayer" and "PlayersCompradas" live in PlayerPrefs and are read and written straight from
 * there. After any purchase the screen calls CheckPlayer again and notifies whichever other scene
 * objects exist (profile, level-up list, results, arcade, store, home).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterSelect : MonoBehaviour
{
	/// <summary>
	/// Catalogue and ownership source; Start overwrites any value set in the inspector with the
	/// object tagged "jsonPlayers".
	/// </summary>
	public MyPlayers players;
	/// <summary>
	/// Properties of the character on screen, refilled by CheckPlayer from the owned or catalogue
	/// data; every skill, price and text on screen is read from here.
	/// </summary>
	public PropiedadesJugador prop;
	/// <summary>
	/// Sprites loaded for the current character; chargeContent reads the first six.
	/// </summary>
	public Sprite[] piezasJugador;
	/// <summary>
	/// Parent of the character's sprite renderers; children 0 to 5 receive piezasJugador in order,
	/// and ShowPopUP reads children 0 to 3.
	/// </summary>
	public Transform jugador;
	public GameObject btnsSkills;
	public GameObject itemCoin;

	/// <summary>
	/// Position in players.arrayIndices, restored from and saved to the "Indice" PlayerPrefs key.
	/// </summary>
	private int indice;
	/// <summary>
	/// Character id at position indice, refreshed by CheckPlayer and used by comprar, ShowPopUP and
	/// the lock logic.
	/// </summary>
	private int id;

	public tk2dTextMesh txtNombre;
	public tk2dTextMesh txtSkills;

	public tk2dTextMesh txtSpeedPrecio;
	public tk2dTextMesh txtSpeedProgreso;

	public tk2dTextMesh txtKickPrecio;
	public tk2dTextMesh txtKickProgreso;

	public tk2dTextMesh txtJumpPrecio;
	public tk2dTextMesh txtJumpProgreso;

	public tk2dTextMesh txtPowerPrecio;
	public tk2dTextMesh txtPowerProgreso;

	public tk2dTextMesh txtPunchPrecio;
	public tk2dTextMesh txtPunchProgreso;

	public tk2dTextMesh txtHealthPrecio;
	public tk2dTextMesh txtHealthProgreso;

	public tk2dTextMesh txtPlayerPrecio;
	public tk2dTextMesh txtBoton;

	public Transform speedBar;
	public Transform kickBar;
	public Transform jumpBar;
	public Transform powerBar;
	public Transform punchBar;
	public Transform healthBar;

	public SpriteRenderer imgBandera;

	public SpriteRenderer btnSpeed;
	public SpriteRenderer btnKick;
	public SpriteRenderer btnJump;
	public SpriteRenderer btnPower;
	public SpriteRenderer btnPunch;
	public SpriteRenderer btnHealth;

	/// <summary>
	/// One lock object per skill button, indexed in the order speed, kick, jump, power, punch,
	/// health (0 to 5) as used by validateSkills and skills.
	/// </summary>
	private GameObject[] candados;
	private GameObject objCandado;
	/// <summary>
	/// Lock drawn over the buy button when the "Master" value is below prop.levelToUnlock;
	/// destroyed and rebuilt on every CheckPlayer.
	/// </summary>
	private GameObject candadoBoton;
	private GameObject mano;
	private Candado candado;
	private GameObject myPlayer;
	private GameObject levelUp;
	private jLevelSystem levelSystem;

	public AudioClip sClick;
	public AudioClip sFlecha;

	private NuestroFacebook face;

	/// <summary>
	/// Found lazily by name the first time a selection or upgrade happens in the "Arcade" scene,
	/// then reused.
	/// </summary>
	private GameObject arcade;

	[Header("Idioma")]
	public tk2dTextMesh txtTitulo;
	[Header("Idioma")]
	public tk2dTextMesh txtBack;

	[Header("Idioma")]
	public tk2dTextMesh txtSpeed;
	[Header("Idioma")]
	public tk2dTextMesh txtJump;
	[Header("Idioma")]
	public tk2dTextMesh txtKick;
	[Header("Idioma")]
	public tk2dTextMesh txtPower;
	[Header("Idioma")]
	public tk2dTextMesh txtPunch;
	[Header("Idioma")]
	public tk2dTextMesh txtHealth;

	private GameObject faceBuyChar;
	private FacePopUps facePop;

	Home home;
	Stores store;
	LoadAvatar loadAvatar;

	Metricas metricas;

	GameObject objTuto;
	/// <summary>
	/// Tutorial prompt created in Start; buySpeed finishes its step when it exists.
	/// </summary>
	GameObject alerta;
	Tutorial tuto;

	void Start()
	{
		 // Must run before CheckPlayer, which reads players.arrayIndices.
		 players = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent<MyPlayers> ();
		candados = new GameObject[6];
		// Restores the last selected position, so the store opens on that character; an unset key
		// gives 0.
		indice = PlayerPrefs.GetInt ("Indice");
		face = GetComponent<NuestroFacebook> ();
		// Called early because CheckPlayer only needs players, prop, the text meshes and Idioma,
		// not the objects looked up below.
		CheckPlayer ();
		myPlayer = GameObject.FindGameObjectWithTag ("Perfil");
		levelUp = GameObject.Find ("ChangesToLevelUp");
		levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();

		FlurryManager.logEvent ("Character Store");

		UnityEngine.Analytics.Analytics.CustomEvent("Character_Store", new Dictionary<string, object> ());


		print ("Evento Character Store");

		txtTitulo.text = (string)Idioma.instance.idioma["store"]["players"];
		txtBack.text = (string)Idioma.instance.idioma["buttons"]["back"];

		txtSpeed.text = (string)Idioma.instance.idioma["titles"]["speed"];
		txtKick.text = (string)Idioma.instance.idioma["titles"]["kick"];
		txtJump.text = (string)Idioma.instance.idioma["titles"]["jump"];
		txtPower.text = (string)Idioma.instance.idioma["titles"]["power"];
		txtPunch.text = (string)Idioma.instance.idioma["titles"]["punch"];
		txtHealth.text = (string)Idioma.instance.idioma["titles"]["health"];

		// FastStats is only added in the "Game" scene, and only once, since the name check stops a
		// second copy.
		if ((Application.loadedLevelName == "Game") && (!GameObject.Find ("FastStats"))) {
			GameObject faststats = (GameObject)Instantiate (Resources.Load ("Prefabs/FastStats"));
			faststats.name = "FastStats";
			faststats.transform.parent = this.transform;
			faststats.transform.localPosition = new Vector3 (0, 0.033f, faststats.transform.position.z);
		}

		// Resets the purchased count from the real owned total, with a floor of 1; comprar and
		// regalo then increment it, and ShowPopUP prints it.
		if (players.totalMyPlayers > 0) {
			PlayerPrefs.SetInt ("PlayersCompradas", players.totalMyPlayers);
		} else {
			PlayerPrefs.SetInt ("PlayersCompradas", 1);
		}

		if (GameObject.FindGameObjectWithTag ("Store")) {
			store = GameObject.FindGameObjectWithTag ("Store").GetComponent<Stores>();
		}

		if (Application.loadedLevelName == "Home") {
			home = GameObject.FindGameObjectWithTag ("Home").GetComponent<Home>();
		}

		metricas = GameObject.FindGameObjectWithTag ("Metricas").GetComponent<Metricas> ();

		if (Application.loadedLevelName != "Game") {
			objTuto = GameObject.FindGameObjectWithTag ("Tutorial");
			if (objTuto) {
				tuto = objTuto.GetComponent<Tutorial> ();
			}

			// Shows the "buy this skill" prompt only while tutorial step 9 reads 0, then marks the
			// step so it is not shown again.
			if (tuto && tuto.getPaso (9) == 0) {
				alerta = Instantiate (Resources.Load<GameObject> ("Tutorial/TestTutoVs")) as GameObject;
				alerta.GetComponent<BoxCollider> ().enabled = true;
				alerta.transform.Find ("txtInstruccion").GetComponent<LetraPorLetra> ().RunAnimation ("touch here to buy this skill", 9);

				tuto.setPaso (9);
			}
		}

		// Pushes the speed button to z -10; buySpeed moves the pressed item back to z -3.
		btnSpeed.transform.localPosition = new Vector3 (btnSpeed.transform.localPosition.x, btnSpeed.transform.localPosition.y, -10);
	}

	/// <summary>
	/// Plays the arrow sound only; moving to the previous character is done by Atras.
	/// </summary>
	public void dAtras ()
	{
		GetComponent<AudioSource> ().clip = sFlecha;
		playSound ();
	}
	public void dAdelante ()
	{
		GetComponent<AudioSource> ().clip = sFlecha;
		playSound ();
	}

	/// <summary>
	/// Moves to the next catalogue position, wrapping past the end to 0 (with totalPlayers 5,
	/// indice 4 becomes 0).
	/// </summary>
	public void Adelante ()
	{
		indice++;
		if (indice >= players.totalPlayers) {
			indice = 0;
		}

		// While "Desarrolladores" is 0, ids 88 to 98 are skipped by recursing to the following
		// position, so CheckPlayer runs only for a shown id.
		if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
			if ((players.arrayIndices [indice] >= 88) && (players.arrayIndices [indice] <= 98)) {
				Adelante ();
			} else {
				CheckPlayer ();
			}
		} else {
			CheckPlayer();
		}
	}

	/// <summary>
	/// Mirror of Adelante: steps back and wraps from 0 to totalPlayers - 1, with the same skip of
	/// ids 88 to 98.
	/// </summary>
	public void Atras ()
	{
		indice--;
		if (indice < 0) {
			indice = players.totalPlayers - 1;
		}

		if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
			if ((players.arrayIndices [indice] >= 88) && (players.arrayIndices [indice] <= 98)) {
				Atras ();
			} else {
				CheckPlayer ();
			}
		} else {
			CheckPlayer();
		}
	}

	/// <summary>
	/// Rebuilds the whole view for the character at indice. Owned characters load their upgraded
	/// properties, show the skill buttons and their locks, and hide the coin item. Unowned ones
	/// load catalogue properties, show the price and a buy (or, for id 113, friends) button, and
	/// add a level lock over that button when needed. Both paths then set name, skill total, flag,
	/// sprites and bars.
	/// </summary>
	private void CheckPlayer ()
	{
		id = players.arrayIndices [indice];

		// Clears skill locks from the previous character before any new ones are made by
		// validateSkills.
		for (int i = 0; i < candados.Length; i++) {
			DestroyObject (candados [i]);
		}

		// Ownership decides which data source fills prop, getPlayerPropertiesP for owned and
		// getPlayerPropertiesC for catalogue.
		if (players.getOwnedId (id)) {
			prop = players.getPlayerPropertiesP (prop, id);
			txtPlayerPrecio.text = (string)Idioma.instance.idioma ["titles"] ["owned"];
			if (PlayerPrefs.GetInt ("idPlayer") == prop.id) {
				txtBoton.text = (string)Idioma.instance.idioma ["buttons"] ["select"];
			} else {
				txtBoton.text = (string)Idioma.instance.idioma ["buttons"] ["select"];
			}
			// Skill buttons must be active before validateSkills places locks at their positions.
			btnsSkills.SetActive (true);
			validateSkills ();

			if (candadoBoton) {
				DestroyObject (candadoBoton);
			}

			itemCoin.SetActive (false);
		} else {
			btnsSkills.SetActive (false);
			prop = players.getPlayerPropertiesC (prop, id);
			txtPlayerPrecio.text = "$" + prop.precio.ToString();

			if (id == 113) {
				txtBoton.text = (string)Idioma.instance.idioma ["buttons"] ["friends"];
			} else {
				txtBoton.text = (string)Idioma.instance.idioma ["buttons"] ["buy"];
			}

			if (candadoBoton) {
				DestroyObject (candadoBoton);
			}

			// The "Master" PlayerPrefs value gates the purchase; the buy text is blanked so only
			// the lock with its required level shows.
			if (prop.levelToUnlock > PlayerPrefs.GetInt ("Master")) {
				candadoBoton = (GameObject)Instantiate (Resources.Load ("CharacterSelect/candado"));
				candadoBoton.name = "candado";
				// Positioned in world space at the button's parent before reparenting, then its z
				// is set to -3 in local space.
				candadoBoton.transform.position = txtBoton.transform.parent.transform.position;
				candadoBoton.transform.localScale = new Vector2(1, 1);
				candadoBoton.transform.parent = this.transform;
				candadoBoton.transform.localPosition = new Vector3 (candadoBoton.transform.localPosition.x, candadoBoton.transform.localPosition.y, -3);
				candadoBoton.GetComponent<Candado> ().setlevelCandado (prop.levelToUnlock);

				txtBoton.text = string.Empty;
			}

			itemCoin.SetActive (true);
		}

		txtNombre.text = prop.nombre;

		// Sum of the six skills, each 0 to 10, out of 60; e.g. 3+2+4+1+5+2 gives "17/60", and
		// "{0:00}" pads single digits like "07".
		txtSkills.text = string.Format ("{0:00}", (prop.speed + prop.kick + prop.jump + prop.power + prop.punch + prop.health)) + "/60";

		// Flag sprite is looked up by prop.pais under Resources/Home/Banderas.
		imgBandera.sprite = Resources.Load<Sprite> ("Home/Banderas/" + prop.pais);

		chargeContent (id);
		barras ();
	}

	void dComprar ()
	{
		GetComponent<AudioSource> ().clip = sClick;
	}

	/// <summary>
	/// Buy-button handler with three outcomes. Owned: stores the selection, notifies the other
	/// scene objects and destroys this screen. Id 113: calls face.InvitarAmigos instead of
	/// charging. Otherwise: charges points and adds the character when both points and level
	/// suffice, or reports which condition failed.
	/// </summary>
	void comprar ()
	{
		if (players.getOwnedId (id)) {

			SoundManager.PlaySFX ("playerline");

			// "idPlayer" and "Indice" are saved before the notifications so the other components
			// read the new selection.
			PlayerPrefs.SetInt ("idPlayer", prop.id);

			Hashtable FlurryEventParams = new Hashtable ();
			FlurryEventParams.Add ("Nombre", prop.nombre);
			FlurryManager.logEvent ("Selecciono Jugador", FlurryEventParams);

			UnityEngine.Analytics.Analytics.CustomEvent("Selecciono_Jugador", new Dictionary<string, object> ());

			if (myPlayer) {
				myPlayer.GetComponent<MonoGrandes> ().SetJugador ();
			}
			PlayerPrefs.SetInt ("Indice", indice);
			if ((Application.loadedLevelName == "Home") && (home)) {
				home.ModPlayer ();
			}

			if (store != null) {
				print ("Cambio");
				store.LoadPlayer ();
			}

			if (Application.loadedLevelName == "Game") {
				GameObject result = GameObject.FindGameObjectWithTag ("Resultados");
				if (result) {
					result.GetComponent<Resultados> ().setPlayer ();
				}
			}

			if (Application.loadedLevelName == "Arcade") {
				if (arcade == null) {
					arcade = GameObject.Find ("Arcade");
				}
				if (arcade) {
					arcade.GetComponent<Arcade> ().setPlayer ();
				}
			}
			print ("Select");
			// Destroying the game object closes the store once a character has been selected.
			DestroyObject (this.gameObject);
		} else {
			if (id == 113) {
				SoundManager.PlaySFX ("playerline");

				face.InvitarAmigos ();
			} else {
				// Both conditions must hold. When the level is too low the next branch wins even
				// if points are also short, so the coins dialog only appears when the level is
				// enough.
				if ((PlayerPrefs.GetInt ("Points") >= prop.precio) && (PlayerPrefs.GetInt ("Master") >= prop.levelToUnlock)) {
					PlayerPrefs.SetInt ("Points", (PlayerPrefs.GetInt ("Points") - prop.precio));

					// After this call getOwnedId(id) is true, so the CheckPlayer below takes the
					// owned path and shows the skill buttons.
					players.addPlayer (
						prop.id,
						prop.speed,
						prop.jump,
						prop.kick,
						prop.power,
						prop.punch,
						prop.health
					);
					PlayerPrefs.SetInt ("PlayersCompradas", PlayerPrefs.GetInt ("PlayersCompradas") + 1);

					levelSystem.setLevel (20, 1, 1, 3);
					if (levelUp) {
						levelUp.GetComponent<ChangesToLevelUp> ().updateList ();
					}
					// Must run before ShowPopUP, which copies the sprites and name text that
					// CheckPlayer sets, and after the count increment that the popup prints.
					CheckPlayer ();

					Hashtable FlurryEventParams = new Hashtable ();
					FlurryEventParams.Add ("Nombre", prop.nombre);
					FlurryManager.logEvent ("Compro Jugador", FlurryEventParams);

					UnityEngine.Analytics.Analytics.CustomEvent("Compro_Jugador", new Dictionary<string, object> ());

					ShowPopUP ();

					SoundManager.PlaySFX ("playerline");

					StartCoroutine (metricas.Store_Purchase (prop.nombre, prop.precio.ToString ()));

				} else if (PlayerPrefs.GetInt ("Master") < prop.levelToUnlock) {
					SoundManager.PlaySFX ("error");

					FlurryManager.logEvent ("Intenta comprar jugador sin nivel");

					UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_jugador_sin_nivel", new Dictionary<string, object> ());
				} else {
					SoundManager.PlaySFX ("playerline");

					FlurryManager.logEvent ("Intenta comprar sin dinero");

					UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_sin_dinero", new Dictionary<string, object> ());

					alertaPoints ();
				}
			}
		}
	}

	/// <summary>
	/// Builds the purchase popup from the current screen state: sprites of jugador children 0 to 3,
	/// the flag, the name and a message that embeds the updated "PlayersCompradas" count.
	/// </summary>
	private void ShowPopUP ()
	{
		faceBuyChar = (GameObject)Instantiate (Resources.Load ("Prefabs/FaceBuyChar"));
		facePop = faceBuyChar.GetComponent<FacePopUps> ();
		facePop.setData (id,
		                 jugador.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite,
		                 jugador.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite,
		                 jugador.transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite,
		                 jugador.transform.GetChild (3).GetComponent<SpriteRenderer> ().sprite,
		                 imgBandera.sprite,
		                 txtNombre.text,
		                 prop.nombrePais,
		                 (string)Idioma.instance.idioma ["titles"] ["comprado"] + "\n" +
		                 txtNombre.text + "\n\n" +
		                 (string)Idioma.instance.idioma ["titles"] ["ahora"] + "\n" +
		                 PlayerPrefs.GetInt ("PlayersCompradas").ToString () + " " + (string)Idioma.instance.idioma ["titles"] ["peronaje"] , 
						 0);
	}

	/// <summary>
	/// Grants character 113 once, skipping the call if it is already owned. The new entry takes its
	/// six skill values from whatever character is in prop at the time, then the count and view are
	/// refreshed.
	/// </summary>
	public void regalo ()
	{
		if (!players.getOwnedId (113)) {
			players.addPlayer (
				113,
				prop.speed,
				prop.jump,
				prop.kick,
				prop.power,
				prop.punch,
				prop.health
				);
			PlayerPrefs.SetInt ("PlayersCompradas", PlayerPrefs.GetInt ("PlayersCompradas") + 1);

			CheckPlayer ();

			FlurryManager.logEvent ("Regalo de Jugador");

			UnityEngine.Analytics.Analytics.CustomEvent("Regalo_de_Jugador", new Dictionary<string, object> ());
		}
	}

	/// <summary>
	/// Upgrades speed by one. The level gate uses getLevelRequerido of the current value while the
	/// cost uses getPrecio of the next value; e.g. speed 3 needs "Master" ≥ 1 and costs 800. At 10
	/// nothing is bought, but the click sound and button move still happen.
	/// </summary>
	void buySpeed (tk2dUIItem boto)
	{
		if ((PlayerPrefs.GetInt ("Master") >= (getLevelRequerido (prop.speed))) && (prop.speed < 10)) {
			if (PlayerPrefs.GetInt ("Points") >= (getPrecio (prop.speed + 1))) {
				// Points are deducted before players.setSpeed and CheckPlayer, so the refreshed
				// price text shows the cost of the following level.
				PlayerPrefs.SetInt ("Points", (PlayerPrefs.GetInt ("Points") - getPrecio (prop.speed + 1)));

				players.setSpeed (prop.id);
				CheckPlayer ();
				levelSystem.setLevel (13, 1, 1, 2);
				if (myPlayer) {
					myPlayer.GetComponent<MonoGrandes> ().SetJugador ();
				}
				if (levelUp) {
					levelUp.GetComponent<ChangesToLevelUp> ().updateList ();
				}

				Hashtable FlurryEventParams = new Hashtable ();
				FlurryEventParams.Add ("Nombre", "Speed");
				FlurryManager.logEvent ("Mejoro Skill", FlurryEventParams);

				UnityEngine.Analytics.Analytics.CustomEvent("Mejoro_Skill", new Dictionary<string, object> {{"Nombre", "Speed"}});

				if (Application.loadedLevelName == "Game") {
					GameObject result = GameObject.FindGameObjectWithTag ("Resultados");
					if (result) {
						result.GetComponent<Resultados> ().setSkills ();
					}
				}

				if (Application.loadedLevelName == "Arcade") {
					if (arcade == null) {
						arcade = GameObject.Find ("Arcade");
					}
					if (arcade) {
						arcade.GetComponent<Arcade> ().setSkills ();
					}
				}

				// Tutorial cleanup only runs here: the hand pointer is removed and the prompt step
				// is finished after the first speed upgrade.
				mano = GameObject.FindGameObjectWithTag ("mano");
				if (mano) {
					DestroyObject (mano);
				}
				if (alerta) {
					alerta.transform.Find ("txtInstruccion").GetComponent<LetraPorLetra> ().FinishStep ();
				}
			} else {
				FlurryManager.logEvent ("Intenta comprar skill sin dinero");
				UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_skill_sin_dinero", new Dictionary<string, object> ());
				alertaPoints ();
			}
		}
		GetComponent<AudioSource> ().clip = sClick;
		playSound ();
		// Puts the pressed item back at z -3, the same depth as the locks and buy-button lock,
		// after Start moved the speed button to -10.
		boto.transform.localPosition = new Vector3 (boto.transform.localPosition.x, boto.transform.localPosition.y, -3);
	}

	/// <summary>
	/// Same flow as buySpeed for kick, without the tutorial cleanup or the button depth change.
	/// </summary>
	void buyKick ()
	{
		if ((PlayerPrefs.GetInt ("Master") >= (getLevelRequerido (prop.kick))) && (prop.kick < 10)) {
			if (PlayerPrefs.GetInt ("Points") >= (getPrecio (prop.kick + 1))) {
				PlayerPrefs.SetInt ("Points", (PlayerPrefs.GetInt ("Points") - getPrecio (prop.kick + 1)));
				players.setKick (prop.id);
				CheckPlayer ();
				levelSystem.setLevel (13, 1, 1, 2);
				if (myPlayer) {
					myPlayer.GetComponent<MonoGrandes> ().SetJugador ();
				}
				if (levelUp) {
					levelUp.GetComponent<ChangesToLevelUp> ().updateList ();
				}

				Hashtable FlurryEventParams = new Hashtable ();
				FlurryEventParams.Add ("Nombre", "Kick");
				FlurryManager.logEvent ("Mejoro Skill", FlurryEventParams);

				UnityEngine.Analytics.Analytics.CustomEvent("Mejoro_Skill", new Dictionary<string, object> {{"Nombre", "Kick"}});

				if (Application.loadedLevelName == "Game") {
					GameObject result = GameObject.FindGameObjectWithTag ("Resultados");
					if (result) {
						result.GetComponent<Resultados> ().setSkills ();
					}
				}

				if (Application.loadedLevelName == "Arcade") {
					if (arcade == null) {
						arcade = GameObject.Find ("Arcade");
					}
					if (arcade) {
						arcade.GetComponent<Arcade> ().setSkills ();
					}
				}
			} else {
				FlurryManager.logEvent ("Intenta comprar skill sin dinero");
				UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_skill_sin_dinero", new Dictionary<string, object> ());
				alertaPoints ();
			}
		}
		GetComponent<AudioSource> ().clip = sClick;
		playSound ();
	}

	/// <summary>
	/// Same flow as buySpeed for jump; here the level-up list is updated before the profile.
	/// </summary>
	void buyJump ()
	{
		if ((PlayerPrefs.GetInt ("Master") >= (getLevelRequerido (prop.jump))) && (prop.jump < 10)) {
			if (PlayerPrefs.GetInt ("Points") >= (getPrecio (prop.jump + 1))) {
				PlayerPrefs.SetInt ("Points", (PlayerPrefs.GetInt ("Points") - getPrecio (prop.jump + 1)));
				players.setJump (prop.id);
				CheckPlayer ();
				levelSystem.setLevel (13, 1, 1, 2);
				if (levelUp) {
					levelUp.GetComponent<ChangesToLevelUp> ().updateList ();
				}
				if (myPlayer) {
					myPlayer.GetComponent<MonoGrandes> ().SetJugador ();
				}

				Hashtable FlurryEventParams = new Hashtable ();
				FlurryEventParams.Add ("Nombre", "Jump");
				FlurryManager.logEvent ("Mejoro Skill", FlurryEventParams);

				UnityEngine.Analytics.Analytics.CustomEvent("Mejoro_Skill", new Dictionary<string, object> {{"Nombre", "Jump"}});

				if (Application.loadedLevelName == "Game") {
					GameObject result = GameObject.FindGameObjectWithTag ("Resultados");
					if (result) {
						result.GetComponent<Resultados> ().setSkills ();
					}
				}

				if (Application.loadedLevelName == "Arcade") {
					if (arcade == null) {
						arcade = GameObject.Find ("Arcade");
					}
					if (arcade) {
						arcade.GetComponent<Arcade> ().setSkills ();
					}
				}
			} else {
				FlurryManager.logEvent ("Intenta comprar skill sin dinero");
				UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_skill_sin_dinero", new Dictionary<string, object> ());
				alertaPoints ();
			}
		}
		GetComponent<AudioSource> ().clip = sClick;
		playSound ();
	}

	/// <summary>
	/// Same flow as buySpeed for power.
	/// </summary>
	void buyPower ()
	{
		if ((PlayerPrefs.GetInt ("Master") >= (getLevelRequerido (prop.power))) && (prop.power < 10)) {
			if (PlayerPrefs.GetInt ("Points") >= (getPrecio (prop.power + 1))) {
				PlayerPrefs.SetInt ("Points", (PlayerPrefs.GetInt ("Points") - getPrecio (prop.power + 1)));
				players.setPower (prop.id);
				CheckPlayer ();
				levelSystem.setLevel (13, 1, 1, 2);
				if (levelUp) {
					levelUp.GetComponent<ChangesToLevelUp> ().updateList ();
				}
				if (myPlayer) {
					myPlayer.GetComponent<MonoGrandes> ().SetJugador ();
				}

				Hashtable FlurryEventParams = new Hashtable ();
				FlurryEventParams.Add ("Nombre", "Power");
				FlurryManager.logEvent ("Mejoro Skill", FlurryEventParams);

				UnityEngine.Analytics.Analytics.CustomEvent("Mejoro_Skill", new Dictionary<string, object> {{"Nombre", "Power"}});

				if (Application.loadedLevelName == "Game") {
					GameObject result = GameObject.FindGameObjectWithTag ("Resultados");
					if (result) {
						result.GetComponent<Resultados> ().setSkills ();
					}
				}

				if (Application.loadedLevelName == "Arcade") {
					if (arcade == null) {
						arcade = GameObject.Find ("Arcade");
					}
					if (arcade) {
						arcade.GetComponent<Arcade> ().setSkills ();
					}
				}
			} else {
				FlurryManager.logEvent ("Intenta comprar skill sin dinero");
				UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_skill_sin_dinero", new Dictionary<string, object> ());
				alertaPoints ();
			}
		}
		GetComponent<AudioSource> ().clip = sClick;
		playSound ();
	}

	/// <summary>
	/// Same flow as buySpeed for punch; the analytics events are sent after the scene notifications
	/// instead of before.
	/// </summary>
	void buyPunch ()
	{
		if ((PlayerPrefs.GetInt ("Master") >= (getLevelRequerido (prop.punch))) && (prop.punch < 10)) {
			if (PlayerPrefs.GetInt ("Points") >= (getPrecio (prop.punch + 1))) {
				PlayerPrefs.SetInt ("Points", (PlayerPrefs.GetInt ("Points") - getPrecio (prop.punch + 1)));
				players.setPunch (prop.id);
				CheckPlayer ();
				levelSystem.setLevel (13, 1, 1, 2);
				if (levelUp) {
					levelUp.GetComponent<ChangesToLevelUp> ().updateList ();
				}
				if (myPlayer) {
					myPlayer.GetComponent<MonoGrandes> ().SetJugador ();
				}

				if (Application.loadedLevelName == "Game") {
					GameObject result = GameObject.FindGameObjectWithTag ("Resultados");
					if (result) {
						result.GetComponent<Resultados> ().setSkills ();
					}
				}

				if (Application.loadedLevelName == "Arcade") {
					if (arcade == null) {
						arcade = GameObject.Find ("Arcade");
					}
					if (arcade) {
						arcade.GetComponent<Arcade> ().setSkills ();
					}
				}

				Hashtable FlurryEventParams = new Hashtable ();
				FlurryEventParams.Add ("Nombre", "Punch");
				FlurryManager.logEvent ("Mejoro Skill", FlurryEventParams);

				UnityEngine.Analytics.Analytics.CustomEvent("Mejoro_Skill", new Dictionary<string, object> {{"Nombre", "Punch"}});
			} else {
				FlurryManager.logEvent ("Intenta comprar skill sin dinero");
				UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_skill_sin_dinero", new Dictionary<string, object> ());
				alertaPoints ();
			}
		}
		GetComponent<AudioSource> ().clip = sClick;
		playSound ();
	}

	/// <summary>
	/// Same flow as buySpeed for health; the debug print shows prop.precio, the character price,
	/// not the skill cost.
	/// </summary>
	void buyHealth ()
	{
		if ((PlayerPrefs.GetInt ("Master") >= (getLevelRequerido (prop.health))) && (prop.health < 10)) {
			if (PlayerPrefs.GetInt ("Points") >= (getPrecio (prop.health + 1))) {
				print ("Mi dinero " + PlayerPrefs.GetInt ("Points") + " Precio " + prop.precio);
				PlayerPrefs.SetInt ("Points", (PlayerPrefs.GetInt ("Points") - getPrecio (prop.health + 1)));
				players.setHealth (prop.id);
				CheckPlayer ();
				levelSystem.setLevel (13, 1, 1, 2);
				if (levelUp) {
					levelUp.GetComponent<ChangesToLevelUp> ().updateList ();
				}
				if (myPlayer) {
					myPlayer.GetComponent<MonoGrandes> ().SetJugador ();
				}

				Hashtable FlurryEventParams = new Hashtable ();
				FlurryEventParams.Add ("Nombre", "Health");
				FlurryManager.logEvent ("Mejoro Skill", FlurryEventParams);

				UnityEngine.Analytics.Analytics.CustomEvent("Mejoro_Skill", new Dictionary<string, object> {{"Nombre", "Health"}});

				if (Application.loadedLevelName == "Game") {
					GameObject result = GameObject.FindGameObjectWithTag ("Resultados");
					if (result) {
						result.GetComponent<Resultados> ().setSkills ();
					}
				}

				if (Application.loadedLevelName == "Arcade") {
					if (arcade == null) {
						arcade = GameObject.Find ("Arcade");
					}
					if (arcade) {
						arcade.GetComponent<Arcade> ().setSkills ();
					}
				}
			} else {
				FlurryManager.logEvent ("Intenta comprar skill sin dinero");
				UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_skill_sin_dinero", new Dictionary<string, object> ());
				alertaPoints ();
			}
		}
		GetComponent<AudioSource> ().clip = sClick;
		playSound ();
	}

	/// <summary>
	/// Loads every sprite in the character's resource folder and assigns the first six to jugador's
	/// children in index order, so the folder needs at least six sprites and jugador at least six
	/// children. It then forwards the id to LoadAvatar, found once and then cached.
	/// </summary>
	public void chargeContent (int id)
	{
		//Cargar sprites del jugador
		piezasJugador = Resources.LoadAll<Sprite> ("FinalSoccer/Seleccion/JugadoresGrandes/" + id);

		jugador.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = piezasJugador [0];
		jugador.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = piezasJugador [1];
		jugador.transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = piezasJugador [2];
		jugador.transform.GetChild (3).GetComponent<SpriteRenderer> ().sprite = piezasJugador [3];
		jugador.transform.GetChild (4).GetComponent<SpriteRenderer> ().sprite = piezasJugador [4];
		jugador.transform.GetChild (5).GetComponent<SpriteRenderer> ().sprite = piezasJugador [5];
		if (!loadAvatar) {
			loadAvatar = jugador.GetComponent<LoadAvatar>();
		}
		if (loadAvatar) {
			loadAvatar.ChangePlayer(id);
			print("Mod player");
		}
	}

	private void destroyCandado (int indice)
	{
		DestroyObject (candados [indice]);
	}

	/// <summary>
	/// Removes or creates the lock for one skill button from its current value and the "Master"
	/// value. Values 1 to 9 pass when "Master" meets getLevelRequerido of that value, and 10 always
	/// passes. Example: kick 5 with "Master" 30 needs 40, so a lock showing 40 is placed over
	/// btnKick at index 1.
	/// </summary>
	void skills (int valor, int indice)
	{
		int levelP = PlayerPrefs.GetInt ("Master");

		if ((valor == 1) && (levelP >= 1)) {
			destroyCandado (indice);
		} else if ((valor == 2) && (levelP >= 1)) {
			destroyCandado (indice);
		} else if ((valor == 3) && (levelP >= 1)) {
			destroyCandado (indice);
		} else if ((valor == 4) && (levelP >= 20)) {
			destroyCandado (indice);
		} else if ((valor == 5) && (levelP >= 40)) {
			destroyCandado (indice);
		} else if ((valor == 6) && (levelP >= 70)) {
			destroyCandado (indice);
		} else if ((valor == 7) && (levelP >= 100)) {
			destroyCandado (indice);
		} else if ((valor == 8) && (levelP >= 150)) {
			destroyCandado (indice);
		} else if ((valor == 9) && (levelP >= 200)) {
			destroyCandado (indice);
		} else if ((valor >= 10)) {
			for (int i = 0; i < 6; i++) {
				destroyCandado (indice);
			}
		} else {
			// A new lock is created each time the level is short; CheckPlayer destroys the
			// previous ones first.
			objCandado = (GameObject)Instantiate (Resources.Load ("CharacterSelect/candado"));

			switch (indice) {
			case 0:
				objCandado.transform.position = btnSpeed.transform.position;
				break;
			case 1:
				objCandado.transform.position = btnKick.transform.position;
				break;
			case 2:
				objCandado.transform.position = btnJump.transform.position;
				break;
			case 3:
				objCandado.transform.position = btnPower.transform.position;
				break;
			case 4:
				objCandado.transform.position = btnPunch.transform.position;
				break;
			case 5:
				objCandado.transform.position = btnHealth.transform.position;
				break;
			}

			objCandado.name = "candado";
			objCandado.GetComponent<Candado> ().setlevelCandado (getLevelRequerido (valor));
			objCandado.transform.parent = this.transform;
			// Stored by skill index so the next CheckPlayer or destroyCandado can remove it.
			candados [indice] = objCandado;
		}
	}

	/// <summary>
	/// Index order here must match the button switch in skills and the candados slots.
	/// </summary>
	private void validateSkills ()
	{
		skills (prop.speed, 0);
		skills (prop.kick, 1);
		skills (prop.jump, 2);
		skills (prop.power, 3);
		skills (prop.punch, 4);
		skills (prop.health, 5);
	}

	/// <summary>
	/// Refreshes price texts, progress texts and bars for the six skills. A skill at 10 hides its
	/// button and blanks its price; otherwise the price is getPrecio of the next value (speed 4
	/// shows "$1000").
	/// </summary>
	private void barras ()
	{
		if (prop.speed == 10) {
			txtSpeedPrecio.text = string.Empty;
			btnSpeed.gameObject.SetActive (false);
		} else {
			txtSpeedPrecio.text = "$" + getPrecio (prop.speed + 1);
			btnSpeed.gameObject.SetActive (true);
		}

		if (prop.kick == 10) {
			txtKickPrecio.text = string.Empty;
			btnKick.gameObject.SetActive (false);
		} else {
			txtKickPrecio.text = "$" + getPrecio (prop.kick + 1);
			btnKick.gameObject.SetActive (true);
		}

		if (prop.jump == 10) {
			txtJumpPrecio.text = string.Empty;
			btnJump.gameObject.SetActive (false);
		} else {
			txtJumpPrecio.text = "$" + getPrecio (prop.jump + 1);
			btnJump.gameObject.SetActive (true);
		}

		if (prop.power == 10) {
			txtPowerPrecio.text = string.Empty;
			btnPower.gameObject.SetActive (false);
		} else {
			txtPowerPrecio.text = "$" + getPrecio (prop.power + 1);
			btnPower.gameObject.SetActive (true);
		}

		if (prop.punch == 10) {
			txtPunchPrecio.text = string.Empty;
			btnPunch.gameObject.SetActive (false);
		} else {
			txtPunchPrecio.text = "$" + getPrecio (prop.punch + 1);
			btnPunch.gameObject.SetActive (true);
		}

		if (prop.health == 10) {
			txtHealthPrecio.text = string.Empty;
			btnHealth.gameObject.SetActive (false);
		} else {
			txtHealthPrecio.text = "$" + getPrecio (prop.health + 1);
			btnHealth.gameObject.SetActive (true);
		}

		txtSpeedProgreso.text = string.Format ("{0:00}", prop.speed) + "/10";
		txtKickProgreso.text = string.Format ("{0:00}", prop.kick) + "/10";
		txtJumpProgreso.text = string.Format ("{0:00}", prop.jump) + "/10";
		txtPowerProgreso.text = string.Format ("{0:00}", prop.power) + "/10";
		txtPunchProgreso.text = string.Format ("{0:00}", prop.punch) + "/10";
		txtHealthProgreso.text = string.Format ("{0:00}", prop.health) + "/10";

		// Bar x-scale falls as the skill rises: speed 4 gives 0.6, and 10 gives 0.
		speedBar.localScale = new Vector2 (1 - prop.speed / 10.0f, 1);
		kickBar.localScale = new Vector2 (1 - prop.kick / 10.0f, 1);
		jumpBar.localScale = new Vector2 (1 - prop.jump / 10.0f, 1);
		powerBar.localScale = new Vector2 (1 - prop.power / 10.0f, 1);
		punchBar.localScale = new Vector2 (1 - prop.punch / 10.0f, 1);
		healthBar.localScale = new Vector2 (1 - prop.health / 10.0f, 1);
	}

	/// <summary>
	/// Level threshold for a skill value: 1 for values 1 to 3, rising to 200 at 9. Any other value,
	/// including 0 and 10, returns 0.
	/// </summary>
	private int getLevelRequerido (int valor)
	{
		int valida = 0;

		switch (valor) {
		case 1:
			valida = 1;
			break;
		case 2:
			valida = 1;
			break;
		case 3:
			valida = 1;
			break;
		case 4:
			valida = 20;
			break;
		case 5:
			valida = 40;
			break;
		case 6:
			valida = 70;
			break;
		case 7:
			valida = 100;
			break;
		case 8:
			valida = 150;
			break;
		case 9:
			valida = 200;
			break;
		}
		return valida;
	}

	/// <summary>
	/// Cost to raise a skill to the given value, from 200 at 1 up to 15000 at 10; values outside 1
	/// to 10 return 0.
	/// </summary>
	private int getPrecio (int skill)
	{
		int precio = 0;

		switch (skill) {
		case 1:
			precio = 200;
			break;
		case 2:
			precio = 400;
			break;
		case 3:
			precio = 600;
			break;
		case 4:
			precio = 800;
			break;
		case 5:
			precio = 1000;
			break;
		case 6:
			precio = 1500;
			break;
		case 7:
			precio = 3000;
			break;
		case 8:
			precio = 6000;
			break;
		case 9:
			precio = 10000;
			break;
		case 10:
			precio = 15000;
			break;
		}

		return precio;
	}

	/// <summary>
	/// Shows a two-button dialog; on yes it opens the coins store prefab and tags it with this
	/// screen's name, on no it only logs analytics.
	/// </summary>
	private void alertaPoints(){
		DialogManager.Instance.ShowSelectDialog (
			(string)Idioma.instance.idioma ["alerts"] ["attention"],
			(string)Idioma.instance.idioma ["alerts"] ["coins"],
			(bool result) => {
				if (result) {
					GameObject coinsStore = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
					coinsStore.GetComponent<LogScreen>().screenName = "Character Store";
					FlurryManager.logEvent ("Entra a tienda de monedas");
				} else {
					FlurryManager.logEvent ("Cancela intento de compra");

					UnityEngine.Analytics.Analytics.CustomEvent("Denego_entrada_a_a_tienda_de_monedas", new Dictionary<string, object> ());
				}
			}
		) ;
	}

	/// <summary>
	/// Plays whatever clip was set just before; an unset "SoundEffects" key reads 0, so no sound
	/// plays.
	/// </summary>
	private void playSound ()
	{
		if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
			GetComponent<AudioSource> ().Play ();
		}
	}
}
