/*
 * Draws the eight-slot knockout bracket for the tournament screen and handles its buttons. Start
 * finds the persistent TorneoSorteo, or instantiates the TorneoRol prefab so that one exists. It
 * fills the first-round slots from that object's indices, then picks one branch from its progress
 * flags: a lost tournament, a won semifinal, a won quarter, or how many rounds have been won. The
 * Cargar methods and Trofeo fill the later slots, and the CaminoT methods turn on the path objects
 * for each side of the bracket. setColor greys out beaten players, and Tachas places a Signo
 * prefab over later-round slots.
 */
using System.Collections;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Torneo : MonoBehaviour {
	/// <summary>
	/// o1..o8 are the first-round slots: o1 holds the player and o2..o8 show indices[0..6]. c1..c4
	/// are the quarter slots, sm1 and sm2 the semifinal slots, and f the final.
	/// </summary>
	public SpriteRenderer o1, o2, o3, o4, o5, o6, o7, o8, c1, c2, c3, c4, sm1, sm2, f;
	GameObject objoTorneo;
	GameObject popLose;
	GameObject popWin;
	/// <summary>
	/// Assigned in Start, which runs before any Update or button handler, and every later method
	/// reads its flags.
	/// </summary>
	TorneoSorteo torneoS;
	/// <summary>
	/// Holds only the most recent Signo created by Tachas.
	/// </summary>
	GameObject tachas;
	public AudioSource sClick, audioLoop;
	public AudioClip clipBack, clipkPlay;
	public GameObject camino1, camino2, camino3, mC1, mC2, mC3, mC4, mS1, mS2, mF, caminoL1, caminoS2, caminoS3, objPlay, objQuit;
	public tk2dTextMesh txtC1, txtC2, txtC3, txtC4, txtS1, txtS2, txtF;
	/// <summary>
	/// Indexed directly by player id, so every id in indices and in idPlayer must be a valid index
	/// into this array.
	/// </summary>
	private Sprite[] sHexagonos;

	int premio;

	[Header ("Idioma")]
	public tk2dTextMesh txtQuit;
	[Header ("Idioma")]
	public tk2dTextMesh txtPlay;

	[SerializeField]
	public GameObject caminoOc21;
	[SerializeField]
	public GameObject caminoOc22;
	[SerializeField]
	public GameObject caminoOc23;
	[SerializeField]
	public GameObject caminoOc31;
	[SerializeField]
	public GameObject caminoOc32;
	[SerializeField]
	public GameObject caminoOc33;
	[SerializeField]
	public GameObject caminoOc41;
	[SerializeField]
	public GameObject caminoOc42;
	[SerializeField]
	public GameObject caminoOc43;

	public MyPlayers jsonPlayers;
	private GestorDeCompras compras;
	private jLevelSystem levelSystem;
	private Tickets jTickets;

	/// <summary>
	/// Each result is dereferenced at once, so each tag must match an object in the loaded scenes.
	/// </summary>
	void Awake(){
		jsonPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent<MyPlayers> ();
		compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent<GestorDeCompras> ();
		levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();
		jTickets = GameObject.FindGameObjectWithTag ("Tickets").GetComponent<Tickets> ();
	}

	void Start () {
		PlayerPrefs.SetInt ("GameMode", 2);
		// Every marker starts hidden, and the branches below turn on only those for the stages
		// already reached.
		mC1.SetActive (false);
		mC2.SetActive (false);
		mC3.SetActive (false);
		mC4.SetActive (false);
		mS1.SetActive (false);
		mS2.SetActive (false);
		mF.SetActive (false);
		sHexagonos = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/Jugadores");
		objoTorneo = GameObject.FindGameObjectWithTag("TorneoS");

		// Reuses a TorneoSorteo that survived from an earlier scene. The second check creates one
		// only when none was found, and that object's Awake draws a new bracket.
		if(objoTorneo){
			torneoS = objoTorneo.GetComponent<TorneoSorteo>();
		}

		if(objoTorneo == null){
			objoTorneo = (GameObject)Instantiate(Resources.Load("Prefabs/TorneoRol"));
			objoTorneo.name = "TorneoRol";
			torneoS = objoTorneo.GetComponent<TorneoSorteo>();
		}

		// Must run before the branches. It writes indices[0] to idComputer, and CargarCuartos and
		// CargarSemiFinal overwrite that key, so the value left is from the last of these that
		// ran. For example, after round one it is indices[winCuartos2].
		CargarOctabos ();

		// The lost state is checked first so that a lost tournament is drawn from whatever round
		// ended it. The return skips the music and button labels below; both buttons are hidden
		// here.
		if (torneoS.loseTorneo == 1) {
			print ("Perdi");
			txtC1.text = torneoS.mC1;
			txtC2.text = torneoS.mC2;
			txtC3.text = torneoS.mC3;
			txtC4.text = torneoS.mC4;
			txtS2.text = torneoS.mS2;
			txtS1.text = torneoS.mS1;
			PopLose ();
			objPlay.SetActive (false);
			objQuit.SetActive (false);
			CargarCuartos ();
			CargarSemiFinal ();
			Trofeo ();
			return;
		} else if (torneoS.winSemiFinal == 1) {
			CargarCuartos ();
			CargarSemiFinal ();
			Trofeo ();
			objQuit.SetActive (false);
			objPlay.SetActive (false);
			Invoke ("PopWin", 1f);
			camino1.SetActive (true);
			camino2.SetActive (true);
			camino3.SetActive (true);
			txtF.text = torneoS.mF;
			txtS1.text = torneoS.mS1;
			txtC1.text = torneoS.mC1;
			mC1.SetActive (true);
			mC2.SetActive (true);
			mC3.SetActive (true);
			mC4.SetActive (true);
			mS1.SetActive (true);
			mS2.SetActive (true);
			mF.SetActive (true);
			CaminoT1 (1);
			CaminoT2 (1);
			CaminoT3 (1);
			CaminoT4 (1);
			CaminoT1 (2);
			CaminoT2 (2);
			CaminoT3 (2);
			CaminoT4 (2);
			CaminoT1 (3);

			levelSystem.setLevel(11,1,1,3);

		} else if (torneoS.winCuartos == 1) {
			CargarCuartos ();
			CargarSemiFinal ();
			Tachas (7);
			txtS1.text = torneoS.mS1;
			txtC1.text = torneoS.mC1;
			mC1.SetActive (true);
			mC2.SetActive (true);
			mC3.SetActive (true);
			mC4.SetActive (true);
			mS1.SetActive (true);
			mS2.SetActive (true);
			CaminoT1 (1);
			CaminoT2 (1);
			CaminoT3 (1);
			CaminoT4 (1);
			CaminoT1 (2);
			CaminoT2 (2);
			CaminoT3 (2);
			CaminoT4 (2);
		} else if (torneoS.winOctabos == 0) {
			for (int i = 1; i <= 7; i++) {
				Tachas (i);
			}
		} else if (torneoS.winOctabos == 1) {
			CargarCuartos ();
			for (int i = 5; i <= 7; i++) {
				Tachas (i);
			}
			txtC1.text = torneoS.mC1;
			CaminoT1 (1);
			CaminoT2 (1);
			CaminoT3 (1);
			CaminoT4 (1);
			mC1.SetActive (true);
			mC2.SetActive (true);
			mC3.SetActive (true);
			mC4.SetActive (true);
		}

		audioLoop.Play ();

		txtQuit.text = (string)Idioma.instance.idioma ["buttons"] ["quit"];
		txtPlay.text = (string)Idioma.instance.idioma ["buttons"] ["play"];
	}

	/// <summary>
	/// Player's side of the bracket. Each round turns on one more path and dims the opponent beaten
	/// there: o2 in round 1, c2 in round 2, sm2 in round 3.
	/// </summary>
	void CaminoT1 (int ronda) {
		switch (ronda) {
		case 1:
			camino1.SetActive (true);
			setColor (o2);
			break;
		case 2:
			camino1.SetActive (true);
			camino2.SetActive (true);
			setColor (o2);
			setColor (c2);
			break;
		case 3:
			camino1.SetActive (true);
			camino2.SetActive (true);
			camino3.SetActive (true);
			setColor (o2);
			setColor (c2);
			setColor (sm2);
			break;
		}
	}

	/// <summary>
	/// winCuartos2 is 1 or 2, the index into indices of the o3/o4 winner. A value of 1 means
	/// indices[1] in o3 won, so o4 is dimmed. Rounds 1 and 2 do the same.
	/// </summary>
	void CaminoT2 (int ronda) {
		switch (ronda) {
		case 1:
			if(torneoS.winCuartos2 == 1){
				caminoOc21.SetActive (true);
				setColor (o4);
			} else {
				caminoOc22.SetActive (true);
				setColor (o3);
			}
			break;
		case 2:
			if(torneoS.winCuartos2 == 1){
				caminoOc21.SetActive (true);
				setColor (o4);
			} else {
				caminoOc22.SetActive (true);
				setColor (o3);
			}
			break;
		}
	}
	/// <summary>
	/// winCuartos3 is 3 or 4, and 3 means o5 won, so o6 is dimmed. Round 2 also settles the lower
	/// semifinal: when winSemiFinal2 equals winCuartos3, the c3 player won and c4 is dimmed.
	/// </summary>
	void CaminoT3 (int ronda) {
		switch (ronda) {
		case 1:
			if(torneoS.winCuartos3 == 3){
				caminoOc31.SetActive (true);
				setColor (o6);
			} else {
				caminoOc32.SetActive (true);
				setColor (o5);
			}
			break;
		case 2:
			if(torneoS.winCuartos3 == 3){
				caminoOc31.SetActive (true);
				setColor (o6);
			} else {
				caminoOc32.SetActive (true);
				setColor (o5);
			}
			if(torneoS.winSemiFinal2 == torneoS.winCuartos3){
				caminoOc33.SetActive (true);
				setColor (c4);
			}
			break;
		}
	}
	/// <summary>
	/// Mirrors CaminoT3. winCuartos4 is 5 or 6, and 5 dims o8. Round 2 dims c3 when the c4 player
	/// won the semifinal.
	/// </summary>
	void CaminoT4 (int ronda) {
		switch (ronda) {
		case 1:
			if(torneoS.winCuartos4 == 5){
				caminoOc41.SetActive (true);
				setColor (o8);
			} else {
				caminoOc42.SetActive (true);
				setColor (o7);
			}
			break;
		case 2:
			if(torneoS.winCuartos4 == 5){
				caminoOc41.SetActive (true);
				setColor (o8);
			} else {
				caminoOc42.SetActive (true);
				setColor (o7);
			}
			if(torneoS.winSemiFinal2 == torneoS.winCuartos4){
				caminoOc43.SetActive (true);
				setColor (c3);
			}
			break;
		}
	}

	void CargarOctabos () {
		o1.sprite = sHexagonos[PlayerPrefs.GetInt("idPlayer")];
		o2.sprite = sHexagonos[torneoS.indices[0]];
		PlayerPrefs.SetInt ("idComputer",torneoS.indices[0]);
		o3.sprite = sHexagonos[torneoS.indices[1]];
		o4.sprite = sHexagonos[torneoS.indices[2]];
		o5.sprite = sHexagonos[torneoS.indices[3]];
		o6.sprite = sHexagonos[torneoS.indices[4]];
		o7.sprite = sHexagonos[torneoS.indices[5]];
		o8.sprite = sHexagonos[torneoS.indices[6]];
	}

	/// <summary>
	/// On a first-round loss, c1 holds the first opponent and o1 (the player) is dimmed. The other
	/// quarter paths are drawn here because Start's lose branch calls no CaminoT itself. c2..c4
	/// show each quarter winner: winCuartos3 = 4, for example, puts indices[4], o6's player, in c3.
	/// </summary>
	void CargarCuartos () {
		if (torneoS.loseTorneo == 1 && torneoS.winOctabos == 0) {
			c1.sprite = sHexagonos [torneoS.indices [0]];
			setColor (o1);
			mC1.SetActive (true);
			mC2.SetActive (true);
			mC3.SetActive (true);
			mC4.SetActive (true);
			caminoL1.SetActive (true);
			CaminoT3 (1);
			CaminoT4 (1);
			print ("Entra Lose 1");
		} else {
			c1.sprite = sHexagonos [PlayerPrefs.GetInt ("idPlayer")];
		}
		c2.sprite = sHexagonos[torneoS.indices[torneoS.winCuartos2]];
		PlayerPrefs.SetInt ("idComputer", torneoS.indices [torneoS.winCuartos2]);
		c3.sprite = sHexagonos[torneoS.indices[torneoS.winCuartos3]];
		c4.sprite = sHexagonos[torneoS.indices[torneoS.winCuartos4]];
		txtC2.text = torneoS.mC2;
		txtC3.text = torneoS.mC3;
		txtC4.text = torneoS.mC4;
	}

	/// <summary>
	/// For a loss before a quarter was won, sm1 gets the winner of the player's quarter with mLoseC
	/// as its score. With winC 1 and the player out in round one, the first opponent advances and
	/// c2 is dimmed; otherwise c1 is dimmed and the c2 player advances. When the player lost the
	/// quarter itself (winOctabos 1), the round 1 and 2 paths of the other sides are drawn here.
	/// </summary>
	void CargarSemiFinal () {
		if (torneoS.loseTorneo == 1 && torneoS.winCuartos == 0) {
			if (torneoS.winC == 1 && torneoS.winOctabos == 0) {
				sm1.sprite = sHexagonos [torneoS.indices [0]];
				setColor (c2);
				txtS1.text = torneoS.mLoseC;
				camino2.SetActive (true);
			} else {
				setColor (c1);
				sm1.sprite = sHexagonos [torneoS.indices [torneoS.winCuartos2]];
				txtS1.text = torneoS.mLoseC;
				caminoOc23.SetActive (true);
			}
			if (torneoS.winOctabos == 1) {
				mS1.SetActive (true);
				mS2.SetActive (true);
				CaminoT3 (2);
				CaminoT4 (2);
				CaminoT1 (1);
				CaminoT2 (1);
				CaminoT3 (1);
				CaminoT4 (1);
				mC1.SetActive (true);
				mC2.SetActive (true);
				mC3.SetActive (true);
				mC4.SetActive (true);
			}
			print ("Entra Lose 2");
		} else {
			sm1.sprite = sHexagonos [PlayerPrefs.GetInt ("idPlayer")];
		}
		// The lower semifinal winner is always indices[winSemiFinal2], whatever the player's
		// state.
		sm2.sprite = sHexagonos [torneoS.indices [torneoS.winSemiFinal2]];
		PlayerPrefs.SetInt ("idComputer", torneoS.indices [torneoS.winSemiFinal2]);
		txtS2.text = torneoS.mS2;

	}

	/// <summary>
	/// On a loss before the semifinal was won, the final slot shows a drawn winner with mLoseF as
	/// its score. With winF 1 and no quarter won, the upper side advances and sm2 is dimmed;
	/// otherwise sm1 is dimmed and indices[winSemiFinal2] takes the final. When the loss came in
	/// the semifinal (winCuartos 1), the earlier paths are drawn here too. In any other state f
	/// shows the player.
	/// </summary>
	void Trofeo () {
		mF.SetActive (true);
		if (torneoS.loseTorneo == 1 && torneoS.winSemiFinal == 0) {
			if (torneoS.winF == 1 && torneoS.winCuartos == 0) {
				if (torneoS.winC == 1) {
					f.sprite = sHexagonos [torneoS.indices [0]];
				} else {
					f.sprite = sHexagonos [torneoS.indices [torneoS.winCuartos2]];
				}
				setColor (sm2);
				txtF.text = torneoS.mLoseF;
				caminoS2.SetActive (true);
			} else {
				setColor (sm1);
				f.sprite = sHexagonos [torneoS.indices [torneoS.winSemiFinal2]];
				txtF.text = torneoS.mLoseF;
				caminoS3.SetActive (true);
			}
			if (torneoS.winCuartos == 1) {
				mS1.SetActive (true);
				mS2.SetActive (true);
				CaminoT3 (2);
				CaminoT4 (2);
				CaminoT1 (1);
				CaminoT2 (1);
				CaminoT3 (1);
				CaminoT4 (1);
				mC1.SetActive (true);
				mC2.SetActive (true);
				mC3.SetActive (true);
				mC4.SetActive (true);
				camino2.SetActive (true);
			}
			print ("Entra Lose 3");
		} else {
			f.sprite = sHexagonos [PlayerPrefs.GetInt ("idPlayer")];
		}
	}

	/// <summary>
	/// Values 1–4 cover c1..c4, 5–6 cover sm1 and sm2, and 7 covers the final at 1.4 scale; any
	/// other value places nothing. Each call creates a new instance.
	/// </summary>
	void Tachas (int indice) {
		switch (indice) {
		case 1:
			tachas = (GameObject)Instantiate (Resources.Load ("Prefabs/Signo"));
			tachas.transform.position = c1.transform.position;
			break;
		case 2:
			tachas = (GameObject)Instantiate (Resources.Load ("Prefabs/Signo"));
			tachas.transform.position = c2.transform.position;
			break;
		case 3:
			tachas = (GameObject)Instantiate (Resources.Load ("Prefabs/Signo"));
			tachas.transform.position = c3.transform.position;
			break;
		case 4:
			tachas = (GameObject)Instantiate (Resources.Load ("Prefabs/Signo"));
			tachas.transform.position = c4.transform.position;
			break;
		case 5:
			tachas = (GameObject)Instantiate (Resources.Load ("Prefabs/Signo"));
			tachas.transform.position = sm1.transform.position;
			break;
		case 6:
			tachas = (GameObject)Instantiate (Resources.Load ("Prefabs/Signo"));
			tachas.transform.position = sm2.transform.position;
			break;
		case 7:
			tachas = (GameObject)Instantiate (Resources.Load ("Prefabs/Signo"));
			tachas.transform.position = f.transform.position;
			tachas.transform.localScale = new Vector2(1.4f,1.4f);
			break;
		}
	}
	/// <summary>
	/// Bound to the l key. It marks the tournament lost at the current stage and writes a fixed
	/// score for the round that ended it. Formatting a string argument leaves the 00 spec unused,
	/// so the text is like 2-3.
	/// </summary>
	void testPerderTorneo () {
		if (torneoS.winOctabos == 0) {
			torneoS.mC1 = string.Format ("{0:00}", string.Empty + 2 + "-" + 3);
		} else if (torneoS.winCuartos == 0) {
			torneoS.mS1 = string.Format ("{0:00}", string.Empty + 3 + "-" + 4);
		} else {
			torneoS.mF = string.Format ("{0:00}", string.Empty + 5 + "-" + 6);
		}
		torneoS.loseTorneo = 1;
	}

	/// <summary>
	/// The checks run from the latest stage to the earliest, so one call advances exactly one
	/// round. From all zeros only the last if fires (winOctabos = 1). On the next call the second
	/// if fires, and the third no longer matches.
	/// </summary>
	void testTournament()
	{
		if (torneoS.winCuartos == 1) {
			torneoS.winSemiFinal = 1;
			torneoS.mF = string.Format ("{0:00}", string.Empty + 10 + "-" + 1);
		}
		if (torneoS.winOctabos == 1) {
			torneoS.winCuartos = 1;
			torneoS.mS1 = string.Format ("{0:00}", string.Empty + 10 + "-" + 1);
		}
		if (torneoS.winOctabos == 0) {
			torneoS.winOctabos = 1;
			torneoS.mC1 = string.Format ("{0:00}", string.Empty + 10 + "-" + 1);
		}
	}

	/// <summary>
	/// The j and l keys change torneoS and reload the Tournament screen, so Start redraws the
	/// bracket from the new flags.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown ("j")) {
			testTournament ();
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Tournament");
		}
		if(Input.GetKeyDown("l")){
			testPerderTorneo ();
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Tournament");
		}
	}

	/// <summary>
	/// Tints the sprite to 40% grey with full alpha, which marks a player as beaten.
	/// </summary>
	void setColor(SpriteRenderer sprite){
		float val = 0.4F;
		sprite.color = new Color(val,val,val);
	}

	public void dPlay(){
		SoundManager.PlaySFX("Play", false, 0);
	}

	/// <summary>
	/// When vida is below 1, a dialog offers package 6 instead of loading Versus; declining does
	/// nothing.
	/// </summary>
	public void uPlay(){
		if (PlayerPrefs.GetInt ("vida") < 1) {
			DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["lives"], (bool result) => {
				if(result){
					compras.ComprarPaquete(6);
				} else {
				}
			});
		} else {
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Versus");
		}
	}

	/// <summary>
	/// Plays this object's AudioSource only when SoundEffects is 1.
	/// </summary>
	void playSpund(){
		if(PlayerPrefs.GetInt("SoundEffects") == 1){
			GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Destroying the tournament object means the next visit finds none, so Start creates it again
	/// with a fresh draw.
	/// </summary>
	public void dHome(){
		DestroyObject(objoTorneo);
		playSpund();
		SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
	}

	/// <summary>
	/// Runs through Invoke one second after Start in the won-semifinal branch.
	/// </summary>
	void PopWin(){
		jTickets.setCantidad (1);
		popWin = (GameObject)Instantiate(Resources.Load("Prefabs/PopGameModeWin"));		
		popWin.name = "PopGameModeWin";
		FlurryManager.logEvent("Gano Torneo");
	}
	/// <summary>
	/// The round number sent (1 to 3) is the first of winOctabos, winCuartos and winSemiFinal that
	/// is still 0; no event is logged when all are 1.
	/// </summary>
	void PopLose () {

		jTickets.setCantidad (1);
		popLose = (GameObject)Instantiate (Resources.Load ("Prefabs/popUpLose"));

		if (torneoS.winOctabos == 0) {
			string evento = "Perdio Torneo";
			Hashtable parametrosFlurry = new Hashtable();
			parametrosFlurry.Add("Numero de partido","1");
			FlurryManager.logEvent(evento,parametrosFlurry);
		} else if(torneoS.winCuartos == 0){
			string evento = "Perdio Torneo";
			Hashtable parametrosFlurry = new Hashtable();
			parametrosFlurry.Add("Numero de partido","2");
			FlurryManager.logEvent(evento,parametrosFlurry);
		} else if(torneoS.winSemiFinal == 0){
			string evento = "Perdio Torneo";
			Hashtable parametrosFlurry = new Hashtable();
			parametrosFlurry.Add("Numero de partido","3");
			FlurryManager.logEvent(evento,parametrosFlurry);
		}
	}

	/// <summary>
	/// The back sound plays when the dialog opens, whatever the answer. On confirm, the object
	/// tagged TorneoS is looked up again and destroyed, the exit is logged with the same round
	/// numbering as PopLose, and Home is loaded.
	/// </summary>
	public void uQuit(){
		DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma["alerts"]["attention"],(string)Idioma.instance.idioma["alerts"]["quit"], (bool result) => {
			if(result){
				objoTorneo = GameObject.FindGameObjectWithTag("TorneoS");
				
				if(objoTorneo){
					DestroyObject(objoTorneo);
				}
				jTickets.setCantidad (1);
				if (torneoS.winOctabos == 0) {
					string evento = "Abandono Torneo";
					Hashtable parametrosFlurry = new Hashtable();
					parametrosFlurry.Add("Numero de partido","1");
					FlurryManager.logEvent(evento,parametrosFlurry);
				} else if(torneoS.winCuartos == 0){
					string evento = "Abandono Torneo";
					Hashtable parametrosFlurry = new Hashtable();
					parametrosFlurry.Add("Numero de partido","2");
					FlurryManager.logEvent(evento,parametrosFlurry);
				} else if(torneoS.winSemiFinal == 0){
					string evento = "Abandono Torneo";
					Hashtable parametrosFlurry = new Hashtable();
					parametrosFlurry.Add("Numero de partido","3");
					FlurryManager.logEvent(evento,parametrosFlurry);
				}
				SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
			} else {
			}
		});
		SoundManager.PlaySFX("back", false, 0);
	}
}
