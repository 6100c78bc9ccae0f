/*
 * Drives the arcade ladder screen from the persistent ArcadeRol object, creating that object from
 * a prefab if none exists. Its progress and drawn rounds decide how ten opponent slots are shaded
 * and unlocked and which computer opponent comes next. Both players' name, skill total, power,
 * flag and body sprites are then filled in, and the opponent id, its random power and the game
 * mode are written to PlayerPrefs for the next scene. Awake must find the shared components before
 * Start uses them. Button handlers play sounds, start the match if lives remain, open the store,
 * or quit; quitting resets tickets and discards ArcadeRol so the next run draws anew.
 */
using UnityEngine;
using System.Collections;

public class Arcade : MonoBehaviour {

	private GameObject objArcadeRol;
	private GameObject popWin;
	private GameObject popUp;
	private ArcadeRol rol;
	  
	public MyPlayers jsonPlayers;
	private Sprite[] piezasJugador;
	private Sprite[] sHexagonos;

	public SpriteRenderer bandera1;
	public SpriteRenderer bandera2;
	public SpriteRenderer power1;
	public SpriteRenderer power2;

	public tk2dTextMesh txtNombre1;
	public tk2dTextMesh txtNombre2;

	public tk2dTextMesh txtSkills1;
	public tk2dTextMesh txtSkills2;

	public tk2dTextMesh txtStore;

	public PropiedadesJugador propJ;
	public PropiedadesJugador propC;

	public Transform player1;
	public Transform player2;

	private bool started;

	/// <summary>
	/// The ten opponent slots in ladder order. Each slot needs a child at index 0, which
	/// quitarCandado hides when the slot is reached.
	/// </summary>
	public SpriteRenderer s0, s1, s2, s3, s4, s5, s6, s7, s8, s9;

	private int actualPlayer;

	private GestorDeCompras compras;
	private jLevelSystem levelSystem;
	private Tickets jTickets;

	public GameObject objPlay;
	public GameObject objQuit;

	public Sprite[] spritesPower;

	[Header("Idioma")]
	public tk2dTextMesh txtQuit;
	[Header("Idioma")]
	public tk2dTextMesh txtPlay;
	[Header("Idioma")]
	public tk2dTextMesh txtSkill1;
	[Header("Idioma")]
	public tk2dTextMesh txtSkill2;

	void Awake(){
		jsonPlayers = GameObject.FindGameObjectWithTag("jsonPlayers").GetComponent<MyPlayers>();
		compras = GameObject.FindGameObjectWithTag("Compras").GetComponent<GestorDeCompras>();	
		levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();
		jTickets = GameObject.FindGameObjectWithTag ("Tickets").GetComponent<Tickets> ();

		propJ = player1.gameObject.GetComponent<PropiedadesJugador>();
		propC = player2.gameObject.GetComponent<PropiedadesJugador>();
	}

	void Start(){
		
		PlayerPrefs.SetInt ("GameMode", 1);
		objArcadeRol = GameObject.FindGameObjectWithTag ("Arcade");
		// ArcadeRol survives scene loads, so a new one is made only on first entry or after
		// quitting has destroyed the old one. Its Awake then draws fresh rounds.
		if (objArcadeRol == null) {
			objArcadeRol = (GameObject)Instantiate (Resources.Load ("Prefabs/ArcadeRol"));
			objArcadeRol.name = "ArcadeRol";
		}

		rol = objArcadeRol.GetComponent<ArcadeRol> ();
		// spritesPower must be loaded before setPlayer and the AI power sprite read it, and
		// sHexagonos before CheckAvance calls SetSprites.
		spritesPower = Resources.LoadAll<Sprite>("Home/Poderes");
		sHexagonos = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/Jugadores");
		// After a completed ladder the play and quit buttons are hidden and the win popup is shown
		// one second later. CheckAvance then draws the current slot dimmer, at 0.3.
		if (rol.arcadeWin) {
			
			objPlay.SetActive (false);
			objQuit.SetActive (false);
			
			levelSystem.setLevel (12, 1, 1, 3);
			Invoke ("PopWin", 1);
		}
		
		// The slot mapping covers only indices 0–9. Clamping keeps progress past the last match on
		// the final opponent, rather than falling through to id 0.
		if (rol.avance > 9) {
			rol.avance = 9;
		}
		
		CheckAvance (rol.avance);
		setPlayer ();
		PlayerPrefs.SetInt ("idComputer", getIdComputer (rol.avance));
		
		propC = jsonPlayers.getPlayerPropertiesC (propC,PlayerPrefs.GetInt ("idComputer"));

		// The int overload of Random.Range excludes its upper bound, so the AI power is 0 to
		// PowersTotales − 1. That index must exist in spritesPower.
		PlayerPrefs.SetInt ("powerAI", Random.Range (0, (PlayerPrefs.GetInt ("PowersTotales"))));
		txtNombre2.text = propC.nombre;
		// This is the sum of the six stats, zero-padded to two digits. For example, 9+8+7+6+5+4
		// gives "39/60".
		txtSkills2.text = string.Format("{0:00}", (propC.speed + propC.kick + propC.jump + propC.power + propC.punch + propC.health)) + "/60";
		
		power2.sprite = spritesPower [PlayerPrefs.GetInt ("powerAI")];
		
		bandera2.sprite = Resources.Load<Sprite> ("Home/Banderas/"+propC.pais);
		
		chargeContent(player2,PlayerPrefs.GetInt ("idComputer"));

		txtQuit.text = (string)Idioma.instance.idioma ["buttons"] ["quit"];
		
		txtPlay.text = (string)Idioma.instance.idioma ["buttons"] ["play"];
		
		txtSkill1.text = (string)Idioma.instance.idioma["titles"]["skills"];
		txtSkill2.text = (string)Idioma.instance.idioma ["titles"] ["skills"];
		
		txtStore.text = (string)Idioma.instance.idioma ["titles"] ["store"];
	}

	/// <summary>
	/// Example with progress 3: slots 0–2 are unlocked at 0.5 grey, and slot 3 is unlocked at full
	/// brightness (0.3 once the ladder is won). Slots 4–9 stay locked at 0.25.
	/// </summary>
	void CheckAvance (int progreso) {
		for (int x = 0; x < 10; x++) {
			SetSprites (x);
			if (x == progreso) {
				if (rol.arcadeWin)
					setColor (x, 0.3f);
				else
					setColor (x, 1f);

				quitarCandado (x);
					
			}else if (x < progreso) {
				setColor (x, 0.5f);	
				quitarCandado (x);
			}else {
				setColor (x, 0.25f);	
			}
				
		}
	}

	/// <summary>
	/// Indices 0–2 read round one, 3–5 read round two, and 6–9 read the four entries of round
	/// three. SetSprites uses the same mapping, and any other index returns 0.
	/// </summary>
	int getIdComputer(int indice)
	{
		int res = 0;
		switch (indice) {
		
		case 0:
			res = rol.rondaL1[0];
		
			break;
		case 1:
			res = rol.rondaL1[1];
		
			break;
		case 2:
			res = rol.rondaL1[2];
		
			break;
		case 3:
			res = rol.rondaL2[0];
		
			break;
		case 4:
			res = rol.rondaL2[1];
		
			break;
		case 5:
			res = rol.rondaL2[2];
		
			break;
		case 6:
			res = rol.rondaL3[0];
		
			break;
		case 7:
			res = rol.rondaL3[1];
		
			break;
		case 8:
			res = rol.rondaL3[2];
		
			break;
		case 9:
			res = rol.rondaL3[3];
		
			break;
		}
		return res;
	}


	/// <summary>
	/// The drawn player id is also the index into sHexagonos, so that array needs an entry for
	/// every id that can be drawn.
	/// </summary>
	void SetSprites (int indice) {
		switch (indice) {
			
			case 0:
				s0.sprite = sHexagonos [(rol.rondaL1 [0])];
			
				break;
			case 1:
				s1.sprite = sHexagonos [(rol.rondaL1 [1])];
			
				break;
			case 2:
				s2.sprite = sHexagonos [(rol.rondaL1 [2])];
			
				break;
			case 3:
				s3.sprite = sHexagonos [(rol.rondaL2 [0])];
			
				break;
			case 4:
				s4.sprite = sHexagonos [(rol.rondaL2 [1])];
			
				break;
			case 5:
				s5.sprite = sHexagonos [(rol.rondaL2 [2])];
			
				break;
			case 6:
				s6.sprite = sHexagonos [(rol.rondaL3 [0])];
			
				break;
			case 7:
				s7.sprite = sHexagonos [(rol.rondaL3 [1])];
			
				break;
			case 8:
				s8.sprite = sHexagonos [(rol.rondaL3 [2])];
			 
				break;
			case 9:
				s9.sprite = sHexagonos [(rol.rondaL3 [3])];
			
				break;
		}
	}

	void quitarCandado(int indice){
		switch (indice) {
			
		case 0:

			s0.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				
			break;
		case 1:
			
			s1.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		case 2:

			s2.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		case 3:
			
			s3.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		case 4:

			s4.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		case 5:
			
			s5.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		case 6:
			
			s6.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		case 7:
			
			s7.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		case 8:
			
			s8.gameObject.transform.GetChild(0).gameObject.SetActive(false);

			break;
		case 9:
			
			s9.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			break;
		}

	}

	/// <summary>
	/// The same grey value goes on all three channels, so it only darkens the sprite.
	/// </summary>
	private void setColor(int indice, float colores){
		switch (indice) {
		
		case 0:
			s0.color = new Color (colores, colores, colores);
			break;
		case 1:
			s1.color = new Color (colores, colores, colores);
			break;
		case 2:
			s2.color = new Color (colores, colores, colores);
			break;
		case 3:
			s3.color = new Color (colores, colores, colores);
			break;
		case 4:
			s4.color = new Color (colores, colores, colores);
			break;
		case 5:
			s5.color = new Color (colores, colores, colores);
			break;
		case 6:
			s6.color = new Color (colores, colores, colores);
			break;
		case 7:
			s7.color = new Color (colores, colores, colores);
			break;
		case 8:
			s8.color = new Color (colores, colores, colores);
			break;
		case 9:
			s9.color = new Color (colores, colores, colores);
			break;
		}
	}

	/// <summary>
	/// Reads the chosen player and power from PlayerPrefs, so it can be called again after the
	/// selection changes. setSkills and setPower refresh only one part.
	/// </summary>
	public void setPlayer(){
		propJ = jsonPlayers.getPlayerPropertiesP(propJ,PlayerPrefs.GetInt ("idPlayer"));
		txtNombre1.text = propJ.nombre;
		txtSkills1.text = string.Format("{0:00}", (propJ.speed + propJ.kick + propJ.jump + propJ.power + propJ.punch + propJ.health)) + "/60"; 

		power1.sprite = spritesPower[PlayerPrefs.GetInt("PowerSelected")];
		bandera1.sprite = Resources.Load<Sprite> ("Home/Banderas/"+propJ.pais);

		chargeContent (player1, PlayerPrefs.GetInt ("idPlayer"));
		print ("Cambio de Jugador");
	}


	public void setSkills(){
		
		propJ = jsonPlayers.getPlayerPropertiesP(propJ,PlayerPrefs.GetInt ("idPlayer"));
		txtSkills1.text = string.Format("{0:00}", (propJ.speed + propJ.kick + propJ.jump + propJ.power + propJ.punch + propJ.health)) + "/60";
	}

	public void setPower(){
		power1.sprite = spritesPower[PlayerPrefs.GetInt("PowerSelected")];
	}
	
	/// <summary>
	/// Expects at least six sprites in the id's sheet and six children on jugador, filled in sheet
	/// order. Only the object tagged Jugador1 takes the selected costume or boots.
	/// </summary>
	public void chargeContent(Transform jugador, int id){
		piezasJugador = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/"+id);

		jugador.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezasJugador[0];
		jugador.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezasJugador[1];

		// A costume value of 0 means none. For example, CostumeSelected 3 loads UniformesMediano/3
		// into child 2 in place of sheet piece 2.
		if (PlayerPrefs.GetInt ("CostumeSelected") > 0 && jugador.tag=="Jugador1") {
			jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("UniformesMediano/"+PlayerPrefs.GetInt ("CostumeSelected"));
		}else{
			jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasJugador[2];
		}

		jugador.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasJugador[3];

		// A single boot sprite is put on both children 4 and 5.
		if ( PlayerPrefs.GetInt ("BootsSelected")>0 && jugador.tag=="Jugador1") {
			jugador.transform.GetChild (4).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("TachonesMedianos/" + PlayerPrefs.GetInt ("BootsSelected"));
			jugador.transform.GetChild (5).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("TachonesMedianos/" + PlayerPrefs.GetInt ("BootsSelected"));
		}else{
			jugador.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezasJugador[4];
			jugador.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezasJugador[5];
		}
		
	}

	public void dPlay () {
		SoundManager.PlaySFX ("Play");
	}

	public void uPlay () {
		// With no lives left the player is asked instead of playing. Confirming buys package 6,
		// and the Versus scene is not loaded.
		if (PlayerPrefs.GetInt ("vida") < 1) {
			
			DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["lives"], (bool result) => {
				// `result` is either `true` or `false`
				if (result) {
					compras.ComprarPaquete(6);
				} else {
				}
			});
		} else {
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Versus");
		}
	}

	void Update(){
		// Pressing J raises progress by one and reloads this scene. Start clamps the progress at
		// 9.
		if (Input.GetKeyDown ("j")) {
			rol.avance += 1;
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Arcade");
		}
	}

	private void PopWin () {
		popWin = (GameObject)Instantiate (Resources.Load ("Prefabs/PopGameModeWin"));
		popWin.name = "PopGameModeWin";

		// Winning the ladder resets the ticket count to 0, as quitting does.
		jTickets.setCantidad (0);
		FlurryManager.logEvent ("Gano Arcade");
	}

	public void dStore(){
		SoundManager.PlaySFX ("playerline");
	}

	public void uStore(){
		// Unity treats a destroyed popup as null, so a new store opens only when none is showing.
		if (!popUp) {
			popUp = (GameObject)Instantiate (Resources.Load ("Prefabs/Store"));
			popUp.GetComponent<LogScreen>().screenName = "Home";
		}
	}
	
	public void uQuit() {
		DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["quit"], (bool result) => {
			// `result` is either `true` or `false`
			if (result) {
				// Progress is logged only while ArcadeRol exists. Destroying it afterwards makes
				// the next arcade visit start a fresh draw.
				if (objArcadeRol!=null) {
					string eventName = "Abandono Arcade";
					Hashtable eventProperties = new Hashtable();
					eventProperties.Add("Numero de partido", rol.avance);
					FlurryManager.logEvent(eventName, eventProperties);
				}
				
				jTickets.setCantidad (0);
				DestroyObject (objArcadeRol);
				SMGameEnvironment.Instance.SceneManager.LoadScreen ("Home");
			
					
			} else {
			}
		});
		SoundManager.PlaySFX ("back");
	}
}
