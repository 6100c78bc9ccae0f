/*
 * Runs one match of a two-player ball game: the score for each side, a countdown clock, and the
 * chain of delayed steps for kickoff, goals, knockouts, the end of play and golden goal. Start
 * reads the period length from PlayerPrefs and finds tagged scene objects. actKickOff then
 * schedules IniciarPartido, and StartGame starts the once-per-second tiempo tick. SumarGol updates
 * the score and schedules NextGol, NextMatch or FinDePartida. When the clock reaches zero, tiempo
 * stops itself and goes to DeadMatch or FinDePartida. The methods share golesP1, golesP2,
 * validGol, deadtMatch and canPlayPlayer, and branch on PlayerPrefs keys such as GameMode,
 * TutorialFase and idComputer.
 */
using UnityEngine;
using System;


/// <summary>
/// Needs a CrearPersonajes component on the same GameObject and scene objects tagged Balon,
/// LevelSystem, Tickets, TempCoins, marcador and GestorAnimaciones. Start calls GetComponent on
/// each of them, so a missing tag throws there.
/// </summary>
public class MarcadorTiempo : MonoBehaviour {

	void Awake(){

	}

	/// <summary>
	/// Seconds left in the current period. tiempo decrements it, SegundoTiempo refills it, and key
	/// 8 in Update sets it to zero.
	/// </summary>
	private int duracionPartido;
	/// <summary>
	/// Length of each period: 60 when TiempoPartido is 1, otherwise 45.
	/// </summary>
	private int tiempoSeleccionado;
	private CrearPersonajes jugadores;

	public tk2dTextMesh heal1;
	public tk2dTextMesh heal2;
	public tk2dTextMesh pow1;
	public tk2dTextMesh pow2;
	//atributos para texto
	public tk2dTextMesh txtIndicadorTiempo;
	public tk2dTextMesh txtTiempo;
	public tk2dTextMesh txtMarcador1;
	public tk2dTextMesh txtMarcador2;
	//atributos para nombres
	public tk2dTextMesh txtNombre1;
	public tk2dTextMesh txtNombre2;
	// monedas total
	public tk2dTextMesh txtMonedas;
	public tk2dTextMesh txtMonedas2;
	public tk2dTextMesh txtMonedas3;
	// marcadores locales
	public int golesP1;
	public int golesP2;
	public int matchSurvival;
	//ANAIMATION
	public Animator animMoneda;
	public Animator animMoneda2;
	public Animator animMoneda3;
	// tiempo de partido
	public int tiempoPartido = 1;
	//atributos para referencias
	public GameObject balon;
	public GameObject KickOff;
	public GameObject objSegundoTiempo;
	public GameObject objDeadMatch;
	public GameObject tableroIzq;
	public GameObject tableroDer;
	public GameObject bandera1;
	public GameObject bandera2;
	public GameObject objKO;
	public GameObject vidas;
	public GameObject m1;
	public GameObject m2;
	public GameObject indicador2x;
	public GameObject objLogro;

	// Valida goles
	public bool validGol = false;

	/// <summary>
	/// Golden-goal state. While it is set, SumarGol ends the match on the next goal, quitarGoles
	/// plays no knockout chain, and setgoles leaves the score alone except in its idComputer 68
	/// case.
	/// </summary>
	public bool deadtMatch = false;
	public AudioSource sonidoReloj;

	public BalonCollisiones ball;

	public GameObject porteria1;
	public GameObject porteria2;

	public GameObject objMonedas;
	public GameObject objMonedas2;
	public GameObject objMonedas3;
	public GameObject objMonedas4;
	/// <summary>
	/// Set true when play opens; set false at the end of play and after a goal in GameMode 4.
	/// </summary>
	public bool canPlayPlayer;
	public bool haflTimeFix = false;
	private bool partidoEmpatado;
	public GameObject objQuitaGol;
	public GameObject marcador;
	public bool ganarGolOro;
	public Shake shake;
	private bool gano;
	private GameObject popUpResultados;
	private GameObject popLose;
	public GameObject golFavor;
	private jLevelSystem levelSystem;
	private Tickets jTickets;
	public tk2dTextMesh txtSurvival;
	public tk2dTextMesh txtSurvivalPartidos;
	public ToLevelUp toLevelUp;
	public Unicos unico;

	/// <summary>
	/// Set by GoldeOro. Once true, the idComputer 68 branch in setgoles no longer adds a goal
	/// during the dead match.
	/// </summary>
	private bool goldeOroComprado = false;
	public int hits;
	public int KOs;
	public bool terminoPartido = false;
	public bool golHead;

	private bool golEnContra = false;
	private ResultadosHome resultHome;

	public GestorAnimaciones gestorAnimaciones;
	public Dynamic dynamic;

	private DestroyGoles desGoles;

	public bool terminoJuego;
	public bool special;

	/// <summary>
	/// Resolves references and resets the scoreboard. The other methods use jugadores, levelSystem,
	/// jTickets, resultHome and desGoles, so they need Start to have run first.
	/// </summary>
	void Start () {
		//Iniciamos atributos
		jugadores = this.gameObject.GetComponent<CrearPersonajes>();
		balon = GameObject.FindGameObjectWithTag ("Balon");

		//calculamos la duracíon de la partida
		if (PlayerPrefs.GetInt("TiempoPartido")==1)
		{ tiempoSeleccionado = 60;
		  }
		else {tiempoSeleccionado = 45;}

		if (PlayerPrefs.HasKey("FirstTime") == true) {

			if(PlayerPrefs.GetInt("FirstTime") == 0)
			{
			}
		}
		
		duracionPartido = tiempoSeleccionado;
		txtIndicadorTiempo.text = "1 time";
		txtTiempo.text = string.Format("{0:00}", tiempoSeleccionado);
		golesP1 = 0;
		golesP2 = 0;
		txtMarcador1.text = string.Format("{0:00}", golesP1);
		txtMarcador2.text = string.Format("{0:00}", golesP2);
		canPlayPlayer = false;
		// actKickOff reads GolesVentaja as a head start for player 1. Because it is zeroed here,
		// the head start only applies if other code writes the key between Start and kickoff.
		PlayerPrefs.SetInt("GolesVentaja",0);
		ganarGolOro = false;
		levelSystem = GameObject.FindGameObjectWithTag("LevelSystem").GetComponent<jLevelSystem>();
		jTickets = GameObject.FindGameObjectWithTag("Tickets").GetComponent<Tickets>();
		ball = GameObject.FindGameObjectWithTag("Balon").GetComponent<BalonCollisiones>();
		PlayerPrefs.SetInt("Bonus",0);
		// In GameMode 4, StartGame never starts the clock, so matches in that mode end only
		// through goals.
		if(PlayerPrefs.GetInt("GameMode") == 4)
		{
			txtSurvival.gameObject.SetActive(true);
		}
		tiempoPartido = 1;
		resultHome = GameObject.FindGameObjectWithTag("TempCoins").GetComponent<ResultadosHome>();
		this.marcador = GameObject.FindGameObjectWithTag("marcador");
		gestorAnimaciones = GameObject.FindGameObjectWithTag("GestorAnimaciones").GetComponent<GestorAnimaciones>();
		desGoles = golFavor.GetComponent<DestroyGoles>();
		terminoJuego = false;
	}


	/// <summary>
	/// Reactions to a player 1 goal. The level-up notice gets the points still missing. Example:
	/// pointsToLevelUp 100, lastPoints 40 and score 70 give (100-40)-(70-40) = 30. In tutorial
	/// phases below 7, a goal ends the match at once.
	/// </summary>
	private void GolaFavor()
	{	
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("Gol"));
		SoundManager.PlaySFX("GoalShout");
		levelSystem.setLevel(0,1,5,1);	
		jTickets.setTicket(0,1,100);
		if(PlayerPrefs.HasKey("FirstTime") == true)
		{
			toLevelUp.setOrigen(Idioma.instance.idioma["titles"]["goals"], (int)(levelSystem.getPointsToLevelUp(0) - levelSystem.getLastPoints(0)) - (int)(levelSystem.getSocore(0) - levelSystem.getLastPoints(0)));
		}
		golEnContra = false;
		if(PlayerPrefs.GetInt("TutorialFase") < 7)
		{
			FinDePartida();
		}
		// With idComputer 106, the first goal schedules QuitarMascara after 2.2 s. firstGoal stops
		// it from being scheduled again in this instance.
		if(!firstGoal)
		{
			if(PlayerPrefs.GetInt("idComputer") == 106)
			{
				firstGoal = true;
				print("Manos");
				Invoke("QuitarMascara", 2.2F);
			}
		}
	}

	bool firstGoal = false;

	/// <summary>
	/// Needs dynamic to be assigned. It shows both hands and hides the mask, then sets liberacion
	/// before calling Liberacion.
	/// </summary>
	void QuitarMascara()
	{
		dynamic.mano.SetActive(true);
		dynamic.mano2.SetActive(true);
		dynamic.mascara.SetActive(false);
		dynamic.rabit.liberacion = true;
		dynamic.rabit.Liberacion();

	}


	private void GolEnContra()
	{	
		golEnContra = true;
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("Abucheo"));
		SoundManager.PlaySFX("GoalShout");
	}

	/// <summary>
	/// The score is not changed here. The method records which player was knocked out and, for
	/// player 2, shows the KO level notice. Unless deadtMatch is set, it plays the knockout
	/// animation, then Misil after 1 s and GolMenos 1 s after that.
	/// </summary>
	public void quitarGoles(float x ,int player)
	{
		// Stored before the deadtMatch check because Misil builds its prefab path from it, for
		// example player 2 loads "Prefabs/GolMenos/Misil2".
		playerNoqueado = player;
		if (player == 2 && PlayerPrefs.HasKey("FirstTime") == true)
		{
			toLevelUp.setOrigen(Idioma.instance.idioma["stats"]["kos"], (int)(levelSystem.getPointsToLevelUp(3) - levelSystem.getLastPoints(3)) - (int)(levelSystem.getSocore(3) - levelSystem.getLastPoints(3)));
		}
		if (deadtMatch)
		{
			return;
		}
		if (player==1 && golesP1 > 0)
		{
			if(PlayerPrefs.GetInt("idComputer") != 68)
			{
			}
		}
		else if (golesP2 > 0) {
		}
		GameObject anim = (GameObject) Instantiate(Resources.Load ("Indicadores/knockout"));
		gestorAnimaciones.Ordenar(anim);
		anim.name = "knockout";

		Invoke ("Misil", 1);
		SoundManager.PlaySFX("Misil");	
	}
	int playerNoqueado;
	void Misil()
	{
		// The missile is parented to the scoreboard object, so it moves with it.
		GameObject anim = (GameObject)Instantiate(Resources.Load ("Prefabs/GolMenos/Misil"+playerNoqueado));
		gestorAnimaciones.Ordenar(anim);
		anim.transform.parent = this.marcador.gameObject.transform;
		Invoke ("GolMenos", 1);
	}
	
	void GolMenos()
	{
		GameObject anim = (GameObject)Instantiate(Resources.Load ("Prefabs/GolMenos/GolMenos"));
		gestorAnimaciones.Ordenar(anim);
	}
	

	public void balonazoMonedas(){
	
	}

	/// <summary>
	/// Refreshes the localized labels every frame from Idioma.instance. The clock sound is set to
	/// volume 100 when SoundEffects is 1 and muted otherwise.
	/// </summary>
	void Update(){
		 
		txtIndicadorTiempo.text = "1 "+Idioma.instance.idioma["titles"]["time"];
		pow1.text = Idioma.instance.idioma["titles"]["power"];
		pow2.text = Idioma.instance.idioma["titles"]["power"];
		heal1.text = Idioma.instance.idioma["titles"]["health"];
		heal2.text = Idioma.instance.idioma["titles"]["health"];
		txtSurvival.text = Idioma.instance.idioma["titles"]["goals"];
		if(sonidoReloj != null)
		{
			if(PlayerPrefs.GetInt("SoundEffects") == 1)
			{
				sonidoReloj.volume = 100;
				
			}
			else
			{
				sonidoReloj.volume = 0;
			}
		}

		// Key 8 zeroes the clock, so the next tiempo tick ends the period.
		if (Input.GetKeyDown ("8")) {
			duracionPartido = 0;
						}
	}

	/// <summary>
	/// Without a hit, only a valor above 5 records coins and shows the result at a fixed point; 5
	/// or less just plays the coin sound. A hit spawns a coin animation at player 2's x at height
	/// -1 and shows the damage level notice.
	/// </summary>
	public void Monedas(int valor,bool golpe)
	{
		if (!golpe) {
			if (valor > 5) {
				resultHome.coinsWin = valor;
				resultHome.setResult(new Vector2(6.28f , -1.62f));
		}
		
		
		} else {
			objMonedas2 = (GameObject)Instantiate (Resources.Load ("MonedaAnim2"));
			objMonedas2.transform.position = new Vector2 (jugadores.jugador2.transform.position.x, -1f);
				if(PlayerPrefs.HasKey("FirstTime") == true)
				{
					toLevelUp.setOrigen(Idioma.instance.idioma["stats"]["damage"], (int)(levelSystem.getPointsToLevelUp(1) - levelSystem.getLastPoints(1)) - (int)(levelSystem.getSocore(1) - levelSystem.getLastPoints(1)));
				}
		}

		SoundManager.PlaySFX("moneda");
	}

	/// <summary>
	/// Adds a goal and redraws the score only; none of SumarGol's sounds, animations or end checks
	/// run.
	/// </summary>
	public void Boost(int player)
	{
		if(player == 1)
		{
			golesP1++;
			txtMarcador1.text = string.Format("{0:00}", golesP1);
		}
		else
		{
			golesP2++;
			txtMarcador2.text = string.Format("{0:00}", golesP2);
		}
	}

	//iniciar partido, actualiza tabla al inicio
	public void actKickOff(){

		if (PlayerPrefs.GetInt ("GolesVentaja") > 0) {
			golesP1 = PlayerPrefs.GetInt ("GolesVentaja");
		
		} else {
			golesP1 = 0;
		}

		txtMarcador1.text = string.Format("{0:00}", golesP1);
		txtMarcador2.text = string.Format("{0:00}", golesP2);
		if (PlayerPrefs.GetInt("ActBoost2x")==1)
		{	indicador2x.SetActive(true);
		}
		else
		{
			indicador2x.SetActive(false);
		}
		if(PlayerPrefs.GetInt("TutorialFase") == 1)
		{
			Invoke("Fase2Tutorial", 3);
			balon.GetComponent<Rigidbody2D>().gravityScale = 0;
			print("Paso 1");
		}
		else
		{
			balon.GetComponent<Rigidbody2D>().gravityScale = 1;
			print("Paso 2");
		}

		KickOff.SetActive(true);
		Invoke ("IniciarPartido",1.5f);
		jugadores.ai.start = true;
		jugadores.p2.barra.carga = true;
	}

	void Fase2Tutorial()
	{
		balon.GetComponent<Rigidbody2D>().gravityScale = 1;
	}

	void IniciarPartido(){
		
		canPlayPlayer = true;
		if(PlayerPrefs.GetInt("TutorialFase") == 1)
		{
			Invoke("Fase2Tutorial", 3);
			balon.GetComponent<Rigidbody2D>().gravityScale = 0;
			print("Paso 1");
		}
		else
		{
			balon.GetComponent<Rigidbody2D>().gravityScale = 1;
			print("Paso 2");
		}
	}

	/// <summary>
	/// The clock starts only when GameMode is not 4 and TutorialFase is above 6, so tutorial
	/// matches are untimed. Phase 3 leaves the ball without gravity, and no restore is scheduled
	/// here. The ball is made non-kinematic so physics moves it again.
	/// </summary>
	public void StartGame()
	{
		canPlayPlayer = true;
			if(PlayerPrefs.GetInt("GameMode") != 4 && PlayerPrefs.GetInt("TutorialFase") > 6)
			{
					startTiempo();
			}
		SoundManager.PlaySFX("SilbatoInicio");	

		validGol = false;

		if (PlayerPrefs.GetInt("TutorialFase") == 1) {
			Invoke ("Fase2Tutorial", 2);
			balon.GetComponent<Rigidbody2D> ().gravityScale = 0;
		} else if (PlayerPrefs.GetInt ("TutorialFase") == 3) {
			balon.GetComponent<Rigidbody2D> ().gravityScale = 0;
		
		} else {
			balon.GetComponent<Rigidbody2D> ().gravityScale = 1;
		}
		balon.transform.GetComponent<Rigidbody2D>().isKinematic = false;
	}

	/// <summary>
	/// When golden goal is active, the dead-match banner is hidden. The first tiempo tick comes
	/// after 1 s, then one every second.
	/// </summary>
	public void startTiempo()
	{
		if(ganarGolOro)
		{
			objDeadMatch.SetActive(false);
		}

			if(PlayerPrefs.GetInt("GameMode") != 4)
			{
				objSegundoTiempo.SetActive(false);
				InvokeRepeating ("tiempo", 1f, 1.0f);
			}
	}   

	/// <summary>
	/// Starts the next period, then clears haflTimeFix.
	/// </summary>
	void DesactivarHalfTime()
	{
		SegundoTiempo();
		haflTimeFix = false;
	}

	void SonidoHalftTime()
	{
		SoundManager.PlaySFX("B2versus");
	}

	//evento cuando termina primer tiempo de partido
	void TerminaPrimerTiempo()
	{
		SoundManager.PlaySFX("DoblePitido");
		Invoke ("HalfTime", 1f);
	}

	//evento cuando termina segundo tiempo de partido
	void TerminaSegundoTiempo(bool empate, bool gano)
	{
		canPlayPlayer = false;
		if(empate)
		{
			SoundManager.PlaySFX("DoblePitido");
			Invoke("DeadMatch", 0.5F);
			deadtMatch = true;
		}
		else
		{
			SoundManager.PlaySFX("SilbatoFin");
			Invoke("FinDePartida",1f);
		}
	}

	//evento en el cual se cuenta el restante del tiempo
	private void validarPartida()
	{
		validGol = true; 
		sonidoReloj.Stop();
		CancelInvoke("tiempo");
	}

	/// <summary>
	/// Runs once per second. The value is decremented before it is drawn, so a 45-second period
	/// first shows 44. The zero check comes on the following tick, one second after "00" appears.
	/// Example endings: 2-1 blows the final whistle and runs FinDePartida after 1 s. A 1-1 tie goes
	/// to DeadMatch, except in GameMode 3, where FinDePartida runs and its tie branch calls
	/// GoldeOro.
	/// </summary>
	private void tiempo()
	{	//si el tiempo ha terminado
		if(duracionPartido == 0)
		{
			//quitamos la invocación al método
			if (golesP1 == golesP2 && PlayerPrefs.GetInt("GameMode") == 3)
			{
				validarPartida();
				TerminaSegundoTiempo(false, true);
			}
			else{
			// fin de la partida
				validarPartida();
				if(golesP1 > golesP2)
				{
					TerminaSegundoTiempo(false,true);
				}
				else if(golesP1 == golesP2)
				{
					TerminaSegundoTiempo(true,false);
				}
				else
				{
					TerminaSegundoTiempo(false,true);
				}
			}
		}
		else
		{
			//continua el partido
			if(validGol)
			{
				return;
			}
				duracionPartido--;
			txtTiempo.text = string.Format("{0:00}", duracionPartido);
			// The clock sound starts once in the last five seconds, and only if sound effects are
			// on.
			if (duracionPartido <= 5 && !sonidoReloj.isPlaying)
			{
				if(PlayerPrefs.GetInt("SoundEffects") == 1)
				{
					sonidoReloj.Play();
				}
			}
		}				
	}

	//Evento despues del tiro de salida en el medio de la cancha
	private void SegundoTiempo()
	{
		duracionPartido = tiempoSeleccionado;
		txtTiempo.text = string.Format("{0:00}", tiempoSeleccionado);
		objSegundoTiempo.SetActive(true);
		Invoke ("StartGame", 3.2f);
	}

	/// <summary>
	/// Reuses the single golFavor object rather than spawning one, and renames it AnimGol. In
	/// GameMode 4, each player 1 goal counts one more match survived.
	/// </summary>
	private void animGolFavor()
	{
		golFavor.SetActive(true);
		desGoles.Marcar();
		
		if(gestorAnimaciones)gestorAnimaciones.Ordenar(golFavor.gameObject);
		golFavor.name = "AnimGol";
		shake.Minshake();
		if(PlayerPrefs.GetInt("GameMode") == 4)
		{
			matchSurvival++;
			txtSurvivalPartidos.text = string.Format("{0:00}", matchSurvival);
		}
	}

	/// <summary>
	/// Uses the same golFavor object as animGolFavor but names it AnimGolContra.
	/// </summary>
	private void animGolencontra()
	{	shake.Minshake();
		golFavor.SetActive(true);
		desGoles.Marcar();
		
		if(gestorAnimaciones)gestorAnimaciones.Ordenar(golFavor.gameObject);
		golFavor.name = "AnimGolContra";
		
	}

	/// <summary>
	/// Main entry for a goal. gano is true only when player 1 strictly leads, so 1-1 gives false.
	/// Then: GameMode 4 goes to NextMatch after 2 s with play stopped; a dead match ends through
	/// FinDePartida after 1 s; tutorial phases below 7 schedule nothing here; otherwise NextGol
	/// runs after 2 s.
	/// </summary>
	public void SumarGol(int player)
	{
		if(player == 1)
		{
			golesP1++;
			txtMarcador1.text = string.Format("{0:00}", golesP1);
			GolaFavor();
			animGolFavor();
		}
		else
		{
			golesP2++;
			txtMarcador2.text = string.Format("{0:00}", golesP2);
			GolEnContra();
			animGolencontra();
		}

		if(golesP1 > golesP2)
		{
			gano = true;
		}
		else
		{
			gano = false;
		}
		if(PlayerPrefs.GetInt("GameMode") != 4)
		{
			if (deadtMatch)
			{
				Invoke("FinDePartida", 1);
			}
			else
			{
				if(PlayerPrefs.GetInt("TutorialFase") < 7)
				{
				}
				else
				{
					Invoke("NextGol", 2f);
				}
				
			}
		}
		else
		{
			Invoke("NextMatch", 2f);
			canPlayPlayer = false;
		}


	}


	/// <summary>
	/// After a survival goal: leading, for example 1-0, brings in a new opponent, resets the score
	/// to 0-0 and records a level event. Otherwise, for example 0-1, the lose popup opens.
	/// </summary>
	void NextMatch()
	{
		if(gano)
		{
			StartGame();
			ReposicionarJugadores();
			PosicionarBalon();

			jugadores.survivalOponente();


			golesP1 = 0;
			golesP2 = 0;

			txtMarcador1.text = string.Format("{0:00}", golesP1);
			txtMarcador2.text = string.Format("{0:00}", golesP2);
			levelSystem.setLevel(15,1,1,1);	

		}
		else
		{
			TiendaLose();
		}
	}

	/// <summary>
	/// Freezes the ball at a random spot above the middle, with x from -0.5 to 0.6 and y from 1.5
	/// to 2.5. ReposicionarJugadores then moves it again 0.1 s later through PosicionarBalon, which
	/// also restores physics.
	/// </summary>
	void NextGol()
	{
		balon.transform.position =  new Vector3(UnityEngine.Random.Range(-0.5F, 0.6F), UnityEngine.Random.Range(1.5f,2.5f), 0);
		balon.transform.GetComponent<Rigidbody2D>().gravityScale = 0;
		balon.transform.GetComponent<Rigidbody2D>().isKinematic = true;
		validGol = false;
		ReorganizarPartida();
	}

	void MovePlayers()
	{
		canPlayPlayer = true;
	}

	public void ReorganizarPartida()
	{
		ReposicionarJugadores();
	}

	//evento utilizado cuando se anota un gol, 
	//se reposicionan los jugadores a "su poisicion de inicio"
	private void ReposicionarJugadores()
	{	if (special)
		{	jugadores.jugador2.transform.position = new Vector3(3.57f,-2.7f,0);
			Invoke ("PosicionarBalon",0.1f);
		}
		else
		{
			jugadores.jugador1.transform.position = new Vector3(-3.57f,-2.7f,0);
			jugadores.jugador2.transform.position = new Vector3(3.57f,-2.7f,0);
			if(PlayerPrefs.GetInt("idComputer") == 67)
			{
				jugadores.jugador2.transform.position = new Vector3(5.7f,-2.1f,0);
			}
			else if(PlayerPrefs.GetInt("idComputer") == 86)
			{
				jugadores.jugador1.transform.position = new Vector3(-4.6f,-2.7f,0);
			}
			Invoke ("PosicionarBalon",0.1f);
		}
	}

	/// <summary>
	/// Drops the ball from the centre line at a random height from 0.5 to 2.5 and turns gravity and
	/// physics back on.
	/// </summary>
	private void PosicionarBalon()
	{
		balon.transform.position = new Vector3(0, UnityEngine.Random.Range(0.5f,2.5f),0);
		balon.transform.GetComponent<Rigidbody2D>().gravityScale = 1;
		balon.transform.GetComponent<Rigidbody2D>().isKinematic = false;
	}
	
	private void actEstela()
	{
	}

	/// <summary>
	/// Mirrors the layout for a change of ends. Both boards get their x negated, and the other HUD
	/// pieces get fixed local positions and flipped scales. The ball is frozen at the centre, and
	/// the players are placed at plus or minus 3.73 with their horizontal scale negated.
	/// </summary>
	private void CambioCancha()
	{
		//Cambio de tableros
		tableroIzq.transform.position = new Vector3 (tableroIzq.transform.position.x*-1, tableroIzq.transform.position.y, tableroIzq.transform.position.z);
		tableroDer.transform.position = new Vector3 (tableroDer.transform.position.x*-1, tableroDer.transform.position.y, tableroDer.transform.position.z);
		tableroIzq.transform.localScale = new Vector3 (-1, 1, 1);
		tableroDer.transform.localScale = new Vector3 (1, 1, 1);

		m1.transform.localPosition = new Vector3 (3.360582f, m1.transform.localPosition.y, m1.transform.localPosition.z);
		m2.transform.localPosition = new Vector3 (3.400925f, m2.transform.localPosition.y, m2.transform.localPosition.z);
		m1.transform.localScale = new Vector3 (-1, 1, 1);
		m2.transform.localScale = new Vector3 (-1, 1, 1);

		//Cambio de nombres
		jugadores.setNombres();

		//Cambio de poderes
		jugadores.cambioCancha();

		objLogro.transform.localPosition = new Vector3 (-5.301926f, objLogro.transform.localPosition.y, objLogro.transform.localPosition.z);
		objKO.transform.localScale = new Vector3 (-1, 1, 1);
		indicador2x.transform.localPosition = new Vector3 (4.892322f, indicador2x.transform.localPosition.y, indicador2x.transform.localPosition.z);
		vidas.transform.localPosition = new Vector3 (2.9f, vidas.transform.localPosition.y, vidas.transform.localPosition.z);
		vidas.transform.localScale = new Vector3 (-1, 1, 1);
		bandera1.transform.localScale = new Vector3 (-1, 1, 1);
		bandera2.transform.localScale = new Vector3 (1, 1, 1);
		jugadores.bandera1.gameObject.transform.localScale = new Vector3(-1, 1, 1);
		jugadores.bandera2.gameObject.transform.localScale = new Vector3(-1, 1, 1);
		//dejamos el balon en los limites de la cancha
		balon.transform.position =  new Vector3(0, UnityEngine.Random.Range(0.5f,2.5f),0 );
		balon.transform.GetComponent<Rigidbody2D>().gravityScale = 0;
		balon.transform.GetComponent<Rigidbody2D>().isKinematic = true;
		//dejamos a los jugadores en su posicion inicial
		jugadores.jugador1.transform.position = new Vector3(-3.73f,-2.5f,0 );
		jugadores.jugador2.transform.position = new Vector3(3.73f,-2.5f,0 );
		jugadores.jugador1.transform.localScale = new Vector3(jugadores.jugador1.transform.localScale.x*-1, jugadores.jugador1.transform.localScale.y, 1);
		jugadores.jugador2.transform.localScale = new Vector3(jugadores.jugador2.transform.localScale.x*-1, jugadores.jugador2.transform.localScale.y, 1);

		toLevelUp.gameObject.transform.position = new Vector2(5.18f, 0.991f);

	}

	/// <summary>
	/// Stops the ball completely (kinematic, zero velocity, no gravity) and shows the dead-match
	/// banner with its sounds. Play resumes through QuitarDeathMatch after 2 s. ganarGolOro lets
	/// startTiempo hide the banner later.
	/// </summary>
	void DeadMatch()
	{
		validGol = false;
		balon.transform.GetComponent<Rigidbody2D>().isKinematic = true;
		balon.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
		balon.transform.position =  new Vector3(0, UnityEngine.Random.Range(0.5f,2.5f),0);
		balon.transform.GetComponent<Rigidbody2D>().gravityScale = 0;
		objDeadMatch.SetActive(true);
		SoundManager.PlaySFX("goldeOro");
		SoundManager.PlaySFX("sDeadMatch");
		Invoke("QuitarDeathMatch", 2f);
		ganarGolOro = true;
	}

	void QuitarDeathMatch()
	{
		objDeadMatch.SetActive(false);
		StartDeadMatch();

	}

	/// <summary>
	/// Resumes play after the banner. Repositioning the players also restores ball physics 0.1 s
	/// later. For idComputer 68 it sets unico.stopBlood back to false.
	/// </summary>
	public void StartDeadMatch()
	{
		ReposicionarJugadores();
		validGol = false;
		canPlayPlayer = true;
		if(PlayerPrefs.GetInt("idComputer") == 68)
		{
			unico.stopBlood = false;
		}
	}

	/// <summary>
	/// Tutorial phase 0 always reloads "Game" as phase 1. Phases 1 and 2 advance only when golHead
	/// is set. Phase 7 loads "FirstTime" and becomes phase 8. The phase is read again after the
	/// switch, so phase 7, now 8, also builds the results popup, while phase 1 without golHead does
	/// nothing.
	/// </summary>
	public void Resultados()
	{
		switch(PlayerPrefs.GetInt("TutorialFase"))
		{
			case 0:
				SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");
				PlayerPrefs.SetInt("TutorialFase", 1);
			
				break;
			case 1:
			if(golHead)
				{
					SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");
					PlayerPrefs.SetInt("TutorialFase", 2);
				}
				break;
			case 2:
				if(golHead)
				{
					SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");
					PlayerPrefs.SetInt("TutorialFase", 3);
				}
				break;
			case 7:
				SMGameEnvironment.Instance.SceneManager.LoadScreen("FirstTime");
				PlayerPrefs.SetInt("TutorialFase", 8);
				PlayerPrefs.SetInt("FirstTime", 2);
			break;
		}
		if(PlayerPrefs.GetInt("TutorialFase") >= 7)
		{
			popUpResultados = (GameObject)Instantiate(Resources.Load("Prefabs/Resultados"));
			popUpResultados.GetComponent<Resultados>().marcador1 = golesP1;
			popUpResultados.GetComponent<Resultados>().marcador2 = golesP2;
			popUpResultados.GetComponent<Resultados>().maxHits = hits;
			popUpResultados.GetComponent<Resultados>().maxKO = KOs;
			if(PlayerPrefs.GetInt("GameMode") == 4)
			{
				popUpResultados.GetComponent<Resultados>().matchSurvival = matchSurvival;
			}
			popUpResultados.GetComponent<Resultados>().setResultados();
			unico.CancelDraculaBlood();
		}
	} 
	
	/// <summary>
	/// Without a FirstTime key it loads the "FirstTime" scene. Otherwise it opens the GoldenGoal
	/// popup and keeps it in popLose so that DestroyTiendaLose or GoldeOro can remove it.
	/// </summary>
	private void TiendaLose(){
		if(PlayerPrefs.HasKey("FirstTime") == false)
		{
			SMGameEnvironment.Instance.SceneManager.LoadScreen("FirstTime");
		}
		else
		{
			popLose = (GameObject)Instantiate(Resources.Load("Prefabs/GoldenGoal"));
			if(PlayerPrefs.GetInt("idComputer") == 68)
			{
				unico.stopBlood = true;
			}
		}
	}

	public void DestroyTiendaLose()
	{
			UnityEngine.Object.DestroyObject(popLose);
		if(PlayerPrefs.GetInt("idComputer") == 68)
		{
			unico.stopBlood = false;
		}
	}

	/// <summary>
	/// A loss opens the lose popup. A win records a level event for GameModes 0 to 3 (other modes
	/// none), gives tickets and shows the results. A tie calls GoldeOro. ConsecutiveWins is only
	/// moved from 0 to 1 here, so the extra level event comes on wins after the first. The music
	/// and terminoJuego steps at the end run after every branch.
	/// </summary>
	private void FinDePartida(){
		if(PlayerPrefs.GetInt("SoundEffects") == 1)
		{
		}
		canPlayPlayer = false;
	//revisamos si alguien gano el partido
		if (golesP1 < golesP2)
		{	
			
			TiendaLose();
					
		}else if(golesP1 > golesP2)
		{

			switch(PlayerPrefs.GetInt("GameMode"))
			{
				case 0:
					levelSystem.setLevel(2,1,1,1);	
					break;
				case 1 :
					levelSystem.setLevel(6,1,1,1);	
					break;
				case 2:
					levelSystem.setLevel(5,1,1,1);	
					break;
				case 3:
					levelSystem.setLevel(14,1,1,1);	
					break;
			}
			jTickets.setTicket(1,1,20);
			if(PlayerPrefs.GetInt("ConsecutiveWins") == 1)
			{
				levelSystem.setLevel(4,1,1,1);
			}
			if(PlayerPrefs.GetInt("ConsecutiveWins") == 0)
			{
				PlayerPrefs.SetInt("ConsecutiveWins", 1);
			}
			Resultados();
		}
		else
		{
			GoldeOro();
		}
		SoundManager.StopMusic();

		SoundManager.PlayConnection("Resultados", false, 0);
		terminoJuego = true;
	}

	/// <summary>
	/// Removes any lose popup and resets the score to 0-0. It picks the music by idComputer (68, 69
	/// or default) and calls DeadMatch directly, without the 0.5 s delay used after a timed tie.
	/// </summary>
	public void GoldeOro(){
		if(popLose)
		{
			popLose.GetComponent<GoldenGoal>().CancelInvoke();
			UnityEngine.Object.DestroyObject(popLose);
		}
		deadtMatch = true;
		ganarGolOro = true;
		golesP1 = 0;
		golesP2 = 0;
		txtMarcador1.text = string.Format("{0:00}", golesP1);
		txtMarcador2.text = string.Format("{0:00}", golesP2);
		SoundManager.StopMusic();

		if(PlayerPrefs.GetInt("idComputer") == 68)
		{
			SoundManager.PlayConnection("Dracula", false, 0);
		}else if(PlayerPrefs.GetInt("idComputer") == 69){
			SoundManager.PlayConnection("Fredy", false, 0);
			print("MusicFredy");
		}else{
			SoundManager.PlayConnection("Game", false, 0);
		}

		DeadMatch();
		goldeOroComprado = true;
		terminoJuego = false;
	}

	public void Continuar()
	{
	}
	
	
	/// <summary>
	/// Takes a goal away from the given player, never below zero. Outside a dead match with
	/// idComputer 68, player 1 at zero goals gives player 2 a goal instead, so 0-0 becomes 0-1.
	/// Decrements are not redrawn here, and CheckGoles refreshes the text. gano is recomputed only
	/// when the dead-match branch did not return.
	/// </summary>
	public void setgoles(int player)
	{
		//si el modo de juego es tipo "morir"
		if (deadtMatch)
		{
			//Cuando es la pelea contra dracula
			if(PlayerPrefs.GetInt("idComputer") == 68 && !goldeOroComprado)
			{
				golesP2 = golesP2 + 1;
				txtMarcador1.text = string.Format("{0:00}", golesP1);
				txtMarcador2.text = string.Format("{0:00}", golesP2);
				Invoke("FinDePartida",1.5f);
			}
			return;
		}
		else
		{
		
			if(PlayerPrefs.GetInt("idComputer") == 68 && player == 1 && golesP1 == 0)
			{
				golesP2 = golesP2 + 1;
				txtMarcador1.text = string.Format("{0:00}", golesP1);
				txtMarcador2.text = string.Format("{0:00}", golesP2);
			}
			if (golesP1 > 0 && player == 1)
			{
				golesP1 = golesP1 - 1;
			}
			if (golesP2 > 0 && player == 2)
			{
				golesP2 = golesP2 - 1;
			}		
		}
		if(golesP1 > golesP2)
		{
			gano = true;
		}
		else
		{
			gano = false;
		}
	}

	/// <summary>
	/// Redraws both scores from the current fields, for changes such as setgoles decrements that
	/// are not drawn when made.
	/// </summary>
	public void CheckGoles()
	{
		txtMarcador1.text = string.Format("{0:00}", golesP1);
		txtMarcador2.text = string.Format("{0:00}", golesP2);
		
	}

	/// <summary>
	/// Sets both unico flags on the ball and re-enables both goals.
	/// </summary>
	public void ResetGame()
	{
		ball.unico1 = true;
		ball.unico2 = true;
		porteria1.SetActive(true);
		porteria2.SetActive(true);
	}
}
