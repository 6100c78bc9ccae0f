/*
 * Drives a menu panel that shows one large character: either the player's own character, on
 * objects tagged Perfil, or a randomly drawn opponent. Update waits until the MyPlayers component
 * reports started, then runs Load once. Load finds the child renderers and text meshes, then fills
 * them through SetJugador or through the reordenar, reshuffle and SetComputer chain. chargeContent
 * assembles the body pieces in either case. The rest are button handlers that open store and
 * option pop-ups, start a match, and step the CodigoSecreto counter kept in PlayerPrefs.
 */
using UnityEngine;

public class MonoGrandes: MonoBehaviour
{
	public Sprite[] piezasJugador;
	public SpriteRenderer imgPoder;
	public SpriteRenderer imgBandera;
	public MyPlayers jsonPlayers;
	public tk2dTextMesh txtSkills;
	public tk2dTextMesh txtPower;
	public tk2dTextMesh txtNombre;
	public tk2dTextMesh txtPais;
	/// <summary>
	/// Receives the copied fields from MyPlayers and is read by the text refresh in Update, so it
	/// must be filled by Load before Update touches it.
	/// </summary>
	PropiedadesJugador prop;

	Transform jugador;
	/// <summary>
	/// Power index used both for the localized store key from nombrePoder and for the sprite path.
	/// </summary>
	int powerSelect;
	/// <summary>
	/// Makes Load run only on the first Update after MyPlayers has finished parsing.
	/// </summary>
	bool started;
	public GameObject popUp;
	GestorDeCompras compras;
	/// <summary>
	/// Position of the next opponent to take from indices; it wraps to 0 once it reaches
	/// contrincantes.
	/// </summary>
	int indice;
	bool added;
	/// <summary>
	/// Shuffled list of opponent ids; only the first contrincantes entries are meaningful.
	/// </summary>
	public int[]indices;
	int contrincantes;
	/// <summary>
	/// Master level seen last time, so SetComputer can detect a level-up and rebuild the opponent
	/// list.
	/// </summary>
	int levelAnterior;
	public jGames jgames;
	public Sprite[]spritesPower;


	void playSound()
	{
		if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
			GetComponent<AudioSource> ().Play ();
		}
	}
	void Load()
	{
		// Searches all descendants by name; if two children share a name, the last one visited
		// wins.
		jugador = transform.FindChild ("JugadorG");
		Transform[] componentsInChildren= gameObject.GetComponentsInChildren<Transform>();

		foreach (Transform t in componentsInChildren) {
			if (t.name == "imgPoder") {
				imgPoder = t.GetComponent<SpriteRenderer>();
			}
			if (t.name == "txtProgress")
			{
				txtSkills = t.GetComponent<tk2dTextMesh>();
			}
			if (t.name == "txtNombrePoder")
			{
				txtPower = t.GetComponent<tk2dTextMesh>();
			}

		}


		imgBandera = transform.FindChild ("imgBandera").GetComponent<SpriteRenderer> ();
		txtNombre = transform.FindChild ("txtNombrePj").GetComponent<tk2dTextMesh> ();

		// txtPais is only looked up outside the PlayerLose object and the Liga scene, and every
		// write to it in SetJugador and SetComputer is behind the same guard.
		if(name!="PlayerLose" && Application.loadedLevelName!="Liga")
		txtPais = transform.FindChild ("txtNombrePais").GetComponent<tk2dTextMesh> ();

		prop = jugador.gameObject.GetComponent<PropiedadesJugador>();


		// Perfil objects show the saved player character; any other tag starts the opponent draw.
		if (tag == "Perfil") {
			SetJugador();
		} else {
			reordenar();
		}
	}

	public void SetJugador(){
		// Name, country and the saved upgraded stats come from MyPlayers for the id in idPlayer.
		prop = jsonPlayers.getPlayerPropertiesP (prop, PlayerPrefs.GetInt("idPlayer"));
		powerSelect = PlayerPrefs.GetInt ("PowerSelected");
		txtNombre.text = prop.nombre;
		if(name!="PlayerLose" && Application.loadedLevelName!="Liga"){
			txtPais.text = ((string)Idioma.instance.idioma ["countries"][prop.nombrePais]);
			txtPower.text = ((string)Idioma.instance.idioma["store"][nombrePoder(powerSelect)]);
		}
		// The six stats add as integers before "/60" is appended, so 3,1,1,1,1,1 shows "8/60".
		txtSkills.text = string.Format("{0:00}",prop.speed+prop.kick+prop.jump+prop.power+prop.punch+prop.health+"/60");
		imgBandera.sprite = Resources.Load<Sprite>("Home/Banderas/"+prop.pais);
		// Pads single-digit powers to two digits: power 3 loads "Home/poderes/03", power 12 loads
		// "Home/poderes/12".
		if (powerSelect < 10) {
			imgPoder.sprite =Resources.Load<Sprite>("Home/poderes/0"+powerSelect.ToString());
		} else {
			imgPoder.sprite = Resources.Load<Sprite>("Home/poderes/"+powerSelect.ToString());
		}



		chargeContent (prop.id);

	}

	public void reordenar(){

		added = false;
		contrincantes = 0;
		// When Desarrolladores is 0, the eleven ids 88 to 98 are left out, so the array is
		// shortened by exactly that many.
		indices = new int[PlayerPrefs.GetInt ("TotalJugadores")-((PlayerPrefs.GetInt ("Desarrolladores")==0)? 11 : 0)];
		// Starts at 1, so id 0 never becomes an opponent; only characters whose LevelToUnlock is
		// at or below the Master level are collected.
		for (int i = 1; i < jsonPlayers.totalPlayers; i++) {


			if (PlayerPrefs.GetInt ("Master") >= jsonPlayers.getLevelToUnlock (i)) {
				if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
					if (i >= 88 && i <= 98) {

					} else {

						indices [contrincantes] = i;
						contrincantes++;
					}
				} else {
					indices [contrincantes] = i;
					contrincantes++;
				}



			}


		}
		// reshuffle ends by calling SetComputer, so rebuilding the list also shows a new opponent.
		reshuffle ();
	}
	void reshuffle()
	{

		// Fisher-Yates shuffle over the filled part: Random.Range with ints excludes its maximum,
		// so r falls in t to contrincantes-1.
		for (int t = 0; t < contrincantes; t++) 
		{
			int aux = indices[t];
			int r = Random.Range(t, contrincantes);
			indices[t] = indices[r];
			indices[r] = aux;
		}
		SetComputer ();
	}

	void SetComputer(){

		// After a level-up, the list is rebuilt from scratch through reordenar. That call comes
		// back here with levelAnterior already matching, so the else branch then shows an
		// opponent.
		if (levelAnterior != PlayerPrefs.GetInt ("Master")) {
			print ("Subi de Nivel");
			indice = 0;
			levelAnterior = PlayerPrefs.GetInt ("Master");
			reordenar ();

		} else {
			// Past the end of the shuffled list it restarts at 0 without reshuffling, so the same
			// order repeats.
			if (indice >= contrincantes) {
				indice = 0;
				SetComputer ();
			} else {
				// Only GameMode 0 writes a new idComputer; in other modes the stored idComputer is
				// shown, but indice still advances.
				if(PlayerPrefs.GetInt("GameMode")==0)
					{
					PlayerPrefs.SetInt ("idComputer", indices [indice]);
					jgames.setEstadistica ();
				}
					
					
					
				
				indice++;


			
				prop = jsonPlayers.getPlayerPropertiesC (prop, PlayerPrefs.GetInt ("idComputer"));
				// The AI power is drawn from 0 up to PowersTotales minus one and stored so other
				// screens can read powerAI.
				PlayerPrefs.SetInt ("powerAI", Random.Range (0, PlayerPrefs.GetInt ("PowersTotales")));
				powerSelect = PlayerPrefs.GetInt ("powerAI");
				if (  name != "PlayerLose" && Application.loadedLevelName != "Liga") {
					txtPais.text = ((string)Idioma.instance.idioma ["countries"][prop.nombrePais]);
					txtPower.text = ((string)Idioma.instance.idioma["store"][nombrePoder(powerSelect)]);
				}
				txtNombre.text = prop.nombre;
				txtSkills.text = string.Format("{0:00}",prop.speed+prop.kick+prop.jump+prop.power+prop.punch+prop.health+"/60");
				imgBandera.sprite = Resources.Load<Sprite>("Home/Banderas/"+prop.pais);

				if (powerSelect < 10) {
					imgPoder.sprite =Resources.Load<Sprite>("Home/poderes/0"+powerSelect.ToString());
				} else {
					imgPoder.sprite = Resources.Load<Sprite>("Home/poderes/"+powerSelect.ToString());
				}



				chargeContent (prop.id);

			}
		}	






	}
	public void storePlayer()
	{
		SoundManager.PlaySFX("playerline");
		popUp = (GameObject)Instantiate (Resources.Load("Prefabs/CharactersStore"));
		popUp.name = "CharactersStore";

		// Within this class, storePlayer advances the counter only from 6, and dRandomCumputer
		// only from 0, 1, 8 and 9; any other value resets it to 0.
		if (PlayerPrefs.GetInt ("CodigoSecreto") == 6) {
			PlayerPrefs.SetInt ("CodigoSecreto",PlayerPrefs.GetInt ("CodigoSecreto")+1);
		} else {
			PlayerPrefs.SetInt ("CodigoSecreto",0);
		}



		popUp.GetComponent<LogScreen>().screenName="Home";


		FlurryManager.logEvent ("Entra a profile");
		UnityEngine.Analytics.Analytics.CustomEvent("Entra_a_profile", new System.Collections.Generic.Dictionary<string, object>());
		print ("entra a profile");
	}

	/// <summary>
	/// Children 0 to 5 of JugadorG are body pieces filled from the sprites in the folder named by
	/// the character id, so that folder must hold at least six sprites.
	/// </summary>
	public void chargeContent(int id)
	{
		piezasJugador = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/" + id);
		jugador.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezasJugador[0];
		jugador.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezasJugador[1];
		// A chosen costume replaces piece 2 only on the object tagged Jugador1; opponents keep
		// their default sprite.
		if ((PlayerPrefs.GetInt("CostumeSelected") > 0) && (jugador.tag == "Jugador1"))
		{
			jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UniformesMediano/" + PlayerPrefs.GetInt("CostumeSelected"));
		}
		else
		{
			jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasJugador[2];
		}
		// On the PlayerLose object, piece 3 is swapped for a beaten-up sprite chosen by idPlayer
		// rather than by the id passed in.
		if(name != "PlayerLose")
		{
			
			jugador.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasJugador[3];
		}
		else
		{
			
			jugador.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("FinalSoccer/Seleccion/Golpeados/"+ PlayerPrefs.GetInt("idPlayer"));
		}
		// Chosen boots replace both pieces 4 and 5 with the same sprite.
		if ((PlayerPrefs.GetInt("BootsSelected") > 0) && (jugador.tag == "Jugador1"))
		{
			jugador.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/" + PlayerPrefs.GetInt("BootsSelected"));
			jugador.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/" + PlayerPrefs.GetInt("BootsSelected"));
		}
		else
		{
			jugador.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezasJugador[4];
			jugador.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezasJugador[5];
		}

	}

	void Start ()
	{
		// Both lookups by tag need those objects in the scene; MyPlayers itself survives scene
		// loads.
		jsonPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent<MyPlayers> ();
		compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent<GestorDeCompras> ();
		// Seeding the level here stops the first SetComputer from treating the current level as a
		// level-up.
		levelAnterior = PlayerPrefs.GetInt ("Master");
		spritesPower = Resources.LoadAll<Sprite> ("Home/Poderes");
	}
		

	void Update ()
	{


		if (jsonPlayers != null) {
			// Load depends on the parsed JSON in MyPlayers, so nothing runs until its started flag
			// is set.
			if (!jsonPlayers.started) {
				return;
			}
			if (!started) {
				started = true;
				Load ();
			}


			// The labels are written every frame, so a change of PowerSelected or of the Idioma
			// dictionary shows up without reloading the panel.
			if (tag == "Perfil") {	
				powerSelect = PlayerPrefs.GetInt ("PowerSelected");
				// Takes the sprite by array position in the LoadAll result, unlike SetJugador,
				// which loads by padded file name.
				imgPoder.sprite = spritesPower [PlayerPrefs.GetInt ("PowerSelected")];
				if (  name != "PlayerLose" && Application.loadedLevelName != "Liga") {
					txtPais.text = ((string)Idioma.instance.idioma ["countries"][prop.nombrePais]);
					txtPower.text = ((string)Idioma.instance.idioma["store"][nombrePoder(powerSelect)]);
				}
			}else if ( PlayerPrefs.GetInt("GameMode") != 3)
			{
				txtPais.text = ((string)Idioma.instance.idioma ["countries"][prop.nombrePais]);
				txtPower.text = ((string)Idioma.instance.idioma["store"][nombrePoder(powerSelect)]);
			}





		}
	}
	public void dRandomCumputer()
	{
		SoundManager.PlaySFX("next-prev");

		// Reaching 10 sets Desarrolladores to 1, and reordenar then includes ids 88 to 98 in the
		// opponent pool.
		if (PlayerPrefs.GetInt ("CodigoSecreto") == 0 || PlayerPrefs.GetInt ("CodigoSecreto") == 1 || PlayerPrefs.GetInt ("CodigoSecreto") == 8 || PlayerPrefs.GetInt ("CodigoSecreto") == 9) {
			PlayerPrefs.SetInt ("CodigoSecreto", PlayerPrefs.GetInt ("CodigoSecreto") + 1);
		} else {
			PlayerPrefs.SetInt ("CodigoSecreto", 0);
		}
		if (PlayerPrefs.GetInt ("CodigoSecreto") == 10) {
			PlayerPrefs.SetInt ("Desarrolladores", 1);
			print ("Desarrolladores PopUp");
			Camera.main.GetComponent<Shake> ().Temblar ();
			reordenar ();
			if (PlayerPrefs.GetInt ("Vibrar") == 1) {
				Handheld.Vibrate ();
			}
			DialogManager.Instance.ShowSubmitDialog ("New characters unlocked!", "You’ve unlocked the 11 Belmelio’s crew characters.", delegate(bool result) {
			});
		}

	}

	/// <summary>
	/// Forces GameMode 0 so SetComputer writes a fresh idComputer.
	/// </summary>
	public void RandomCumputer(){
		PlayerPrefs.SetInt ("GameMode",0);
		SetComputer ();
	}


	public void dPlay(){
		SoundManager.PlaySFX("Play");
	}

	public void Play()
	{
		PlayerPrefs.SetInt ("GameMode",0);
		// With fewer than one life, the match does not start; confirming the dialog buys package 6
		// instead.
		if(PlayerPrefs.GetInt("vida")<1){
			DialogManager.Instance.ShowSelectDialog(
				(string)Idioma.instance.idioma ["alerts"]["attention"],
				(string)Idioma.instance.idioma ["alerts"]["lives"],
				delegate(bool result) {
				if(result)
				{
					compras.ComprarPaquete(6);
				}
			});


		}else{
		    SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");

		}
		PlayerPrefs.SetInt ("CodigoSecreto", 0);
	}
	/// <summary>
	/// Maps power indices 0 to 6 to keys of the store section of Idioma; any other index gives
	/// string.Empty as the key.
	/// </summary>
	string nombrePoder(int indice){
		string nombre = string.Empty;
		switch (indice) {
		case 0:
			nombre = "phoenix";
			break;
		case 1:
			nombre = "mole";
			break;
		case 2:
			nombre = "meteor";
			break;
		case 3:
			nombre = "portal";
			break;
		case 4:
			nombre = "fireFist";
			break;
		case 5:
			nombre = "shun goku";
			break;
		case 6:
			nombre = "orochi";
			break;
		}
		return nombre;
	}
	/// <summary>
	/// Each d-prefixed handler only plays feedback sound or resets the counter; its u-prefixed
	/// partner performs the action.
	/// </summary>
	public void dBuyVida(){
		playSound ();
		PlayerPrefs.SetInt ("CodigoSecreto", 0);
	}
	public void uBuyVida(){
		compras.ComprarPaquete (6);
	}
	public void dCoinShop(){
		playSound ();
	}
	public void uCoinShop(){
		popUp = (GameObject)Instantiate (Resources.Load("Prefabs/CoinsStore"));
		PlayerPrefs.SetInt ("CodigoSecreto", 0);
		popUp.GetComponent<LogScreen>().screenName="Home";
	}
	public void dPowerStore(){
		playSound ();
	}
	public void uPowerStore(){
		popUp = (GameObject)Instantiate (Resources.Load("Prefabs/PowerStore"));
		// Unlike the other pop-ups, the power store is parented under this panel.
		popUp.transform.parent = transform;
		popUp.GetComponent<LogScreen>().screenName="Home";
	}

	public void dOptions(){
		SoundManager.PlaySFX("playerline");
	}
	public void uOptions(){
		PlayerPrefs.SetInt ("CodigoSecreto", 0);
		popUp = (GameObject)Instantiate (Resources.Load("Prefabs/Options"));
		popUp.name = "Options";
		popUp.GetComponent<LogScreen>().screenName="Home";
		FlurryManager.logEvent ("Entra a opciones");
		UnityEngine.Analytics.Analytics.CustomEvent("Entra_a_opciones", new System.Collections.Generic.Dictionary<string, object>());
	}
}
